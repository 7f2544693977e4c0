// Stand-in for the GameAnalytics Unity SDK (v3.x layout): only the resource flow enum that
// OGEngine passes to OG.Analytics.ResourceEvent. No GameAnalytics method is called.
namespace GameAnalyticsSDK
{
	public class GA_Resource
	{
		public enum GAResourceFlowType
		{
			GAResourceFlowTypeSource = 1,
			GAResourceFlowTypeSink = 2
		}
	}
}
