/*
 * Serializable weapon description whose constructor fills all eight skill slots with new SkillInfo
 * objects, so none starts null.
 */
using UnityEngine;

[System.Serializable]
public class WeaponInfo
{
    public string weaponName;
    public string des;
    public int value;
    public SkillInfo[] skills;

    public WeaponInfo()
    {
        skills = new SkillInfo[8];
        for (int i = 0; i < skills.Length; i++)
            skills[i] = new SkillInfo();
    }
}
