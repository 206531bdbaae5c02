/*
 * Builds each scene's objects in code and wires the game components' public fields. Register sets
 * the build list, whose order gives the indices scenes are loaded by. Builders run while Host is
 * building, so Awake waits until every object of the scene exists. Race lays out the parts all
 * races share, and RaceTrack1, Mud5 and City1 then adjust their goal, waypoints or touch buttons.
 * The star sprites are made once and shared by every scene that shows stars.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes in build order, built in code as the editor's scene files would hold them:
/// the objects, the game's components and their inspector fields.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Created once per run and reused by Menu and by every race's finish stars, so those fields
	/// all hold the same two sprites.
	/// </summary>
	static readonly Sprite YellowStar = new Sprite { name = "YellowStar" };
	static readonly Sprite SilverStar = new Sprite { name = "SilverStar" };

	public static void Register()
	{
		// List position is the build index: loading 0, Menu 1, RaceTrack1 2, Mud5 3, City1 4,
		// Store 5. Reordering it changes every load by index, including the numeroLevel1 of 2 set
		// in Menu.
		Host.Scenes = new List<(string name, Action build)>
		{
			("loading", Loading),
			("Menu", Menu),
			("RaceTrack1", RaceTrack1),
			("Mud5", Mud5),
			("City1", City1),
			("Store", StoreScene)
		};
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		// The parent is set without keeping world position. The local position set next is
		// relative to the parent, and the world position is the parent's plus this one.
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		// x and z lie on the ground plane; y is always 0 here.
		go.transform.localPosition = new Vector3(x, 0, z);
		return go;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		// Each component gets its own new object of that name.
		return Obj(name, parent).AddComponent<T>();
	}

	static Text Label(string name, GameObject parent, string text)
	{
		Text t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	static GameObject Hidden(GameObject go)
	{
		// Inactive from the start, so its components get no Awake until something activates it.
		// FindObjectsOfType and GameObject.Find skip it meanwhile.
		go.SetActive(false);
		return go;
	}

	static void Loading()
	{
		Add<loading>("loading").barraloading = Obj("barraloading");
	}

	static void LoadingManager()
	{
		// A hidden loading screen with its text; Loading_Manager.Load_Level activates it when
		// showLoading is true.
		GameObject screen = Hidden(Obj("LoadingScreen"));
		Label("LoadingText", screen, "Loading...");
		Add<Loading_Manager>("Loading_Manager").LoadingScreen = screen;
	}

	/// <summary>The main camera with 13 rider and 10 quad skins.</summary>
	static void MainCamera()
	{
		GameObject cam = Obj("Main Camera");
		// The tag lets Camera.main find this camera.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		Colors_Textures ct = cam.AddComponent<Colors_Textures>();
		// Textures are named Rider0 to Rider12 and Quad0 to Quad9 by list position, so rider skin
		// 12 and quad skin 9 are the last of each list.
		for (int i = 0; i < 13; i++)
			ct.Tex_Player.Add(new Texture { name = "Rider" + i });
		for (int i = 0; i < 10; i++)
			ct.Col_ATV.Add(new Texture { name = "Quad" + i });
	}

	static void Menu()
	{
		MainMenu menu = Add<MainMenu>("MainMenu");
		menu.Panel_Main_Menu = Obj("Panel_Main_Menu");
		Label("Title", menu.Panel_Main_Menu, "Main Menu");
		GameObject selection = menu.Panel_Level_Selection = Obj("Panel_Level_Selection");
		Label("Title", selection, "Level Selection");
		// LevelSlider and LevelOn sit under the selection panel, so hiding that panel also hides
		// the world panels and dots below them.
		menu.LevelSlider = Obj("LevelSlider", selection);
		menu.LevelOn = Obj("LevelOn", selection).transform;
		Transform[] holders = new Transform[6];
		for (int w = 0; w < 6; w++)
		{
			// A world panel holds five level buttons, each with its number and three stars.
			holders[w] = Obj("World" + (w + 1), menu.LevelSlider, 400 * w).transform;
			GameObject levels = Obj("Levels", holders[w].gameObject);
			for (int l = 1; l <= 5; l++)
			{
				// Buttons are named W<world>L<level>, from W1L1 to W6L5, 30 in all.
				Button level = Add<Button>("W" + (w + 1) + "L" + l, levels);
				Obj("Number", level.gameObject);
				GameObject stars = Obj("Stars", level.gameObject);
				for (int s = 1; s <= 3; s++)
					Add<Image>("Star" + s, stars);
			}
			// Dot1 to Dot6 go under LevelOn, each with a child named On.
			Obj("On", Obj("Dot" + (w + 1), menu.LevelOn.gameObject));
		}
		menu.Level1Holder = holders[0];
		menu.Level2Holder = holders[1];
		menu.Level3Holder = holders[2];
		menu.Level4Holder = holders[3];
		menu.Level5Holder = holders[4];
		menu.Level6Holder = holders[5];
		// The lock is a child of the sixth world panel.
		menu.Level6Lock = Obj("Level6Lock", holders[5].gameObject);
		Label("LockText", menu.Level6Lock, "World 6 is locked");
		menu.YellowStar = YellowStar;
		menu.SilverStar = SilverStar;
		menu.ControlsPanel = Obj("ControlsPanel");
		Label("Question", menu.ControlsPanel, "Choose your controls");

		Add<Unity_IAP>("Unity_IAP");
		LoadingManager();
		// 2 is RaceTrack1's build index in Register's list. Awake copies it to
		// ComienzoDeNiveles.numeroLevel1S.
		Add<ComienzoDeNiveles>("ComienzoDeNiveles").numeroLevel1 = 2;
		// Each level button is a root object carrying a Button and then a LevelButton, so Press
		// searches Button's public methods before LevelButton's.
		LevelButton first = Add<Button>("LevelButton1", null).gameObject.AddComponent<LevelButton>();
		first.OpenLevel = "RaceTrack1";
		first.numeroDeNivel = 1;
		LevelButton second = Add<Button>("LevelButton2", null).gameObject.AddComponent<LevelButton>();
		second.OpenLevel = "Mud5";
		// Mud5 names RaceTrack1 as the level required before it.
		second.RequiredLevel = "RaceTrack1";
		second.numeroDeNivel = 2;
		Add<Never_Sleep>("Never_Sleep");
	}

	static void StoreScene()
	{
		MainCamera();
		// Here the Rider and Quad renderers are root objects, not children of a car.
		Store store = Add<Store>("Store");
		store.rPlayer = Add<Renderer>("Rider");
		store.rATV = Add<Renderer>("Quad");
		store.PricePlayer = 500;
		store.PriceATV = 500;
		GameObject canvas = Obj("Canvas");
		store.ButtonBuyATV = Add<Button>("ButtonBuyATV", canvas).gameObject;
		store.ButtonSelectATV = Add<Button>("ButtonSelectATV", canvas).gameObject;
		store.ExclusiveATV = Add<Button>("ExclusiveATV", canvas).gameObject;
		store.ButtonBuyPlayer = Add<Button>("ButtonBuyPlayer", canvas).gameObject;
		store.ButtonSelectPlayer = Add<Button>("ButtonSelectPlayer", canvas).gameObject;
		store.ExclusivePlayer = Add<Button>("ExclusivePlayer", canvas).gameObject;
		store.T_PriceATV = Label("T_PriceATV", canvas, "");
		store.T_PricePlayer = Label("T_PricePlayer", canvas, "");
		store.T_Money = Label("T_Money", canvas, "");
		store.Prompt = Obj("Prompt", canvas);
		// The prompt and its text start active.
		Label("PromptText", store.Prompt, "Not enough coins");
		store.SuperPackButton = Add<Button>("SuperPackButton", canvas).gameObject;
		store.NoAdsButton = Add<Button>("NoAdsButton", canvas).gameObject;
		store.NextLevelButton = Add<Button>("NextLevelButton", canvas).gameObject;
		// Purchases completed in this scene go to its Store through Unity_IAP.ProcessPurchase.
		Add<Unity_IAP>("Unity_IAP");
		LoadingManager();
	}

	/// <summary>
	/// A race: the player between a slower and a faster AI car, the goal, the waypoint marker prefab,
	/// the race UI and a few coins.
	/// </summary>
	static GameManager Race(int level, GameManager.EnvironmentType env, GameManager.levelMode mode, Vector3 start, params Vector3[] coins)
	{
		MainCamera();
		GameObject managerObject = Obj("GameManager");
		GameManager gm = managerObject.AddComponent<GameManager>();
		UI_Manager ui = managerObject.AddComponent<UI_Manager>();
		gm.LevelNumber = level;
		gm.envType = env;
		gm.ModoDeJuego = mode;
		Add<Cronometro>("Cronometro");

		GameObject cars = Obj("_Cars", null, start.x, start.z);
		// The parent's yaw of 90 adds to each car's angle, so every car faces +x. Positions ignore
		// parent rotation, so each car's side offset stays along world z.
		cars.transform.localEulerAngles = new Vector3(0, 90, 0);
		// AI1 sits at z +4 with top speed 16, Player on the line with 20, and AI2 at z −4 with 26.
		// The player thus starts between a slower and a faster car.
		Car("AI1", cars, 4, 16, false);
		Car("Player", cars, 0, 20, true);
		Car("AI2", cars, -4, 26, false);

		gm.meta = Obj("meta");
		gm.meta.AddComponent<Goal>();
		// Goal radius 2; a car's collider has radius 1, so a car enters the goal within 3 units.
		Trigger(gm.meta, 2);
		// Kept at z −1000, far from every start point and coin.
		GameObject prefab = Obj("punto", null, 0, -1000);
		prefab.AddComponent<punto>();
		// Radius 6; with a car's radius of 1, a car enters a marker within 7 units.
		Trigger(prefab, 6);
		gm.puntoT = prefab.transform;

		GameObject hud = gm.InGameInterFace = Obj("InGameInterFace");
		ui.PauseButton = Add<Button>("PauseButton", hud).gameObject;
		gm.DefaultControlsPanel = Obj("DefaultControlsPanel", hud);
		// City1 later looks TouchPanel up by name to add its touch buttons.
		Obj("TouchPanel", hud).AddComponent<mobileonly>();
		gm.WrongWayText = Label("WrongWayText", hud, "Wrong Way!").gameObject;

		GameObject finish = gm.FinishMenu = Obj("FinishMenu");
		gm.textoFinal = Label("textoFinal", finish, "");
		gm.T_Win = Label("T_Win", finish, "");
		gm.T_Total = Label("T_Total", finish, "");
		gm.continueButton = Add<Button>("continueButton", finish).gameObject;
		gm.RestartButton = Add<Button>("RestartButton", finish).gameObject;
		UpdateStars stars = finish.AddComponent<UpdateStars>();
		// Star1 to Star3 in order. UpdateStars turns the first 4 − place of them yellow, so second
		// place gives two.
		stars.Stars = new[] { Add<Image>("Star1", finish), Add<Image>("Star2", finish), Add<Image>("Star3", finish) };
		stars.YellowStar = YellowStar;
		stars.SilverStar = SilverStar;

		ui.Canvas_Pause = Obj("Canvas_Pause");
		Label("PausedText", ui.Canvas_Pause, "Paused");
		// The controls pop-up is a child of the pause canvas, so it is only active while that
		// canvas is.
		ui.ControlsPopUp = Obj("ControlsPopUp", ui.Canvas_Pause);
		Label("ControlsText", ui.ControlsPopUp, "Steer left and right, brake to reverse");
		LoadingManager();

		for (int i = 0; i < coins.Length; i++)
		{
			// Coins are named moneda1, moneda2 and so on, placed at the given x and z.
			GameObject coin = Obj("moneda" + (i + 1), null, coins[i].x, coins[i].z);
			coin.AddComponent<moneda>();
			coin.AddComponent<Obj_Rotate>().speed = 90;
			// With radius 1, a car's collider enters a coin within 2 units.
			Trigger(coin, 1);
		}
		return gm;
	}

	static void Trigger(GameObject go, float radius)
	{
		// Triggers are spheres. Host sends OnTriggerEnter when a non-trigger collider comes within
		// the sum of the two radii.
		Collider c = go.AddComponent<Collider>();
		c.isTrigger = true;
		c.radius = radius;
	}

	/// <summary>A racer with its rider, quad and four wheels; side is its offset across the start line.</summary>
	static void Car(string name, GameObject cars, float side, float topSpeed, bool human)
	{
		GameObject car = Obj(name, cars, 0, side);
		PlayerCar pc = car.AddComponent<PlayerCar>();
		pc.Human = human;
		pc.topSpeed = topSpeed;
		// Radius 1 and not a trigger, so the car is what enters goal, marker and coin triggers.
		car.AddComponent<Collider>().radius = 1;
		MySkin skin = car.AddComponent<MySkin>();
		skin.rPlayer = Add<Renderer>("Rider", car);
		skin.rATV = Add<Renderer>("Quad", car);
		// FLWheel and RLWheel are flagged front; BLWheel and BRWheel are not.
		skin.FLWheel = Wheel("FLWheel", car, true);
		skin.RLWheel = Wheel("RLWheel", car, true);
		skin.BLWheel = Wheel("BLWheel", car, false);
		skin.BRWheel = Wheel("BRWheel", car, false);
	}

	static Renderer Wheel(string name, GameObject car, bool front)
	{
		Renderer wheel = Add<Renderer>(name, car);
		// Each wheel also carries Gomas with its front flag.
		wheel.gameObject.AddComponent<Gomas>().frente = front;
		return wheel;
	}

	/// <summary>Circuit of one lap round the loop in Resources/RaceTrack1_Puntos.txt, starting on its first point.</summary>
	static void RaceTrack1()
	{
		// Starts at (0, 0, 25), with coins at (22, 0, 13) and (−22, 0, −13).
		GameManager gm = Race(1, GameManager.EnvironmentType.RaceTrack, GameManager.levelMode.circuit, new Vector3(0, 0, 25), new Vector3(22, 0, 13), new Vector3(-22, 0, -13));
		// The goal sits on the start point itself.
		gm.meta.transform.position = new Vector3(0, 0, 25);
	}

	/// <summary>Race on the straight that GameManager makes when no waypoint resource exists.</summary>
	static void Mud5()
	{
		// Starts at the origin, with coins at 150 and 300 along x, the cars' heading.
		GameManager gm = Race(5, GameManager.EnvironmentType.Mud, GameManager.levelMode.race, Vector3.zero, new Vector3(150, 0, 0), new Vector3(300, 0, 0));
		gm.startPoint = 1;
		gm.finishPoint = 10;
	}

	/// <summary>Race on the children of splineMesh, with one gap over 25 units, and touch buttons.</summary>
	static void City1()
	{
		// Level 1 again, but with the LowPolyCity environment and one coin at x 100.
		Race(1, GameManager.EnvironmentType.LowPolyCity, GameManager.levelMode.race, Vector3.zero, new Vector3(100, 0, 0));
		GameObject spline = Obj("splineMesh");
		// Points sit at x 20, 40, 60, 160, 180 and 200. They are 20 apart except for the gap of
		// 100 from 60 to 160.
		foreach (float x in new float[] { 20, 40, 60, 160, 180, 200 })
			Obj("Point", spline, x);
		// Race has just made TouchPanel, and it is active, so GameObject.Find, which skips
		// inactive objects, returns it.
		GameObject panel = GameObject.Find("TouchPanel");
		panel.AddComponent<GraphicRaycaster>();
		panel.AddComponent<GraphicsRaycast>();
		string[] buttons = { "Left", "Right", "Back", "Forward" };
		float[] left = { 0, 100, 600, 700 };
		// Each button is 100 by 100 at y 0, with left edges at 0, 100, 600 and 700. Left and Right
		// adjoin, and so do Back and Forward, with a gap from 200 to 600 between the pairs.
		for (int i = 0; i < 4; i++)
		{
			Image image = Add<Image>(buttons[i], panel);
			// Setting the tag on the image sets it on the image's object, naming the button.
			image.tag = buttons[i];
			image.rect = new Rect(left[i], 0, 100, 100);
		}
	}
}
