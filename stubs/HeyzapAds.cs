// Stand-in for the Heyzap ads SDK (HeyzapAds, HZInterstitialAd): each call writes one line to the
// engine's log.
using UnityEngine;

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;

	public static void start(string publisherId, int options)
	{
		Engine.Write("ad: heyzap started");
	}
}

public static class HZInterstitialAd
{
	public static void fetch(string tag)
	{
		Engine.Write("ad: interstitial fetched");
	}

	public static void show(string tag)
	{
		Engine.Write("ad: interstitial shown");
	}
}
