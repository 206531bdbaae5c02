/*
 * Loading screen that waits 8 seconds, then starts one async load of GameManager.levelnum once its
 * stream can be loaded. Until then the bar's x scale shows the stream progress.
 */
using UnityEngine;
using UnityEngine.UI;
public class loading : MonoBehaviour
{
	public GameObject barraloading;
	// Use this for initialization
	void Start()
	{
		// Restores normal time in case the previous scene was left paused at 0.
		Time.timeScale = 1;
	}

	bool levelcargado = false;
	float delay = 0;
	bool admostrado = false;
	// Update is called once per frame
	void Update()
	{
		delay += Time.deltaTime;
		if (delay < 8)
			return;
		if (WebGLLevelStreaming.CanStreamedLevelBeLoaded(GameManager.levelnum) && !levelcargado)
		{
			Application.LoadLevelAsync(GameManager.levelnum);
			levelcargado = true;
		}
		else
		{
			barraloading.transform.localScale = new Vector3(WebGLLevelStreaming.GetStreamProgressForLevel(GameManager.levelnum), 1, 1);
		}
	}
}
