// Stand-in for Unity's scene manager and for the Unity Ads service. No ad is played: Show prints a
// line, and the result handed to a callback is the one held in Advertisement.result.
using System;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single
	}

	public static class SceneManager
	{
		/// <summary>The load is carried out at the end of the frame.</summary>
		public static void LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
		{
			Player.sceneToLoad = sceneBuildIndex;
		}
	}
}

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
		/// <summary>The result every ad ends with; only a test sets another.</summary>
		public static ShowResult result = ShowResult.Finished;

		public static bool isSupported
		{
			get { return true; }
		}

		public static bool IsReady()
		{
			return true;
		}

		public static void Show()
		{
			Debug.Log("[an ad was shown]");
		}

		public static void Show(ShowOptions options)
		{
			Show();
			options.resultCallback?.Invoke(result);
		}
	}
}
