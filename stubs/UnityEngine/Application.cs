// Stands in for the Unity engine: Application (an Android player; data folders set by the host).
namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static string persistentDataPath { get; internal set; }
		public static string dataPath { get; internal set; }
		public static string streamingAssetsPath { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		/// <summary>
		/// Always English here; Unity reports the device's language.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static int targetFrameRate { get; set; }
		static Application()
		{
			loadedLevelName = string.Empty;
			persistentDataPath = ".";
			dataPath = ".";
			streamingAssetsPath = ".";
		}

		public static void LoadLevel(string name)
		{
			EngineHost.LoadLevel(name);
		}

		/// <summary>
		/// Only records the URL; Unity opens it.
		/// </summary>
		public static void OpenURL(string url)
		{
			EngineHost.OpenedUrls.Add(url);
		}

		public static void Quit()
		{
			if (!EngineHost.QuitRequested)
			{
				EngineHost.QuitRequested = true;
				EngineHost.BroadcastAll("OnApplicationQuit", null);
				PlayerPrefs.Save();
			}
		}
	}
}
