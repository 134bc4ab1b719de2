using System.Runtime.CompilerServices;
using UnityEngine;

namespace ToolBuddy.ThirdParty.VectorGraphics
{
	// Token: 0x020005D6 RID: 1494
	public enum AddressMode
	{
		// Token: 0x04001F36 RID: 7990
		Wrap = 0,
		// Token: 0x04001F37 RID: 7991
		Clamp = 1,
		// Token: 0x04001F38 RID: 7992
		Mirror = 2
	}
}
