/*
 * Runs one race level. Start builds the track's route points into the static PlayerCar.puntos
 * list, spawns a marker at each point, places the car group and the finish object, and works out
 * the coin rewards from LevelNumber. UI and touch handlers write the shared static steering values
 * PlayerCar.horizontalS and verticalS. The Goal trigger script calls Goal when a car reaches the
 * finish; for the human car it shows the finish menu and saves best position, best time, coins and
 * world progress in PlayerPrefs. Static race state outlives the scene and is cleared in
 * OnLevelWasLoaded, and getlevelpoints rebuilds the route only after that reset.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Globalization;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Drives the reward formulas in Start and the per-level PlayerPrefs keys in Goal; the unlock
	/// chain treats level 5 as the last level of a world.
	/// </summary>
	public int LevelNumber;
	public int RewardLose = 0;
	public int RewardWin = 0;
	public Text T_Win;
	public Text T_Total;
	public enum EnvironmentType
	{
		RaceTrack,
		Mud,
		LowPolyCity,
		Railway,
		Factory,
		Airport
	}

	public EnvironmentType envType;


	public enum gameMode
	{
		career,
		timetrial,
		singlerace
	}

	/// <summary>
	/// Countdown in seconds: OnLevelWasLoaded sets it back to 5, and Update lowers it only while
	/// isStarted is true.
	/// </summary>
	public static float count = 5;


	public Transform puntoT;


	/// <summary>
	/// When above 0, this is the route index where the "_Cars" group is placed; the group is aimed
	/// at index startPoint + 2, so that index must exist.
	/// </summary>
	public int startPoint = 0;

	/// <summary>
	/// A value of 0 in race mode is replaced by the last route index; Goal finishes a car once its
	/// point reaches this value.
	/// </summary>
	public int finishPoint = 0;
	public static Transform puntoTS;

	public static gameMode Mode;
	/// <summary>
	/// Chooses the branch in Goal; only race and circuit are handled there, so other modes never
	/// finish a car.
	/// </summary>
	public levelMode ModoDeJuego;
	public static bool playing;
	public static bool finish;
	public static int playernum = 0;
	public static int playerposicion;
	public static int playerpunto = 0;
	public static bool mute;

	public GameObject meta;

	public GameObject FinishMenu;
	public GameObject continueButton;
	public GameObject RestartButton;
	public Text textoFinal;


	public Text progressText;

	/// <summary>
	/// Scene name written by LevelButton.openLevel and by restart.
	/// </summary>
	public static string level = "";


	/// <summary>
	/// Assigned in Start; the Goal trigger script reaches this instance through it.
	/// </summary>
	public static GameManager gamemanager;
	public static int levelnum;
	public Transform sun;

	public bool editmode;

	public Transform SplineMEsh;

	public enum levelMode
	{
		race,
		timeAttack,
		elimination,
		timeTrial,
		circuit
	}

	void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Input.multiTouchEnabled = true;

		// Mud and RaceTrack read their route from a text asset, so only the other environments
		// need the spline object, looked up by name if unset.
		if (envType != EnvironmentType.Mud && envType != EnvironmentType.RaceTrack)
			if (SplineMEsh == null)
				SplineMEsh = GameObject.Find("splineMesh").transform;


		// Zeroing the shared steering values keeps input from the previous level out of the new
		// one.
		UpdateControls();
		PlayerCar.horizontalS = 0;
		PlayerCar.verticalS = 0;
		FinishMenu.SetActive(false);

		// Overwrites any inspector values; for LevelNumber 3, win = 250 + 2*100 = 450 and lose =
		// 100 + 2*50 = 200.
		RewardWin = 250 + (LevelNumber - 1) * 100;
		RewardLose = 100 + (LevelNumber - 1) * 50;

		InGameInterFace.SetActive(true);
		gamemanager = this;
		GoingWrongWay(false);
		puntoTS = puntoT;

		cars = FindObjectsOfType<PlayerCar>();
		playernum = cars.Length;
		getlevelpoints();

		// Skips zero vectors; each marker is told its index in the route list.
		for (int a = 0; a < PlayerCar.puntos.Count; a++)
		{
			if (PlayerCar.puntos[a] != default(Vector3))
			{
				Transform p = Instantiate(puntoT, PlayerCar.puntos[a], new Quaternion());
				p.GetComponent<punto>().mypunto = a;
			}
		}
		if (startPoint > 0)
		{
			GameObject Cars = GameObject.Find("_Cars");
			Cars.transform.position = PlayerCar.puntos[startPoint];
			Cars.transform.LookAt(PlayerCar.puntos[startPoint + 2]);
		}
		if (ModoDeJuego == levelMode.race)
		{
			// The finish is placed on a route point and faced toward the point before it, so the
			// route needs at least two points.
			if (finishPoint == 0)
			{
				finishPoint = PlayerCar.puntos.Count - 1;
			}
			meta.transform.position = PlayerCar.puntos[finishPoint];
			meta.transform.LookAt(PlayerCar.puntos[finishPoint - 1]);
		}

		playerLap = 1;
	}

	/// <summary>
	/// Moves the finish object to route point pt, facing point pt + 1, which must exist.
	/// </summary>
	public void setfinish(int pt)
	{
		meta.transform.position = PlayerCar.puntos[pt];
		meta.transform.LookAt(PlayerCar.puntos[pt + 1]);
	}

	public GameObject WrongWayText;

	public static bool isStarted;



	public GameObject InGameInterFace;
	public GameObject DefaultControlsPanel;
	public static bool DefaultControls;
	bool Brake;
	public static PlayerCar[] cars;
	public void UpdateControls()
	{
		if (DefaultControls)
			DefaultControlsPanel.SetActive(true);
		else
			DefaultControlsPanel.SetActive(false);
	}

	public void setautoquality(bool b)
	{

	}

	/// <summary>
	/// Any time scale above 0 counts as running, so 0.5 pauses to 0, and resuming always sets it to
	/// 1.
	/// </summary>
	public void pause(GameObject ps)
	{
		if (Time.timeScale > 0)
		{
			Time.timeScale = 0;
			ps.SetActive(true);
		}
		else
		{

			Time.timeScale = 1;
			ps.SetActive(false);
		}
	}

	public void sethorizontal(float h)
	{
		PlayerCar.horizontalS = h;
	}

	/// <summary>
	/// A three-position slider: 0.4 rounds to 0 (reverse), 1.2 to 1 (coast), 1.6 to 2 (forward).
	/// Values rounding outside 0 to 2 leave verticalS unchanged.
	/// </summary>
	public void setVerticalSlider(float val)
	{
		switch (Mathf.RoundToInt(val))
		{
			case 0:
				PlayerCar.verticalS = -1;
				break;
			case 1:
				PlayerCar.verticalS = 0;
				break;
			case 2:
				PlayerCar.verticalS = 1;
				break;
		}
	}

	/// <summary>
	/// Brake records negative input so Update's auto-throttle leaves reverse alone.
	/// </summary>
	public void setvertical(float v)
	{
		PlayerCar.verticalS = v;
		if (v < 0)
			Brake = true;
		else
			Brake = false;
	}

	public void muteF()
	{
		mute = !mute;
	}

	public void setquality(float q)
	{
		// Floors the slider value, so 2.9 selects quality level 2.
		QualitySettings.SetQualityLevel(Mathf.FloorToInt(q));
	}

	public void restart()
	{
		level = Application.loadedLevelName;
		levelnum = Application.loadedLevel;
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	public void moregames()
	{
		Application.OpenURL(funcionesUI.moregamesUrl);
	}

	/// <summary>
	/// Statics outlive the scene, so they are cleared here; nulling PlayerCar.puntos makes
	/// getlevelpoints build a fresh route.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		PlayerCar.puntos = null;
		puntoTS = null;
		count = 5;
		playing = false;
		finish = false;
		playernum = 0;
		playerposicion = 0;
		cars = null;
		isStarted = false;

	}

	public Image Negro;
	bool faded;



	void Update()
	{
		if (Negro != null && Negro.gameObject.activeSelf)
		{
			// The fade image is switched off once its alpha drops to 0.01 or below.
			if (Negro.canvasRenderer.GetAlpha() <= 0.01f)
				Negro.gameObject.SetActive(false);

		}

		// playerposicion is recomputed each frame for every car flagged Human; if several are, the
		// last one in the array wins.
		for (int a = 0; a < cars.Length; a++)
		{
			if (cars[a].Human)
			{
				playerposicion = cars[a].GetCarPosition(cars);
			}
		}
		if (isStarted)
			count -= Time.deltaTime;

		if (Input.GetKeyUp(KeyCode.Space))
		{
			isStarted = true;
		}
		// Without the default controls panel the throttle is forced to 1 each frame unless a
		// negative input set Brake.
		if (!DefaultControls)
		{
			if (!Brake)
				PlayerCar.verticalS = 1;
		}

	}

	public void GoingWrongWay(bool wrongWay)
	{
		// SetActive is called only when the state actually changes.
		if (WrongWayText.activeSelf != wrongWay)
			WrongWayText.SetActive(wrongWay);
	}
	/// <summary>
	/// Race mode finishes a car when its point index reaches finishPoint; circuit mode does so when
	/// its lap passes laps. The finished flag ensures each car is handled once, and AI cars are
	/// only marked finished.
	/// </summary>
	public void Goal(PlayerCar pc)
	{
		if (ModoDeJuego == levelMode.race)
		{
			if (pc.point >= finishPoint)
			{

				if (!pc.finished)
				{

					pc.finished = true;

					if (pc.Human)
					{
						InGameInterFace.SetActive(false);
						FinishMenu.SetActive(true);
						finish = true;
						// Positions up to posicionMinima pass; with 3, first shows Awesome, second
						// Excellent, third Good, fourth loses.
						if (pc.PositionInRace <= posicionMinima)
						{
							continueButton.SetActive(true);
							RestartButton.SetActive(false);
							if (pc.PositionInRace == 1)
								textoFinal.text = "Awesome";
							else if (pc.PositionInRace == 2)
								textoFinal.text = "Excellent";
							else
								textoFinal.text = "Good";

							// Best position is saved under the scene name (default 100, so the
							// first pass always saves) and best time under the scene name plus
							// "Time" (default float.MaxValue).
							if (pc.PositionInRace < PlayerPrefs.GetInt(Application.loadedLevelName, 100))
								PlayerPrefs.SetInt(Application.loadedLevelName, pc.PositionInRace);

							if (Cronometro.tiempo < PlayerPrefs.GetFloat(Application.loadedLevelName + "Time", float.MaxValue))
								PlayerPrefs.SetFloat(Application.loadedLevelName + "Time", Cronometro.tiempo);
							PlayerPrefs.Save();
						}
						else
						{
							continueButton.SetActive(false);
							RestartButton.SetActive(true);
							textoFinal.text = "You lose";

						}


						// Clearing Human stops Update from recomputing playerposicion from this
						// car after it finishes.
						pc.Human = false;
					}
				}
			}
		}
		else if (ModoDeJuego == levelMode.circuit)
		{
			if (pc.lap > laps)
			{
				if (!pc.finished)
				{
					pc.finished = true;
					// Finishing order follows arrival: the first car of any kind gets 1, the next
					// 2, and so on.
					pc.PositionInRace = finishpos;
					finishpos++;
					if (pc.Human)
					{
						InGameInterFace.SetActive(false);
						FinishMenu.SetActive(true);
						finish = true;
						if (pc.PositionInRace <= posicionMinima)
						{
							continueButton.SetActive(true);
							RestartButton.SetActive(false);
							if (pc.PositionInRace == 1)
								textoFinal.text = "Awesome";
							else if (pc.PositionInRace == 2)
								textoFinal.text = "Excellent";
							else
								textoFinal.text = "Good";


							int dinero = PlayerPrefs.GetInt("Current_Money", 0);
							dinero += RewardWin;
							PlayerPrefs.SetInt("Current_Money", dinero);

							T_Win.text = "Level Reward : " + RewardWin.ToString() + " coins";
							T_Total.text = "You Have : " + dinero.ToString() + " coins";
							// Each world saves the best position per level (default 6) and its
							// highest cleared level; clearing level 5 writes 0 to the next world's
							// counter. Airport has no next world, so its level 5 hides both
							// buttons and shows the completion text.
							switch (envType)
							{
								case EnvironmentType.RaceTrack:
									int levels = PlayerPrefs.GetInt("levelsCity", 0);
									int pos = PlayerPrefs.GetInt("RaceTrack"+LevelNumber, 6);
									if (pc.PositionInRace < pos)
										PlayerPrefs.SetInt("RaceTrack"+LevelNumber, pc.PositionInRace);
									if (LevelNumber > levels)
									{
										PlayerPrefs.SetInt("levelsCity", LevelNumber);
										if (LevelNumber == 5)
											PlayerPrefs.SetInt("levelsMud", 0);
									}
									break;
								case EnvironmentType.Mud:
									levels = PlayerPrefs.GetInt("levelsMud");
									pos = PlayerPrefs.GetInt("Mud" + LevelNumber, 6);
									if (pc.PositionInRace < pos)
										PlayerPrefs.SetInt("Mud"+LevelNumber, pc.PositionInRace);
									if (LevelNumber > levels)
									{
										PlayerPrefs.SetInt("levelsMud", LevelNumber);
										if (LevelNumber == 5)
											PlayerPrefs.SetInt("World3Levels", 0);
									}
									break;
								case EnvironmentType.LowPolyCity:
									levels = PlayerPrefs.GetInt("World3Levels");
									pos = PlayerPrefs.GetInt("World3" + LevelNumber, 6);
									if (pc.PositionInRace < pos)
										PlayerPrefs.SetInt("World3"+LevelNumber, pc.PositionInRace);
									if (LevelNumber > levels)
									{
										PlayerPrefs.SetInt("World3Levels", LevelNumber);
										if (LevelNumber == 5)
											PlayerPrefs.SetInt("World4Levels", 0);
									}
									break;
								case EnvironmentType.Railway:
									levels = PlayerPrefs.GetInt("World4Levels");
									pos = PlayerPrefs.GetInt("World4" + LevelNumber, 6);
									if (pc.PositionInRace < pos)
										PlayerPrefs.SetInt("World4"+LevelNumber, pc.PositionInRace);
									if (LevelNumber > levels)
									{
										PlayerPrefs.SetInt("World4Levels", LevelNumber);
										if (LevelNumber == 5)
											PlayerPrefs.SetInt("World5Levels", 0);
									}
									break;
								case EnvironmentType.Factory:
									levels = PlayerPrefs.GetInt("World5Levels");
									pos = PlayerPrefs.GetInt("World5" + LevelNumber, 6);
									if (pc.PositionInRace < pos)
										PlayerPrefs.SetInt("World5"+LevelNumber, pc.PositionInRace);
									if (LevelNumber > levels)
									{
										PlayerPrefs.SetInt("World5Levels", LevelNumber);
										if (LevelNumber == 5)
											PlayerPrefs.SetInt("World6Levels", 0);
									}
									break;
								case EnvironmentType.Airport:
									levels = PlayerPrefs.GetInt("World6Levels");
									pos = PlayerPrefs.GetInt("World6" + LevelNumber, 6);
									if (pc.PositionInRace < pos)
										PlayerPrefs.SetInt("World6"+LevelNumber, pc.PositionInRace);
									if (LevelNumber > levels)
									{
										PlayerPrefs.SetInt("World6Levels", LevelNumber);
									}
									if (LevelNumber == 5)
									{
										continueButton.SetActive(false);
										RestartButton.SetActive(false);
										textoFinal.text = "Game Complete!";
									}
									break;

							}


							if (pc.PositionInRace < PlayerPrefs.GetInt(Application.loadedLevelName, 100))
								PlayerPrefs.SetInt(Application.loadedLevelName, pc.PositionInRace);

							if (Cronometro.tiempo < PlayerPrefs.GetFloat(Application.loadedLevelName + "Time", float.MaxValue))
								PlayerPrefs.SetFloat(Application.loadedLevelName + "Time", Cronometro.tiempo);
							PlayerPrefs.Save();
						}
						else
						{
							continueButton.SetActive(false);
							RestartButton.SetActive(true);
							textoFinal.text = "You lose";


							// A losing finish still adds RewardLose coins and saves them.
							int dinero = PlayerPrefs.GetInt("Current_Money", 0);
							dinero += RewardLose;
							PlayerPrefs.SetInt("Current_Money", dinero);
							PlayerPrefs.Save();

							T_Win.text = "Level Reward : " + RewardLose.ToString() + " coins";
							T_Total.text = "You Have : " + dinero.ToString() + " coins";
						}
						FindObjectOfType<UpdateStars>().SetStars(pc.PositionInRace);


						pc.Human = false;
					}
				}
			}
		}
	}



	public void getlevelpoints()
	{
		// Returns if the route already exists; it stays until OnLevelWasLoaded nulls it.
		if (PlayerCar.puntos != null) return;
		PlayerCar.puntos = new List<Vector3>();

		if (envType == EnvironmentType.Mud || envType == EnvironmentType.RaceTrack)
		{
			string[] textS;
			// The asset is named after the scene plus "_Puntos" and holds one "x,y,z" per line.
			// Without it, 300 points run along x from 0 to 14950 in steps of 50, and editmode is
			// set.
			if (Resources.Load(Application.loadedLevelName + "_Puntos") != null)
			{
				TextAsset t = (TextAsset)Resources.Load(Application.loadedLevelName + "_Puntos");

				textS = t.text.Split('\n');
			}
			else
			{
				editmode = true;
				string f = "";
				for (int a = 0; a < 15000; a = a + 50)
				{
					f = f + a + ",0,0\n";
				}
				textS = f.Split('\n');
			}
			for (int a = 0; a < textS.Length; a++)
			{
				string[] t = textS[a].Split(',');
				// Lines with fewer than three fields, such as a trailing empty line, are skipped;
				// the invariant culture means '.' is the decimal separator in any locale.
				if (t.Length > 2)
					PlayerCar.puntos.Add(new Vector3(float.Parse(t[0].Replace(",", ""), CultureInfo.InvariantCulture), float.Parse(t[1].Replace(",", ""), CultureInfo.InvariantCulture), float.Parse(t[2].Replace(",", ""), CultureInfo.InvariantCulture)));
			}
		}
		else
		{
			// Children are taken in order, and any gap over 25 units is split into evenly spaced
			// points.
			for (int a = 0; a < SplineMEsh.childCount; a++)
			{
				if (PlayerCar.puntos.Count == 0)
					PlayerCar.puntos.Add(SplineMEsh.GetChild(a).position);
				else if (Vector3.Distance(SplineMEsh.GetChild(a - 1).position, SplineMEsh.GetChild(a).position) > 25)
				{

					Vector3 dir = SplineMEsh.GetChild(a).position - SplineMEsh.GetChild(a - 1).position;
					dir.Normalize();
					float distance = Vector3.Distance(SplineMEsh.GetChild(a - 1).position, SplineMEsh.GetChild(a).position);
					// divs is at least 1 here. For a gap of 100, divs=4 and d=25, so points go in
					// at 25, 50 and 75 before the child itself.
					int divs = (int)Mathf.Floor(distance / 25);
					float d = distance / divs;
					for (int b = 1; b < divs; b++)
					{
						PlayerCar.puntos.Add(SplineMEsh.GetChild(a - 1).position + dir * (d * b));
					}
					PlayerCar.puntos.Add(SplineMEsh.GetChild(a).position);
				}
				else
					PlayerCar.puntos.Add(SplineMEsh.GetChild(a).position);
			}
		}
	}

	public static int playerLap = 1;
	public int laps = 1;
	public int posicionMinima = 3;
	public float worldSize = 1;
	/// <summary>
	/// Next finishing position handed out in circuit mode; starts at 1 for each level instance.
	/// </summary>
	int finishpos = 1;
}
