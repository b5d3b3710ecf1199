/// <summary>
/// Constructor fills all eight slots with fresh SkillInfo objects, so no entry starts out null.
/// </summary>
public class SkillsInfo
{
	public SkillsInfo()
	{
		this.skills = new SkillInfo[8];
		for (int i = 0; i < this.skills.Length; i++)
		{
			this.skills[i] = new SkillInfo();
		}
	}

	public SkillInfo[] skills;
}
