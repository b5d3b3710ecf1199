/*
 * A record of one skill's settings, made only of public fields and two enums, with no logic; it is
 * marked Serializable so Unity can store it.
 */
using System;

[Serializable]
public class SkillInfo
{
	public enum SkillEffectType
	{
		Active,
		Passive
	}

	public enum SkillType
	{
		Base,
		Weapon
	}

	public string skillName;

	public string skillIcon;

	public SkillInfo.SkillType type;

	public SkillInfo.SkillEffectType effectType;

	public string skillDes;

	public int valueHP;

	public int valueEP;

	public int valueMoney;

	public float coolTime;

	public string callback;

	public bool doJumping;

	public bool abort;
}
