using UnityEngine;

namespace ToolBuddy.ThirdParty.VectorGraphics
{
	// Token: 0x020005D8 RID: 1496
	public struct BezierSegment
	{
		// Token: 0x04001F3B RID: 7995
		public Vector2 P0;

		// Token: 0x04001F3C RID: 7996
		public Vector2 P1;

		// Token: 0x04001F3D RID: 7997
		public Vector2 P2;

		// Token: 0x04001F3E RID: 7998
		public Vector2 P3;
	}
}
