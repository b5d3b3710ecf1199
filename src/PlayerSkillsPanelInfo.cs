/*
 * Serializable skills data. The constructor fills all 8 base skill entries and the weapon, so none
 * start null.
 */
using UnityEngine;

[System.Serializable ]
public class PlayerSkillsPanelInfo {
    public SkillInfo[] baseSkills;
    public WeaponInfo weapon;

    public PlayerSkillsPanelInfo()
    {
        baseSkills = new SkillInfo[8];
        for(int i=0;i<baseSkills.Length ;i++)
        {
            baseSkills[i] = new SkillInfo();
        }
        weapon = new WeaponInfo();
    }

}
