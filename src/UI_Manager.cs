/*
 * Handles the in-race overlay: it pauses by stopping time, and it leaves the race for a restart,
 * the menu, the shop or the next level through Loading_Manager. It removes itself unless a
 * GameManager sits on the same object.
 */
using UnityEngine;

public class UI_Manager : MonoBehaviour
{

	public GameObject Canvas_Pause;

	public GameObject PauseButton;
	public GameObject ControlsPopUp;



	void Start(){
		if (gameObject.GetComponent<GameManager> () == null) {

			Destroy (this);

			return;
		}
		ControlsPopUp.SetActive (false);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		PauseButton.SetActive (true);
		Canvas_Pause.SetActive (false);

	}

	public void On_Pause ()
	{
		Time.timeScale = 0;
		Canvas_Pause.SetActive (true);
		PauseButton.SetActive (false);
	}

	public void On_Resume ()
	{
		Canvas_Pause.SetActive (false);
		PauseButton.SetActive (true);
		Time.timeScale = 1;
	}

	public void ShowControls(){

		ControlsPopUp.SetActive (true);
	
	}

	public void On_Win ()
	{
		
	}

	public void On_Lose ()
	{
		
	}

	public void MoreGamesClick ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void On_Restart ()
	{
		Time.timeScale = 1;
		FindObjectOfType<Loading_Manager> ().Load_Level (Application.loadedLevel, 1.5f, true);
	}

	public void On_Main_Menu ()
	{ 
		Time.timeScale = 1;
		FindObjectOfType<Loading_Manager> ().Load_Level (1, 0.1f, false);
	}

	public void On_Next ()
	{

		GameManager G = FindObjectOfType<GameManager> ();



		// After the fifth Mud level, with world 6 not bought, the player goes back to the menu
		// with the carousel on world index 5 and the level list open, instead of moving to the
		// next scene.
		if (G.LevelNumber == 5 && G.envType == GameManager.EnvironmentType.Mud && PlayerPrefs.GetInt ("Level6Purchase", 0) == 0) {
			

			FindObjectOfType<Loading_Manager> ().Load_Level (1, 0.1f, false);
			MainMenu.SelectedLevel = 5;
			Store.isPlay = true;

		} else {
			Time.timeScale = 1;
			// The next race is the next build index, reached through the shop scene, which loads
			// it when the player continues.
			Store.LevelToLoad = Application.loadedLevel + 1;
			Store.PlayReady = true;
			FindObjectOfType<Loading_Manager> ().Load_Level (Application.levelCount - 1, 0.1f, false);
		}

	}

	public void On_Store ()
	{
		Time.timeScale = 1;
		Store.PlayReady = false;
		FindObjectOfType<Loading_Manager> ().Load_Level (Application.levelCount - 1, 0.1f, false);
	}
}
