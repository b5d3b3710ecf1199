/*
 * Gives the object a public method that destroys its own GameObject.
 */
using UnityEngine;

public class M1911Boom : MonoBehaviour
{
    public void DestoryX()
    {
        Destroy(this.gameObject);
    }
}
