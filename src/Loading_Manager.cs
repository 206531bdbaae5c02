using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a build index after a delay, showing the loading screen when asked.
/// </summary>
public class Loading_Manager : MonoBehaviour
{
	public GameObject LoadingScreen;

	int levelToLoad = -1;
	float timer;

	public void Load_Level(int level, float delay, bool showLoading)
	{
		if (showLoading)
			LoadingScreen.SetActive(true);
		levelToLoad = level;
		timer = delay;
	}

	void Update()
	{
		if (levelToLoad < 0)
			return;
		timer -= Time.deltaTime;
		if (timer <= 0)
		{
			SceneManager.LoadScene(levelToLoad);
			levelToLoad = -1;
		}
	}
}
