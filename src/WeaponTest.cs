/*
 * On start builds a WeaponInfo, sets the first skill's description and turns it into JSON with
 * Unity's JsonUtility.
 */
using UnityEngine;

public class WeaponTest : MonoBehaviour
{
    void Start()
    {
        WeaponInfo weaponInfo = new WeaponInfo();
        weaponInfo.skills[0].skillDes = "xxxx";
        string json = JsonUtility.ToJson(weaponInfo);
    }

    void Update()
    {
    }
}
