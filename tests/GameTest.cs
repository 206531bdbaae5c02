using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as the program does, on the menu, with nothing saved; the engine's and the
/// game's statics outlive a scene, so they are put back first.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		GameManager.DefaultControls = false;
		GameManager.mute = false;
		Store.isPlay = Store.PlayReady = false;
		MainMenu.SelectedLevel = 0;
		TestStore.Pays = false;
		Host.Touches.Clear();
		Host.Quitting = false;
		// The scripts log every frame; the tests read state, not the log.
		Console.SetError(System.IO.TextWriter.Null);
		Application.platform = RuntimePlatform.Android;
		Commands.Start();
	}

	protected static string Do(params string[] lines)
	{
		string output = "";
		foreach (string line in lines)
			output = Commands.Execute(line);
		return output;
	}

	protected static GameObject Obj(string name)
	{
		return Host.Objects.FirstOrDefault(g => g.name == name);
	}

	protected static T Get<T>(string name)
	{
		return Obj(name).GetComponent<T>();
	}

	/// <summary>Loads a scene as the host does; setUp sees it before its first frame.</summary>
	protected static GameManager Load(int buildIndex, Action<GameManager> setUp = null)
	{
		SceneManager.LoadScene(buildIndex);
		GameManager gm = UnityEngine.Object.FindObjectOfType<GameManager>();
		setUp?.Invoke(gm);
		Host.Frame();
		return gm;
	}

	/// <summary>The space key, then the 5 s countdown.</summary>
	protected static void Go()
	{
		Do("key space", "wait 5");
	}

	protected static bool RunUntil(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds * 60 && !done(); i++)
			Host.Frame();
		return done();
	}
}
