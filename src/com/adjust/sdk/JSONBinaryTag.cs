using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace com.adjust.sdk
{
	// Token: 0x02000799 RID: 1945
	public enum JSONBinaryTag
	{
		// Token: 0x040025BC RID: 9660
		Array = 1,
		// Token: 0x040025BD RID: 9661
		Class,
		// Token: 0x040025BE RID: 9662
		Value,
		// Token: 0x040025BF RID: 9663
		IntValue,
		// Token: 0x040025C0 RID: 9664
		DoubleValue,
		// Token: 0x040025C1 RID: 9665
		BoolValue,
		// Token: 0x040025C2 RID: 9666
		FloatValue
	}
}
