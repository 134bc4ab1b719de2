using UnityEngine;

/// <summary>
/// The look of a prop's case: its mesh and material, from Resources by the prop's name.
/// </summary>
public static class GAME_VALUE
{
	/// <summary>
	/// The field whose trucks drive straight to the warehouse.
	/// </summary>
	public const int BOSS_FIELD_ID = 99;

	/// <summary>
	/// Potatoes a factory cart stands for.
	/// </summary>
	public const int ANIMATION_BULLET_SPAWN_SPEED = 5;

	/// <summary>
	/// The coins num potatoes of a harvester bring: its HarvesterData Income each.
	/// </summary>
	public static int GetCoinAddToPotatoFloor(int harvesterId, int num)
	{
		return num * int.Parse(Mgr.protoMgr.GetData().m_HarvesterData.Find(d => d.Id == harvesterId).Income);
	}

	public static Mesh GetPropMeshByProp(ePropId prop)
	{
		return Resources.Load<Mesh>(prop.ToString());
	}

	public static Material GetPropMatByProp(ePropId prop)
	{
		return Resources.Load<Material>(prop.ToString());
	}
}
