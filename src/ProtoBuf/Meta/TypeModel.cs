using System.Runtime.CompilerServices;
using ProtoBuf.Serializers;

namespace ProtoBuf.Meta
{
	// Token: 0x0200065F RID: 1631
	public delegate void TypeFormatEventHandler(object sender, TypeFormatEventArgs args);

	// Token: 0x0200065B RID: 1627
	public delegate void LockContentedEventHandler(object sender, LockContentedEventArgs args);
}
