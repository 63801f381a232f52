// Stand-ins for the ad services (Unity Ads and Google Mobile Ads): they print what would be shown.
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
		public static bool isSupported = true;
		public static bool isInitialized;
		// How the viewer ends the video.
		public static ShowResult outcome = ShowResult.Finished;

		public static void Initialize (string game_id, bool test_mode)
		{
			Console.WriteLine ("Ads initialized: " + game_id + ", test mode " + test_mode);
			isInitialized = true;
		}

		public static bool IsReady (string placement) => isInitialized;

		public static void Show (string placement, ShowOptions options)
		{
			Console.WriteLine ("Ad shown: " + placement);
			options.resultCallback (outcome);
		}
	}
}

namespace GoogleMobileAds.Api
{
	public class AdRequest { }

	public class InterstitialAd
	{
		private string ad_unit_id;
		private bool loaded;

		public InterstitialAd (string ad_unit_id) => this.ad_unit_id = ad_unit_id;
		/// <summary>
		/// Loading succeeds at once in this stub, while the real Google Mobile Ads load is
		/// asynchronous and can fail.
		/// </summary>
		public void LoadAd (AdRequest request) => loaded = true;
		public bool IsLoaded () => loaded;
		public void Show () => Console.WriteLine ("Interstitial shown: " + ad_unit_id);
	}
}
