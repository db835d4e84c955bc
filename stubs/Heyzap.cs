// Stand-in for the Heyzap ads SDK: a fetched video or incentivized ad is available until shown;
// showing one prints it, and an incentivized ad shown tells the display listener it was completed.
// Interstitials need no fetch.
using System;
using System.Collections.Generic;

public static class HeyzapAds {
	public const int FLAG_NO_OPTIONS = 0;

	public static void start (string publisherId, int options) {
		Console.WriteLine ("Heyzap started");
	}
}

public static class HZVideoAd {
	internal static HashSet<string> fetched = new HashSet<string> ();

	public static void fetch (string tag) {
		fetched.Add ("video " + tag);
	}

	public static bool isAvailable (string tag) {
		return fetched.Contains ("video " + tag);
	}

	public static void show (string tag) {
		if (fetched.Remove ("video " + tag)) {
			Console.WriteLine ("ad: video " + tag);
		}
	}
}

public static class HZIncentivizedAd {
	public delegate void AdDisplayListener (string state, string tag);
	private static AdDisplayListener listener;

	public static void setDisplayListener (AdDisplayListener l) {
		listener = l;
	}

	public static void fetch (string tag) {
		HZVideoAd.fetched.Add ("incentivized " + tag);
	}

	public static bool isAvailable (string tag) {
		return HZVideoAd.fetched.Contains ("incentivized " + tag);
	}

	public static void show (string tag) {
		if (HZVideoAd.fetched.Remove ("incentivized " + tag)) {
			Console.WriteLine ("ad: incentivized " + tag);
			listener ("incentivized_result_complete", tag);
		}
	}
}

public static class HZInterstitialAd {

	public static void show (string tag) {
		Console.WriteLine ("ad: interstitial " + tag);
	}
}
