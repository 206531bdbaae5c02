/*
 * Menu button for one level. It is clickable when it has no RequiredLevel, when unlockall is on,
 * or when the saved best position for RequiredLevel is below posicionMinima. openLevel stores the
 * target in GameManager's statics and then opens the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
	public string OpenLevel = "";
	public string RequiredLevel = "";
	public int numeroDeNivel = 1;
	public int posicionMinima = 3;
	// Use this for initialization
	void Start()
	{
		if (RequiredLevel != "" && !unlockall.unlocked)
		{
			// An unplayed level reads as 1000, so it stays locked; the strict test with 3 means
			// second place or better unlocks.
			if (PlayerPrefs.GetInt(RequiredLevel, 1000) < posicionMinima)
			{
				GetComponent<Button>().interactable = true;
			}
			else
				GetComponent<Button>().interactable = false;
		}
		else
			GetComponent<Button>().interactable = true;

		unl = unlockall.unlocked;
	}
	public void openLevel()
	{
		GameManager.level = OpenLevel;
		// With numeroDeNivel 2 and numeroLevel1S 5 the build index is 2 + 5 - 1 = 6.
		GameManager.levelnum = numeroDeNivel + ComienzoDeNiveles.numeroLevel1S - 1;
		Application.LoadLevel("loading");
	}

	private bool unl;
	void Update()
	{
		// If unlockall changes while the menu is open, the button becomes clickable.
		if (unlockall.unlocked != unl)
		{
			GetComponent<Button>().interactable = true;
			unl = unlockall.unlocked;
		}
	}
}
