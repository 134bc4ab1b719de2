using System.Collections.Generic;
using ProtoBuf.Meta;

namespace SensorsAnalytics.Wrapper
{
	// Token: 0x020003BE RID: 958
	public interface IDynamicSuperProperties
	{
		// Token: 0x06001601 RID: 5633
		Dictionary<string, object> getProperties();
	}
}
