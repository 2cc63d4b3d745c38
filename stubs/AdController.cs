// Stand-in for the display-ad SDK (AdController): each call writes one line to the engine's log.
using UnityEngine;

public static class AdController
{
	public const int TYPE_DISPLAY = 1;

	public static void initAdWithSectionId(string sectionId, int type)
	{
		Engine.Write("ad: display ad section set");
	}

	public static void loadAdToCache()
	{
		Engine.Write("ad: display ad cached");
	}

	public static void loadAd()
	{
		Engine.Write("ad: display ad loaded");
	}
}
