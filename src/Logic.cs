using System;
using System.Collections.Generic;

/// <summary>
/// The managers' level rules: output and speed bonuses grow by a tenth and a twentieth a level;
/// the order gap falls 0.002 a level; advanced skills are the row's AdvancedProperties, at the
/// manager's level.
/// </summary>
public static class Logic
{
	public static float GetOutputPlusByLv(int lv)
	{
		return 0.1f * lv;
	}

	public static float GetSpdPlusByLv(int lv)
	{
		return 0.05f * lv;
	}

	public static float GetOrderCD(ManagerModel model, int lv)
	{
		return 1f - 0.002f * lv;
	}

	public static int GetOrderCDReduce(ManagerModel model, int lv)
	{
		return model.GetAdvancedProperties(SkillType.OrderGap, lv);
	}

	public static List<SkillModel> GetManagerAdvancedSkills(ManagerModel model)
	{
		return Skills(Mgr.protoMgr.GetData().m_ManagerData.Find(d => d.Id == model.id)?.AdvancedProperties, model.GetLv());
	}

	/// <summary>
	/// Skill type names, each at the given level; unknown names are skipped.
	/// </summary>
	public static List<SkillModel> Skills(string[] names, int lv)
	{
		var skills = new List<SkillModel>();
		foreach (var name in names ?? new string[0])
		{
			SkillType type;
			if (Enum.TryParse(name, out type))
			{
				skills.Add(new SkillModel(type, lv));
			}
		}
		return skills;
	}
}
