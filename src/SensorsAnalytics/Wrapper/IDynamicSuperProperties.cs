using System.Collections.Generic;
using ProtoBuf.Meta;

namespace SensorsAnalytics.Wrapper
{
	public interface IDynamicSuperProperties
	{
		Dictionary<string, object> getProperties();
	}
}
