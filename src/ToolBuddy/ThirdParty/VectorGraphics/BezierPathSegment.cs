using UnityEngine;

namespace ToolBuddy.ThirdParty.VectorGraphics
{
	public struct BezierPathSegment
	{
		public Vector2 P0;

		public Vector2 P1;

		public Vector2 P2;
	}
}
