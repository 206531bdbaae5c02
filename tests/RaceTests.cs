/*
 * Loads race scenes 2, 3 and 4 and steps them frame by frame, each frame lasting 1/60 s of scaled
 * time. Each test checks one part of a race: waypoints and markers, AI order, touch steering and
 * braking, results, pause, navigation buttons, skins, or the mesh helper. Load lets a test change
 * the GameManager before the first frame, for example the winning place or the level number. Go
 * presses space and waits out the 5 s countdown. Results are read from statics such as
 * PlayerCar.puntos, GameManager.playerposicion and Cronometro.tiempo, and from saved preferences.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : GameTest
{
	static punto[] Markers()
	{
		// Only objects named punto whose z is above -1000 count as markers; any others are left
		// out.
		return Object.FindObjectsOfType<punto>().Where(p => p.name == "punto" && p.transform.position.z > -1000).ToArray();
	}

	static PlayerCar Car(string name)
	{
		return Get<PlayerCar>(name);
	}

	static string[] Stars()
	{
		return new[] { "Star1", "Star2", "Star3" }.Select(s => Get<Image>(s).sprite.name).ToArray();
	}

	[Fact]
	public void SetUpBuildsWaypointsMarkersStartAndGoal()
	{
		Load(2);
		Assert.Equal(12, PlayerCar.puntos.Count);
		Assert.Equal(new Vector3(12.5f, 0, 21.65f), PlayerCar.puntos[1]);
		Assert.Equal(12, Markers().Length);

		// A phone set to a comma-decimal language reads the file's points the same.
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma, so this checks that the waypoint text is read
		// without the current culture. The culture is restored in finally so later tests are
		// unaffected.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Load(2);
			Assert.Equal(new Vector3(12.5f, 0, 21.65f), PlayerCar.puntos[1]);
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}

		Load(3);
		// Scene 3 holds 300 waypoints 50 apart along x, so the last one sits at 299 * 50 = 14950.
		Assert.Equal(300, PlayerCar.puntos.Count);
		Assert.Equal(new Vector3(14950, 0, 0), PlayerCar.puntos[299]);
		// The origin gets no marker; the others stand on their own waypoint.
		Assert.Equal(299, Markers().Length);
		Assert.All(Markers(), m => Assert.Equal(PlayerCar.puntos[m.mypunto], m.transform.position));
		Assert.Equal(new Vector3(50, 0, 0), Obj("Player").transform.position);
		Assert.Equal(new Vector3(500, 0, 0), Obj("meta").transform.position);

		Load(4);
		// The finish, meta, stands on the last waypoint, at x 200.
		Assert.Equal(new float[] { 20, 40, 60, 85, 110, 135, 160, 180, 200 }, PlayerCar.puntos.Select(p => p.x));
		Assert.Equal(new Vector3(200, 0, 0), Obj("meta").transform.position);
	}

	[Fact]
	public void CarsWaitForTheCountdownThenFollowTheMarkersInOrder()
	{
		Load(3);
		// Waiting 3 s before the key shows that the cars do not start on their own. At 4.9 s after
		// the key the countdown is not over, so AI2 is still on its start spot.
		Do("wait 3", "key space", "wait 4.9");
		Assert.Equal(new Vector3(50, 0, -4), Obj("AI2").transform.position);

		PlayerCar ai = Car("AI2");
		List<int> passed = new List<int> { ai.point };
		// 600 frames are 10 s. The list records each change of target point, and the next assert
		// requires the targets to run 1, 2, 3 and so on with none skipped or repeated.
		for (int i = 0; i < 600; i++)
		{
			Host.Frame();
			if (passed.Last() != ai.point)
				passed.Add(ai.point);
		}
		Assert.True(passed.Count > 4);
		Assert.Equal(Enumerable.Range(1, passed.Count), passed);
		Assert.Equal(2, GameManager.playerposicion);
		Assert.Equal(3, Car("AI1").GetCarPosition(GameManager.cars));

		Assert.False(Obj("WrongWayText").activeSelf);
		// Holding the steering at 1 for 2 s turns the car enough to show the wrong-way text.
		Do("GameManager sethorizontal 1", "wait 2");
		Assert.True(Obj("WrongWayText").activeSelf);
	}

	[Fact]
	public void TouchButtonsSteerAndBrakeThePlayersCar()
	{
		Load(4);
		Go();
		PlayerCar player = Car("Player");
		// A touch at (50, 50) steers left (horizontal -1). One at (650, 50) brakes without
		// steering, and releasing it lets the speed rise again.
		Do("wait 1", "touch 50 50", "wait 1");
		Assert.Equal(-1, player.horizontal);
		Assert.True(player.transform.position.z > 1);

		Do("release", "touch 650 50");
		float speed = player.relativeVelocity.z;
		Do("wait 0.5");
		Assert.Equal(0, player.horizontal);
		Assert.True(player.relativeVelocity.z < speed);

		speed = player.relativeVelocity.z;
		Do("release", "wait 0.5");
		Assert.True(player.relativeVelocity.z > speed);
	}

	[Fact]
	public void RaceModeFinishGivesPlaceWordsButtonsAndSavesTheBest()
	{
		Load(3);
		Go();
		// 40 s is 2400 frames. Second place counts as a win here, and both the place and the time,
		// between 20 and 30 s, are saved under the level's name.
		Assert.True(RunUntil(() => Obj("FinishMenu").activeSelf, 40));
		Assert.Equal("Excellent", Get<Text>("textoFinal").text);
		Assert.True(Obj("continueButton").activeSelf);
		Assert.False(Obj("RestartButton").activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("Mud5"));
		float time = PlayerPrefs.GetFloat("Mud5Time");
		Assert.Equal(Cronometro.tiempo, time);
		Assert.InRange(time, 20, 30);

		// Setting posicionMinima to 1 turns the same second place into a loss, and the saved time
		// does not change.
		Load(3, gm => gm.posicionMinima = 1);
		Go();
		Assert.True(RunUntil(() => Obj("FinishMenu").activeSelf, 40));
		Assert.Equal("You lose", Get<Text>("textoFinal").text);
		Assert.False(Obj("continueButton").activeSelf);
		Assert.True(Obj("RestartButton").activeSelf);
		Assert.Equal(time, PlayerPrefs.GetFloat("Mud5Time"));
	}

	static void DriveTheLap()
	{
		// Half steering after the countdown drives the lap in under 20 s.
		Do("key space", "wait 5", "GameManager sethorizontal 0.5");
		Assert.True(RunUntil(() => Obj("FinishMenu").activeSelf, 20));
	}

	[Fact]
	public void CircuitFinishPaysCoinsOpensLevelsAndShowsStars()
	{
		Load(2);
		DriveTheLap();
		Assert.Equal(1, Car("AI2").PositionInRace);
		Assert.Equal(2, Car("Player").PositionInRace);
		Assert.Equal("Excellent", Get<Text>("textoFinal").text);
		// Second place gives the reward text, sets the world count to 1, saves place 2 for the
		// track and shows two yellow stars.
		Assert.Equal("Level Reward : 250 coins", Get<Text>("T_Win").text);
		Assert.Equal(1, PlayerPrefs.GetInt("levelsCity"));
		Assert.Equal(2, PlayerPrefs.GetInt("RaceTrack1"));
		Assert.Equal(new[] { "YellowStar", "YellowStar", "SilverStar" }, Stars());

		Load(2, gm => gm.posicionMinima = 1);
		DriveTheLap();
		Assert.Equal("You lose", Get<Text>("textoFinal").text);
		// The coins from the earlier win carry over, because preferences outlive the scene.
		Assert.Equal("You Have : 350 coins", Get<Text>("T_Total").text);
		Assert.Equal(1, PlayerPrefs.GetInt("levelsCity"));

		Load(2, gm => gm.LevelNumber = 5);
		DriveTheLap();
		// Finishing level 5 ends the city world: its count becomes 5, the next world's count is
		// created at 0, and the total reaches 1000.
		Assert.Equal(5, PlayerPrefs.GetInt("levelsCity"));
		Assert.Equal(0, PlayerPrefs.GetInt("levelsMud", -1));
		Assert.Equal(1000, PlayerPrefs.GetInt("Current_Money"));

		// The Airport world has no waypoint resource, so it becomes the world once the race is set up.
		Load(2, gm => gm.LevelNumber = 5).envType = GameManager.EnvironmentType.Airport;
		DriveTheLap();
		// The last world shows no continue or restart button and stores its count in World6Levels.
		Assert.Equal("Game Complete!", Get<Text>("textoFinal").text);
		Assert.False(Obj("continueButton").activeSelf);
		Assert.False(Obj("RestartButton").activeSelf);
		Assert.Equal(5, PlayerPrefs.GetInt("World6Levels"));
	}

	[Fact]
	public void PauseAndResumeStopTimeAndShowTheControls()
	{
		Load(2);
		// The same command pauses and resumes, switching timeScale between 0 and 1 and showing or
		// hiding the named canvas.
		Do("GameManager pause Canvas_Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Obj("Canvas_Pause").activeSelf);
		Do("GameManager pause Canvas_Pause");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Obj("Canvas_Pause").activeSelf);

		Do("GameManager On_Pause", "GameManager ShowControls");
		Assert.Equal(0, Time.timeScale);
		Assert.False(Obj("PauseButton").activeSelf);
		Assert.True(Obj("ControlsPopUp").activeInHierarchy);
		Do("GameManager On_Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Obj("PauseButton").activeSelf);
		Assert.False(Obj("Canvas_Pause").activeSelf);
	}

	[Fact]
	public void RaceButtonsRestartLeaveAndGoOn()
	{
		Load(2);
		// Restart shows the loading screen at 1.4 s and has reloaded scene 2 by 1.6 s. One second
		// later the count is still 5, because the countdown waits for space.
		Do("key space", "GameManager On_Pause", "GameManager On_Restart", "wait 1.4");
		Assert.True(Obj("LoadingScreen").activeSelf);
		Do("wait 0.2");
		Assert.Equal(2, Application.loadedLevel);
		Assert.False(Obj("LoadingScreen").activeSelf);
		// The restarted race waits for the space key again.
		Do("wait 1");
		Assert.Equal(5, GameManager.count);

		Do("GameManager On_Main_Menu", "wait 0.2");
		Assert.Equal("Menu", Application.loadedLevelName);

		Load(2);
		// Next goes through the Store scene, and GoToLevel reaches scene 3 within 1.6 s.
		Do("GameManager On_Next", "wait 0.2", "Store GoToLevel", "wait 1.6");
		Assert.Equal(3, Application.loadedLevel);

		// Mud level 5 without world 6 goes back to the menu on world 6's panel.
		Do("GameManager On_Next", "wait 0.2", "wait 0.5");
		// The menu opens with the slider at -2000.
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Obj("Panel_Level_Selection").activeSelf);
		Assert.Equal(-2000, Obj("LevelSlider").transform.localPosition.x);
	}

	[Fact]
	public void RacersWearSkinsSpinWheelsAndCollectCoins()
	{
		// The saved skin index shows up in the texture names: player skin 12 gives Rider12 and ATV
		// skin 9 gives Quad9. AI1 gets a random skin.
		PlayerPrefs.SetInt("Selected_Player_Skin", 12);
		PlayerPrefs.SetInt("Selected_ATV_Skin", 9);
		Load(2);
		MySkin skin = Get<MySkin>("Player");
		Assert.Equal("Rider12", skin.rPlayer.material.mainTexture.name);
		Assert.Equal("Quad9", skin.FLWheel.material.mainTexture.name);
		Assert.True(Get<MySkin>("AI1").isRandom);
		Assert.NotNull(Get<MySkin>("AI1").rATV.material.mainTexture);

		Go();
		Do("GameManager sethorizontal 0.5", "wait 1");
		Transform player = Obj("Player").transform;
		Transform[] parts = Enumerable.Range(0, player.childCount).Select(player.GetChild).ToArray();
		// At half steering the front-left wheel mount turns to 15 degrees, and after 1 s the rear
		// wheel has spun past 100 degrees about x. The coin moneda1 is destroyed within 5 s.
		Assert.Equal(15, parts.Single(p => p.name == "TransformFLWheel").localEulerAngles.y);
		Assert.True(parts.Single(p => p.name == "BLWheel").localEulerAngles.x > 100);
		Assert.True(RunUntil(() => Obj("moneda1") == null, 5));
		Assert.True(Obj("TouchPanel").activeSelf);

		// The touch panel shows on Android and is hidden on the Linux player.
		Application.platform = RuntimePlatform.LinuxPlayer;
		Load(2);
		Assert.False(Obj("TouchPanel").activeSelf);
	}

	[Fact]
	public void CreateMeshCopiesOneSubmeshWithItsOwnVertices()
	{
		Mesh mesh = new Mesh();
		mesh.vertices = Enumerable.Range(0, 5).Select(i => new Vector3(i, 0, 0)).ToArray();
		mesh.uv = Enumerable.Range(0, 5).Select(i => new Vector2(i, 1)).ToArray();
		mesh.colors32 = Enumerable.Range(0, 5).Select(i => new Color32((byte)i, 0, 0, 255)).ToArray();
		mesh.SetTriangles(new[] { 0, 1, 2 }, 0);
		mesh.SetTriangles(new[] { 4, 2, 3 }, 1);

		// Submesh 1 uses vertices 4, 2 and 3. The copy keeps only 2, 3 and 4, in rising order,
		// with their uv and colour, and remaps the triangle to 2, 0, 1 (4→2, 2→0, 3→1).
		Mesh part = MeshCreationHelper.CreateMesh(mesh, 1);
		Assert.Equal(new[] { 2f, 3, 4 }, part.vertices.Select(v => v.x));
		Assert.Equal(new[] { 2f, 3, 4 }, part.uv.Select(v => v.x));
		Assert.Equal(new byte[] { 2, 3, 4 }, part.colors32.Select(c => c.r));
		Assert.Equal(new[] { 2, 0, 1 }, part.triangles);
	}
}
