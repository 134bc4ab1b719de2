using UnityEngine;

namespace ToolBuddy.ThirdParty.VectorGraphics
{
	// Token: 0x020005D9 RID: 1497
	public struct BezierPathSegment
	{
		// Token: 0x04001F3F RID: 7999
		public Vector2 P0;

		// Token: 0x04001F40 RID: 8000
		public Vector2 P1;

		// Token: 0x04001F41 RID: 8001
		public Vector2 P2;
	}
}
