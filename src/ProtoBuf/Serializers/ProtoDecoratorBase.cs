using System;
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
	internal abstract partial class ProtoDecoratorBase : IProtoSerializer
	{
		protected readonly IProtoSerializer Tail;

		public abstract Type ExpectedType { get; }

		public abstract bool ReturnsValue { get; }

		public abstract bool RequiresOldValue { get; }

		public abstract object Read(object value, ProtoReader source);
	}
}
