using UnityEngine;

namespace ToolBuddy.ThirdParty.VectorGraphics
{
	// Token: 0x020005D5 RID: 1493
	public enum FillMode
	{
		// Token: 0x04001F33 RID: 7987
		NonZero = 0,
		// Token: 0x04001F34 RID: 7988
		OddEven = 1
	}

	// Token: 0x020005D2 RID: 1490
	public enum GradientFillType
	{
		// Token: 0x04001F28 RID: 7976
		Linear,
		// Token: 0x04001F29 RID: 7977
		Radial
	}

	// Token: 0x020005D3 RID: 1491
	public enum PathCorner
	{
		// Token: 0x04001F2B RID: 7979
		Tipped = 0,
		// Token: 0x04001F2C RID: 7980
		Round = 1,
		// Token: 0x04001F2D RID: 7981
		Beveled = 2
	}

	// Token: 0x020005D4 RID: 1492
	public enum PathEnding
	{
		// Token: 0x04001F2F RID: 7983
		Chop = 0,
		// Token: 0x04001F30 RID: 7984
		Square = 1,
		// Token: 0x04001F31 RID: 7985
		Round = 2
	}

	// Token: 0x020005DB RID: 1499
	public interface IFill
	{
		// Token: 0x1700041B RID: 1051
		// (get) Token: 0x060025BA RID: 9658
		// (set) Token: 0x060025BB RID: 9659
		FillMode Mode { get; set; }

		// Token: 0x1700041C RID: 1052
		// (get) Token: 0x060025BC RID: 9660
		// (set) Token: 0x060025BD RID: 9661
		float Opacity { get; set; }
	}

	// Token: 0x020005B6 RID: 1462
	internal enum Inheritance
	{
		// Token: 0x04001EAD RID: 7853
		None = 0,
		// Token: 0x04001EAE RID: 7854
		Inherited = 1
	}
}
