/// <summary>
/// The analytics service that Mgr.analyMgr holds.
/// </summary>
public class AnalyticsManager
{
}
