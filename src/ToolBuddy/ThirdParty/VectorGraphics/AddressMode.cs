using System.Runtime.CompilerServices;
using UnityEngine;

namespace ToolBuddy.ThirdParty.VectorGraphics
{
	public enum AddressMode
	{
		Wrap = 0,
		Clamp = 1,
		Mirror = 2
	}
}
