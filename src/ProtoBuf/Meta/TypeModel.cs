using System.Runtime.CompilerServices;
using ProtoBuf.Serializers;

namespace ProtoBuf.Meta
{
	public delegate void TypeFormatEventHandler(object sender, TypeFormatEventArgs args);

	public delegate void LockContentedEventHandler(object sender, LockContentedEventArgs args);
}
