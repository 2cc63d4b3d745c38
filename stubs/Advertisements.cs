// Stand-in for Unity Ads (UnityEngine.Advertisements): each call writes one line to the engine's log.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Initialize(string gameId, bool testMode)
		{
			Engine.Write("ad: unity ads initialised");
		}

		public static void Show(string placementId = null, object showOptions = null)
		{
			Engine.Write("ad: unity ad shown");
		}
	}
}
