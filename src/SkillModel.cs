/// <summary>
/// A skill of a manager: its type and level.
/// </summary>
public class SkillModel
{
	public SkillType skillType;

	public int lv;

	public SkillModel(SkillType skillType, int lv)
	{
		this.skillType = skillType;
		this.lv = lv;
	}
}
