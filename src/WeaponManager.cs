/*
 * A MonoBehaviour with empty Start and Update; attaching it does nothing.
 */
using UnityEngine;

public class WeaponManager : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
