/*
 * List cell adapter pairing a SkillItemCom view with one SkillModel.
 */
using UnityEngine;

public class SkillItem : BaseItemAdapter
{
	public SkillItemCom m_panel;

	private SkillModel _skillModel;

	public override void Init(GameObject gobj)
	{
	}

	public override void UpdateView(int index, object param)
	{
	}

	public override void Dispose()
	{
	}
}
