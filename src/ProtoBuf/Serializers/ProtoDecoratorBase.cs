using System;
using ProtoBuf.Meta;

namespace ProtoBuf.Serializers
{
	// Token: 0x0200063A RID: 1594
	internal abstract partial class ProtoDecoratorBase : IProtoSerializer
	{
		// Token: 0x040020DE RID: 8414
		protected readonly IProtoSerializer Tail;

		// Token: 0x170004DA RID: 1242
		// (get) Token: 0x060028BE RID: 10430
		public abstract Type ExpectedType { get; }

		// Token: 0x170004DB RID: 1243
		// (get) Token: 0x060028C0 RID: 10432
		public abstract bool ReturnsValue { get; }

		// Token: 0x170004DC RID: 1244
		// (get) Token: 0x060028C1 RID: 10433
		public abstract bool RequiresOldValue { get; }

		// Token: 0x060028C3 RID: 10435
		public abstract object Read(object value, ProtoReader source);
	}
}
