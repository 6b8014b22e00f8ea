// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network; a video plays at once and reports its result, the banner prints.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// what the next video reports; a test may set Skipped or Failed, for that one video
		public static ShowResult nextResult = ShowResult.Finished;

		public static bool IsReady(string _placementId = null)
		{
			return true;
		}

		public static void Show(string _placementId, ShowOptions _options)
		{
			ShowResult _result = nextResult;
			nextResult = ShowResult.Finished;
			Console.WriteLine("[Unity Ads] video " + _placementId + ": " + _result);
			_options.resultCallback(_result);
		}

		public static class Banner
		{
			public static void Show(string _placementId)
			{
				Console.WriteLine("[Unity Ads] banner shown: " + _placementId);
			}

			public static void Hide()
			{
				Console.WriteLine("[Unity Ads] banner hidden");
			}
		}
	}
}
