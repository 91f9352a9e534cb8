// Stand-in for the Unity engine's runtime services: Time, PlayerPrefs, Screen, Application, Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The last frame's length, scaled by timeScale.</summary>
		public static float deltaTime { get; internal set; }

		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static float timeScale { get; set; } = 1f;

		internal static float time, unscaledTime;
	}

	/// <summary>
	/// Strings kept in memory, written to a file beside the program on Save and read back at the
	/// next start.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
		static readonly Dictionary<string, string> prefs = File.Exists(file)
			? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
			: new Dictionary<string, string>();

		public static string GetString(string key, string defaultValue)
		{
			return prefs.TryGetValue(key, out var value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			prefs[key] = value;
		}

		public static void Save()
		{
			File.WriteAllText(file, JsonSerializer.Serialize(prefs));
		}

		/// <summary>Host side, for tests.</summary>
		public static void DeleteAll()
		{
			prefs.Clear();
		}
	}

	public static class Screen
	{
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		public static string version
		{
			get { return Assembly.GetEntryAssembly()?.GetName().Version?.ToString(2); }
		}

		/// <summary>Every active script gets OnDisable, and the frames stop.</summary>
		public static void Quit()
		{
			Player.Quit();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}
}
