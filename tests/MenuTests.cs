/*
 * Drives the menu and store scenes with the host's text commands, then reads back object state,
 * saved preferences and printed output. Each test starts on the menu with nothing saved. Where a
 * test needs saved progress, it writes the preferences and calls Commands.Start again so the menu
 * reads them. Purchases go through TestStore, which declines until a test sets Pays. The helpers
 * read a level button's lock state, the sprite names of its star row, and whether a world's dot is
 * highlighted.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	static bool Open(string level)
	{
		return Get<Button>(level).interactable;
	}

	/// <summary>
	/// The star row is the level object's second child, and its first three children are the stars,
	/// so the scene's child order matters here.
	/// </summary>
	static string[] Stars(string level)
	{
		Transform stars = Obj(level).transform.GetChild(1);
		return Enumerable.Range(0, 3).Select(i => stars.GetChild(i).GetComponent<Image>().sprite.name).ToArray();
	}

	/// <summary>
	/// Dots are numbered from 1 while MainMenu.SelectedLevel counts from 0, so selected world 5
	/// lights Dot6.
	/// </summary>
	static bool Highlighted(int world)
	{
		return Obj("Dot" + world).transform.GetChild(0).gameObject.activeSelf;
	}

	[Fact]
	public void SettingsAndLinks()
	{
		// Standard output is captured so the OpenURL lines can be compared, and it is restored in
		// finally so later tests print normally.
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			Assert.True(Obj("ControlsPanel").activeSelf);
			Do("MainMenu SelectControl true", "MainMenu Twitter", "MainMenu MoreGamesClick");
			Assert.True(GameManager.DefaultControls);
			Assert.Equal(0, PlayerPrefs.GetInt("ControlSetting", -1));
			Assert.False(Obj("ControlsPanel").activeSelf);

			Load(2);
			Assert.True(Obj("DefaultControlsPanel").activeSelf);
			Do("GameManager setquality 2.7", "GameManager muteF", "GameManager moregames");
			Assert.Equal(2, QualitySettings.GetQualityLevel());
			Assert.True(GameManager.mute);
			// Three lines arrive in call order: one from MainMenu Twitter, then the more-games
			// address from the menu, then the same address again from the race scene's moregames.
			Assert.Equal("open https://twitter.com/ExampleStudio\n" + "open " + funcionesUI.moregamesUrl + "\n" + "open " + funcionesUI.moregamesUrl + "\n", printed.ToString());

			// The saved choice is read back on the next visit to the menu.
			PlayerPrefs.SetInt("ControlSetting", 1);
			Commands.Start();
			Assert.False(GameManager.DefaultControls);
			Assert.False(Obj("ControlsPanel").activeSelf);
		}
		finally
		{
			Console.SetOut(console);
		}
	}

	[Fact]
	public void MenuOpensLevelsAndStarsFromProgressAndSlidesWorlds()
	{
		// With nothing saved, only the first level of the first world is open.
		Assert.True(Open("W1L1"));
		Assert.False(Open("W1L2"));
		Assert.False(Open("W2L1"));

		// A world's count opens that many levels plus one: levelsCity 2 opens W1L1 to W1L3. A
		// saved count of 0 still opens W2L1, while a missing key keeps the world shut. The stars
		// come from the best place: place 1 gives three yellow, place 3 gives one.
		PlayerPrefs.SetInt("levelsCity", 2);
		PlayerPrefs.SetInt("RaceTrack1", 1);
		PlayerPrefs.SetInt("levelsMud", 0);
		PlayerPrefs.SetInt("Mud1", 3);
		Commands.Start();
		Assert.True(Open("W1L3"));
		Assert.False(Open("W1L4"));
		Assert.True(Open("W2L1"));
		Assert.False(Open("W2L2"));
		Assert.Equal(new[] { "YellowStar", "YellowStar", "YellowStar" }, Stars("W1L1"));
		Assert.Equal(new[] { "YellowStar", "SilverStar", "SilverStar" }, Stars("W2L1"));

		Do("MainMenu On_Play");
		Assert.True(Obj("Panel_Level_Selection").activeSelf);
		Assert.False(Obj("Panel_Main_Menu").activeSelf);
		// PreviousButton from world 0 wraps to the last world, 5. After 0.2 s the slider tween is
		// still on its way, and after 0.5 s in all it has reached -2000.
		Do("MainMenu PreviousButton", "wait 0.2");
		Assert.Equal(5, MainMenu.SelectedLevel);
		Assert.True(Highlighted(6));
		Assert.False(Highlighted(1));
		Assert.InRange(Obj("LevelSlider").transform.localPosition.x, -1999, -1);
		Do("wait 0.3");
		Assert.Equal(-2000, Obj("LevelSlider").transform.localPosition.x);
		// NextButton from 5 wraps back to 0.
		Do("MainMenu NextButton", "MainMenu On_Back");
		Assert.Equal(0, MainMenu.SelectedLevel);
		Assert.True(Obj("Panel_Main_Menu").activeSelf);

		// ResetData locks the buttons at once, without another Start.
		Do("MainMenu ResetData");
		Assert.False(Open("W1L2"));
		Assert.False(Open("W2L1"));

		// A level button goes through the Store scene first, which shows its next-level button and
		// keeps the chosen level in Store.LevelToLoad.
		Do("MainMenu OnClick_Levels 3", "wait 0.2");
		Assert.Equal("Store", Application.loadedLevelName);
		Assert.True(Obj("NextLevelButton").activeSelf);
		Assert.Equal(3, Store.LevelToLoad);
	}

	[Fact]
	public void World6StaysLockedUnpaidAndOpensWhenPaid()
	{
		Do("MainMenu PurchaseLevel6");
		Assert.False(Open("W6L1"));
		Assert.True(Obj("Level6Lock").activeSelf);

		TestStore.Pays = true;
		Do("MainMenu PurchaseLevel6");
		Assert.True(Open("W6L1"));
		Assert.False(Obj("Level6Lock").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Level6Purchase"));
	}

	[Fact]
	public void StoreBrowsesBuysAndSelectsSkins()
	{
		// Two Next steps from the exclusive skin reach skin 2, which costs 500, so 600 coins leave
		// 100 after the purchase.
		PlayerPrefs.SetInt("Current_Money", 600);
		Do("MainMenu On_Store", "wait 0.2");
		Assert.False(Obj("NextLevelButton").activeSelf);

		Do("Store OnPrevious_ATV");
		Assert.Equal("Available in Exclusive pack", Get<Text>("T_PriceATV").text);
		Assert.True(Obj("ExclusiveATV").activeSelf);
		Do("Store OnNext_ATV", "Store OnNext_ATV");
		Assert.Equal("Buy skin 2 for 500 coins", Get<Text>("T_PriceATV").text);

		Do("Store SelectOrPurchaseATV");
		Assert.Equal("Skin 2 Purchased", Get<Text>("T_PriceATV").text);
		Assert.Equal(100, PlayerPrefs.GetInt("Current_Money"));
		Do("Store SelectOrPurchaseATV");
		Assert.Equal("Selected", Get<Text>("T_PriceATV").text);
		// The saved selection is zero-based, so skin 2 is stored as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Selected_ATV_Skin"));

		// The next player skin costs more than the 100 coins left, so the prompt shows and nothing
		// is bought. Do returns only the last command's output.
		Do("Store OnNext_Player", "Store SelectOrPurchasePlayer");
		Assert.True(Obj("Prompt").activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Player_Bought_1"));
		Assert.Contains("You Have : 100 coins", Do("Store OnPrevious_Player"));
	}

	[Fact]
	public void StorePacksChangeNothingUnpaidAndDeliverWhenPaid()
	{
		// Stepping back from the first player skin wraps to the exclusive skin 13.
		Do("MainMenu On_Store", "wait 0.2", "Store OnPrevious_Player");
		Do("Store Get500Coins", "Store Get1000Coins", "Store GetSuperPack", "Store NoAds", "Store SelectOrPurchasePlayer");
		Assert.Equal(0, Get<Store>("Store").Money);
		Assert.True(Obj("SuperPackButton").activeSelf);
		Assert.True(Obj("NoAdsButton").activeSelf);
		Assert.Equal("Available in Exclusive pack", Get<Text>("T_PricePlayer").text);

		TestStore.Pays = true;
		// 500 + 1000 gives 1500. The super pack then adds 1000 to make 2500, hides its own button
		// and unlocks skin 13, which is selected as index 12.
		Do("Store Get500Coins", "Store Get1000Coins", "Store NoAds");
		Assert.Equal(1500, PlayerPrefs.GetInt("Current_Money"));
		Assert.False(Obj("NoAdsButton").activeSelf);
		Assert.True(Obj("SuperPackButton").activeSelf);
		Do("Store GetSuperPack");
		Assert.Equal(2500, Get<Store>("Store").Money);
		Assert.False(Obj("SuperPackButton").activeSelf);

		Do("Store SelectOrPurchasePlayer");
		Assert.Equal("Skin 13 Purchased", Get<Text>("T_PricePlayer").text);
		Do("Store SelectOrPurchasePlayer");
		Assert.Equal(12, PlayerPrefs.GetInt("Selected_Player_Skin"));
	}

	[Fact]
	public void LevelButtonOpensOnTheBestPlaceAndLoadsThroughTheLoadingScene()
	{
		Assert.True(Get<Button>("LevelButton1").interactable);
		Assert.False(Get<Button>("LevelButton2").interactable);
		// LevelButton2 opens only when the saved place on the first track is 2 or better: 3 keeps
		// it locked.
		PlayerPrefs.SetInt("RaceTrack1", 3);
		Commands.Start();
		Assert.False(Get<Button>("LevelButton2").interactable);
		PlayerPrefs.SetInt("RaceTrack1", 2);
		Commands.Start();
		Assert.True(Get<Button>("LevelButton2").interactable);

		// The loading scene is still up after 7.9 s and has given way to Mud5 by 8.1 s.
		Do("LevelButton2 openLevel", "wait 7.9");
		Assert.Equal("loading", Application.loadedLevelName);
		Do("wait 0.2");
		Assert.Equal("Mud5", Application.loadedLevelName);
	}
}
