// Stand-in for the ad service (UnityEngine.Advertisements). No ad is fetched or shown: Show answers
// its callback at once with nextResult, Finished unless a test's own call chooses another.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isInitialized;
		public static bool isShowing;
		public static ShowResult nextResult = ShowResult.Finished;

		public static void Initialize (string gameId, bool testMode) { isInitialized = true; }
		public static bool IsReady (string placementId) { return isInitialized; }

		public static void Show (string placementId, ShowOptions options)
		{
			if (options != null && options.resultCallback != null) options.resultCallback (nextResult);
		}

		public static class Banner
		{
			public static bool hidden;
			public static void Hide () { hidden = true; }
		}
	}
}
