// Stand-in of the Unity Ads service (UnityEngine.Advertisements). There is no ad network here: an
// initialised service is ready, and Show only prints a line.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId)
		{
			isInitialized = !string.IsNullOrEmpty(gameId);
			Debug.Log("Unity Ads initialised with game id " + gameId);
		}

		public static bool IsReady()
		{
			return isInitialized;
		}

		public static void Show()
		{
			Debug.Log("Unity Ads: showing an ad");
		}

		internal static void Reset()
		{
			isInitialized = false;
		}
	}
}

// Stand-in of Unity's Game Center namespace: UIController names it, and calls nothing in it.
namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform
	{
	}
}
