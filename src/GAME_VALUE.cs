using UnityEngine;

/// <summary>
/// The look of a prop's case: its mesh and material, from Resources by the prop's name.
/// </summary>
public static class GAME_VALUE
{
	public static Mesh GetPropMeshByProp(ePropId prop)
	{
		return Resources.Load<Mesh>(prop.ToString());
	}

	public static Material GetPropMatByProp(ePropId prop)
	{
		return Resources.Load<Material>(prop.ToString());
	}
}
