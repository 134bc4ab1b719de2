using UnityEngine;

namespace ToolBuddy.ThirdParty.VectorGraphics
{
	public struct BezierSegment
	{
		public Vector2 P0;

		public Vector2 P1;

		public Vector2 P2;

		public Vector2 P3;
	}
}
