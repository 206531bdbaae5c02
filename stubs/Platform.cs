// Stand-in for the Unity engine's application, time, input and settings classes (assembly
// UnityEngine): the engine is not rebuilt here. No device: the host gives touches and keys, and
// links are printed instead of opened.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>Every frame is 1/60 s, scaled.</summary>
		public static float deltaTime { get { return timeScale / 60f; } }
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class QualitySettings
	{
		static int level;

		public static void SetQualityLevel(int index)
		{
			level = index;
		}

		public static int GetQualityLevel()
		{
			return level;
		}
	}

	/// <summary>Writes to standard error, so the screen on standard output stays readable.</summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public enum KeyCode
	{
		None,
		Space
	}

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>The touches that the host holds, and the key it released in this frame.</summary>
	public static class Input
	{
		public static bool multiTouchEnabled;
		public static int touchCount { get { return Host.Touches.Count; } }
		public static Touch[] touches { get { return Host.Touches.Select(p => new Touch { position = p }).ToArray(); } }

		public static bool GetKeyUp(KeyCode key)
		{
			return key != KeyCode.None && Host.KeyUp == key;
		}
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android,
		IPhonePlayer,
		WP8Player
	}

	public static class Application
	{
		/// <summary>Set by the host; the game's own platform is Android.</summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		public static int loadedLevel { get { return Host.scene; } }
		public static string loadedLevelName { get { return Host.Scenes[Host.scene].name; } }
		public static int levelCount { get { return Host.Scenes.Count; } }

		public static void LoadLevel(string name)
		{
			Host.LoadScene(Host.Scenes.FindIndex(s => s.name == name));
		}

		public static void LoadLevelAsync(int index)
		{
			Host.LoadScene(index);
		}

		/// <summary>Every scene of the build list is there at once.</summary>
		public static bool CanStreamedLevelBeLoaded(int levelIndex)
		{
			return levelIndex >= 0 && levelIndex < levelCount;
		}

		public static float GetStreamProgressForLevel(int levelIndex)
		{
			return CanStreamedLevelBeLoaded(levelIndex) ? 1 : 0;
		}

		/// <summary>No browser here: prints "open &lt;url&gt;" on standard output.</summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("open " + url);
		}

		/// <summary>Ends the host's loop.</summary>
		public static void Quit()
		{
			Host.Quitting = true;
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			prefs[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			prefs[key] = value;
		}

		public static bool HasKey(string key)
		{
			return prefs.ContainsKey(key);
		}

		public static void Save()
		{
		}

		public static void DeleteAll()
		{
			prefs.Clear();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex)
		{
			Host.LoadScene(sceneBuildIndex);
		}

		public static Scene GetActiveScene()
		{
			return new Scene { buildIndex = Host.scene, name = Application.loadedLevelName };
		}
	}
}
