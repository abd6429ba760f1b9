// Stand-in for the ads service: supported, ready once initialised; Show fetches no ad, it logs and counts.
namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool isSupported = true, isInitialized;
		public static int shown;
		public static void Initialize(string gameId, bool testMode) => isInitialized = true;
		public static bool IsReady() => isInitialized;
		public static void Show() => Debug.Log("ad shown: " + ++shown);
	}
}
