/*
 * Drives the front-end menu: it switches between the main panel and the level-selection panel,
 * unlocks and star-rates the level buttons of six worlds from saved progress, and slides a
 * carousel to the chosen world. Saved values come from PlayerPrefs. The static SelectedLevel and
 * the Store.isPlay flag carry state in from other scenes, so a return from a race can land on a
 * given world's level list. Picking a level or the store writes the target into Store's static
 * fields and loads the last scene in the build order. Awake has to run before Start because
 * Set_Levels reads the button lists that Awake fills.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{

	public GameObject Panel_Main_Menu;

	public GameObject Panel_Level_Selection;


	/// <summary>
	/// Each holder's first child must have at least five children that carry Buttons, read in child
	/// order.
	/// </summary>
	public Transform Level1Holder, Level2Holder, Level3Holder, Level4Holder, Level5Holder, Level6Holder;

	/// <summary>
	/// These hold the highest unlocked level index for each world, read from PlayerPrefs; a value
	/// of -1 leaves that world fully locked.
	/// </summary>
	int Completed1, Completed2, Completed3, Completed4, Completed5, Completed6;


	List<Button> Level1 = new List<Button>();
	List<Button> Level2 = new List<Button>();
	List<Button> Level3 = new List<Button>();
	List<Button> Level4 = new List<Button>();
	List<Button> Level5 = new List<Button>();
	List<Button> Level6 = new List<Button>();
	public GameObject LevelSlider;
	public Transform LevelOn;
	/// <summary>
	/// It is static so the chosen world survives scene loads; UI_Manager.On_Next sets it before
	/// returning here.
	/// </summary>
	public static int SelectedLevel;




	public  GameObject Level6Lock;


	public Sprite YellowStar;
	public Sprite SilverStar;

	public GameObject ControlsPanel;

	/// <summary>
	/// Button i of a world's list is that world's level i+1, taken by child order.
	/// </summary>
	void Awake(){
		for (int i = 0; i < 5; i++) {
			Level1.Add (Level1Holder.GetChild (0).GetChild (i).GetComponent<Button> ());
			Level2.Add (Level2Holder.GetChild (0).GetChild (i).GetComponent<Button> ());
			Level3.Add (Level3Holder.GetChild (0).GetChild (i).GetComponent<Button> ());
			Level4.Add (Level4Holder.GetChild (0).GetChild (i).GetComponent<Button> ());
			Level5.Add (Level5Holder.GetChild (0).GetChild (i).GetComponent<Button> ());
			Level6.Add (Level6Holder.GetChild (0).GetChild (i).GetComponent<Button> ());
		}
	}

	void SetControls(){
	
	}

	void Start ()
	{
		// The screen stays on while in menus.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		Set_Levels ();

		// isPlay is a one-shot request to open straight on level selection; clearing it makes the
		// next plain visit show the main menu.
		if (Store.isPlay) {
			Store.isPlay = false;
			Panel_Main_Menu.SetActive (false);
			Panel_Level_Selection.SetActive (true);
		} else {
			Panel_Main_Menu.SetActive (true);
			Panel_Level_Selection.SetActive (false);
		}

		for (int i = 0; i < LevelOn.childCount; i++) {
			LevelOn.GetChild (i).GetChild (0).gameObject.SetActive (false);
		}


		if (PlayerPrefs.GetInt ("Level6Purchase", 0) == 0)
			Level6Lock.SetActive (true);
		else
			Level6Lock.SetActive (false);


		// A zero step re-highlights the stored SelectedLevel and moves the slider to it without
		// changing the world.
		ChangeLevel (0);

		// Without a saved choice the controls panel stays up until SelectControl stores one; a
		// stored 0 means default controls, and any other value means the other layout.
		if (PlayerPrefs.HasKey ("ControlSetting")) {
			if (PlayerPrefs.GetInt ("ControlSetting") == 0)
				GameManager.DefaultControls = true;
			else 
				GameManager.DefaultControls = false;
			ControlsPanel.SetActive (false);
		} else {
			ControlsPanel.SetActive (true);
		}
			
	}
	public void SelectControl (bool defaultControls )
	{
		GameManager.DefaultControls = defaultControls;
		if (defaultControls)
			PlayerPrefs.SetInt ("ControlSetting", 0);
		else
			PlayerPrefs.SetInt ("ControlSetting", 1);

		ControlsPanel.SetActive (false);
	}

	public void PurchaseLevel6 ()
	{
		Unity_IAP p = FindObjectOfType<Unity_IAP> ();
		if (p)
			p.BuyNow_World_6 ();
	}


	/// <summary>
	/// Writing World6Levels = 0 opens the first world-6 level under the i &lt;= Completed rule; the
	/// button is enabled directly because Set_Levels is not run again here.
	/// </summary>
	public void Level6PurchaseCallback(){
		PlayerPrefs.SetInt ("Level6Purchase", 1);
		PlayerPrefs.SetInt ("World6Levels", 0);
		PlayerPrefs.Save ();
		Level6 [0].interactable = true;
		Level6Lock.SetActive (false);
	}

	/// <summary>
	/// It hides the old world's indicator before moving, then wraps at both ends: with four slider
	/// children, a step of 1 from 3 gives 0, and a step of -1 from 0 gives 3. LevelOn needs at
	/// least as many children as LevelSlider.
	/// </summary>
	void ChangeLevel (int step)
	{


		LevelOn.GetChild (SelectedLevel).GetChild (0).gameObject.SetActive (false);

		SelectedLevel += step;

		if (SelectedLevel >= LevelSlider.transform.childCount)
			SelectedLevel = 0;
		else if (SelectedLevel < 0)
			SelectedLevel = LevelSlider.transform.childCount - 1;

		
		LevelOn.GetChild (SelectedLevel).GetChild (0).gameObject.SetActive (true);

		SetPosition ();
	}

	public void NextButton ()
	{
		ChangeLevel (1);
	}

	public void PreviousButton ()
	{
		ChangeLevel (-1);
	}


	void SetPosition ()
	{
		// Cancelling first stops an earlier half-second slide from fighting the new one when the
		// buttons are pressed quickly; worlds sit 400 units apart, so world index 2 ends at x =
		// -800.
		LeanTween.cancel (LevelSlider);
		LeanTween.moveLocalX (LevelSlider, -400 * SelectedLevel, .5f);


	}

	/// <summary>
	/// World 1 defaults to 0, so its first level is open on a fresh install, while the other worlds
	/// default to -1 and start locked. A level is interactable when its index is at most the saved
	/// value; for example, Completed2 = 2 opens Mud levels 1 to 3.
	/// </summary>
	void Set_Levels ()
	{
		Completed1 = PlayerPrefs.GetInt ("levelsCity", 0);
		Completed2 = PlayerPrefs.GetInt ("levelsMud", -1);
		Completed3 = PlayerPrefs.GetInt ("World3Levels", -1);
		Completed4 = PlayerPrefs.GetInt ("World4Levels", -1);
		Completed5 = PlayerPrefs.GetInt ("World5Levels", -1);
		Completed6 = PlayerPrefs.GetInt ("World6Levels", -1);

		int place = 0;
		int starCount = 0;
		for (int i = 0; i < 5; i++)
		{
			if (i <= Completed1)
			{
				Level1 [i].interactable = true;
			} else
			{
				Level1 [i].interactable = false;
			}
			// The best finishing place is stored per level, and the default 6 maps to zero stars.
			// Under child 1 of each button, the first starCount images turn yellow and the rest
			// silver.
			place = PlayerPrefs.GetInt ("RaceTrack" + (i + 1).ToString(), 6);
			starCount = CheckPosition (place);
			for (int starIndex = 0; starIndex < 3; starIndex++) {
				if (starIndex < starCount)
					Level1 [i].transform.GetChild (1).GetChild (starIndex).GetComponent<Image> ().sprite = YellowStar;
				else
					Level1 [i].transform.GetChild (1).GetChild (starIndex).GetComponent<Image> ().sprite = SilverStar;
			}
		

			if (i <= Completed2)
			{
				Level2 [i].interactable = true;
			} else
			{
				Level2 [i].interactable = false;
			}
			place = PlayerPrefs.GetInt ("Mud" + (i + 1).ToString(), 6);
			starCount = CheckPosition (place);
			for (int starIndex = 0; starIndex < 3; starIndex++) {
				if (starIndex < starCount)
					Level2 [i].transform.GetChild (1).GetChild (starIndex).GetComponent<Image> ().sprite = YellowStar;
				else
					Level2 [i].transform.GetChild (1).GetChild (starIndex).GetComponent<Image> ().sprite = SilverStar;
			}







			if (i <= Completed3)
			{
				Level3 [i].interactable = true;
			} else
			{
				Level3 [i].interactable = false;
			}
			place = PlayerPrefs.GetInt ("World3" + (i + 1).ToString(), 6);
			starCount = CheckPosition (place);
			for (int starIndex = 0; starIndex < 3; starIndex++) {
				if (starIndex < starCount)
					Level3 [i].transform.GetChild (1).GetChild (starIndex).GetComponent<Image> ().sprite = YellowStar;
				else
					Level3 [i].transform.GetChild (1).GetChild (starIndex).GetComponent<Image> ().sprite = SilverStar;
			}


			if (i <= Completed4)
			{
				Level4 [i].interactable = true;
			} else
			{
				Level4 [i].interactable = false;
			}
			place = PlayerPrefs.GetInt ("World4" + (i + 1).ToString(), 6);
			starCount = CheckPosition (place);
			for (int starIndex = 0; starIndex < 3; starIndex++) {
				if (starIndex < starCount)
					Level4 [i].transform.GetChild (1).GetChild (starIndex).GetComponent<Image> ().sprite = YellowStar;
				else
					Level4 [i].transform.GetChild (1).GetChild (starIndex).GetComponent<Image> ().sprite = SilverStar;
			}

			if (i <= Completed5)
			{
				Level5 [i].interactable = true;
			} else
			{
				Level5 [i].interactable = false;
			}
			place = PlayerPrefs.GetInt ("World5" + (i + 1).ToString(), 6);
			starCount = CheckPosition (place);
			for (int starIndex = 0; starIndex < 3; starIndex++) {
				if (starIndex < starCount)
					Level5 [i].transform.GetChild (1).GetChild (starIndex).GetComponent<Image> ().sprite = YellowStar;
				else
					Level5 [i].transform.GetChild (1).GetChild (starIndex).GetComponent<Image> ().sprite = SilverStar;
			}


			if (i <= Completed6)
			{
				Level6 [i].interactable = true;
			} else
			{
				Level6 [i].interactable = false;
			}
			place = PlayerPrefs.GetInt ("World6" + (i + 1).ToString(), 6);
			starCount = CheckPosition (place);
			for (int starIndex = 0; starIndex < 3; starIndex++) {
				if (starIndex < starCount)
					Level6 [i].transform.GetChild (1).GetChild (starIndex).GetComponent<Image> ().sprite = YellowStar;
				else
					Level6 [i].transform.GetChild (1).GetChild (starIndex).GetComponent<Image> ().sprite = SilverStar;
			}

		}
	}

	/// <summary>
	/// Maps a finishing place to stars: 1st gives 3, 2nd gives 2 and 3rd gives 1; any other value,
	/// including the default 6, gives 0.
	/// </summary>
	int CheckPosition (int Place)
	{
		int numberOfStars = 0;
		switch (Place) {
		case 1:
			numberOfStars = 3;
			break;
		case 2:
			numberOfStars = 2;
			break;
		case 3:
			numberOfStars = 1;
			break;
		default:
			numberOfStars = 0;
			break;
		}
		return numberOfStars;  
	}

	public void MoreGamesClick ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void On_Store ()
	{
		Store.PlayReady = false;
		// PlayReady false tells the shop scene to hide its next-level button.
		FindObjectOfType<Loading_Manager> ().Load_Level (Application.levelCount - 1, 0.1f, false);
	}

	public void OnClick_Levels (int lvlNumber)
	{
		// PlayReady makes the shop show its continue button, and Store.GoToLevel later loads
		// LevelToLoad as a scene index.
		Store.PlayReady = true;
		Store.LevelToLoad = lvlNumber;
		FindObjectOfType <Loading_Manager> ().Load_Level (Application.levelCount - 1, 0.1f, false);
	}

	public void Twitter ()
	{
		Application.OpenURL ("https://twitter.com/ExampleStudio");
	}

	public void Facebook ()
	{
		Application.OpenURL ("https://www.facebook.com/ExampleStudio/");
	}

	public void Instagram ()
	{
		Application.OpenURL ("https://www.instagram.com/examplestudio/");
	}

	public void Youtube ()
	{
		Application.OpenURL ("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
	}

	public void On_Play ()
	{
		Panel_Main_Menu.SetActive (false);
		Panel_Level_Selection.SetActive (true);
	}

	public void On_Back ()
	{
		Panel_Main_Menu.SetActive (true);
		Panel_Level_Selection.SetActive (false);
	}

	public void On_Exit ()
	{
		Application.Quit ();
	}






	/// <summary>
	/// This resets only the skins and the first two worlds' progress; Set_Levels then redraws the
	/// buttons from the new values.
	/// </summary>
	public void ResetData ()
	{
		PlayerPrefs.SetInt ("Selected_Player_Skin", 0);
		PlayerPrefs.SetInt ("Selected_ATV_Skin", 0);
		PlayerPrefs.SetInt ("levelsCity", 0);
		PlayerPrefs.SetInt ("levelsMud", -1);


		PlayerPrefs.Save ();
		Set_Levels ();
	}
}
