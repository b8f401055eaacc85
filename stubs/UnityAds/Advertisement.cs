// Replacement of Unity Ads: an ad service is not rebuilt here. Initialising makes it ready, and
// showing prints that an ad was shown; no ad is shown.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string appId, bool testMode)
		{
			initialized = true;
		}

		public static bool isReady()
		{
			return initialized;
		}

		public static void Show()
		{
			Console.WriteLine("Ad shown (stand-in: no ad service, no ad)");
		}
	}
}
