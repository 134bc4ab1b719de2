/// <summary>
/// Reads a manager's skills from its row: the Skill column's type names, at the manager's level.
/// </summary>
public static class CSVLoader
{
	public static System.Collections.Generic.List<SkillModel> LoadSkills(ManagerModel model)
	{
		return Logic.Skills(Mgr.protoMgr.GetData().m_ManagerData.Find(d => d.Id == model.id)?.Skill, model.GetLv());
	}
}
