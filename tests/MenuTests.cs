/*
 * Walks the menus from Intro through ChapterSelect, LevelSelect, the map and Loader by tapping
 * named handlers and pressing keys. The tests check panels, PlayerPrefs, Prime31 prefs and the
 * list of loaded scenes. AtChapterSelect gives a game already past the intro tap. Restart
 * relaunches on the same saved data, which lets tests check what persists: the day streak, the
 * instructor choice and the welcome screens. xUnit makes one instance per test and calls Dispose
 * after each, which clears Loader's private static target.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : IDisposable
{
	/// <summary>Loader keeps its target in a static, which a new launch clears but the tests' one process keeps.</summary>
	public void Dispose()
	{
		// The field is private and static, so it is reached by reflection with null as the
		// instance.
		typeof(Loader).GetField("levelName", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	static TestGame AtChapterSelect()
	{
		// Fifteen frames reach Intro, the tap leaves it and three frames load ChapterSelect.
		return new TestGame().Run("frames 15", "tap Intro.TapToContinue", "frames 3");
	}

	static string[] Scenes()
	{
		return Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name).ToArray();
	}

	/// <summary>
	/// Transform.FindChild gives null for a missing child, so a wrong name fails with a null
	/// reference.
	/// </summary>
	static GameObject Child(GameObject parent, string name) { return parent.transform.FindChild(name).gameObject; }

	[Fact]
	public void Intro_escape_undoes_one_layer_exit_no_and_yes_and_the_day_streak()
	{
		TestGame game = new TestGame().Run("frames 15");
		Intro intro = TestGame.Find<Intro>();
		Assert.True(intro.CharacterSelectPanel.activeSelf);
		Assert.False(intro.exitGamePanel.activeSelf);

		// Escape first closes the character panel, then opens the exit prompt, then closes it
		// again: one layer per press.
		game.Run("key escape");
		Assert.False(intro.CharacterSelectPanel.activeSelf);
		Assert.False(intro.exitGamePanel.activeSelf);
		game.Run("key escape");
		Assert.True(intro.exitGamePanel.activeSelf);
		game.Run("key escape");
		Assert.False(intro.exitGamePanel.activeSelf);
		game.Run("key escape", "tap Intro.ExitGameNo");
		Assert.False(intro.exitGamePanel.activeSelf);
		Assert.False(RALVENIXGameConstants.isExitGamePopupActive);
		// The first launch counts one day; the restart below makes it 2.
		Assert.Equal(1, PlayerPrefs.GetInt("Conseq_Days_Played"));

		game.Run("tap Intro.ExitGameYes");
		// Yes is recorded as a quit request on EngineHost, which the test reads.
		Assert.True(EngineHost.QuitRequested);
		game.Restart().Run("frames 15");
		Assert.Equal(2, PlayerPrefs.GetInt("Conseq_Days_Played"));
	}

	[Fact]
	public void Continue_is_enabled_only_after_an_instructor_is_chosen_and_the_choice_is_kept()
	{
		TestGame game = new TestGame().Run("frames 15");
		SelectInstructor instructor = TestGame.Find<SelectInstructor>();
		Assert.False(instructor.ContinueCharacterSelection.interactable);

		// Instructor 2 enables Continue and ticks only the third of the four ticks.
		game.Run("tap SelectInstructor.SelectCharacter 2");
		Assert.True(instructor.ContinueCharacterSelection.interactable);
		Assert.Equal(new[] { false, false, true, false }, instructor.Chosen_CharacterTick.Select(t => t.activeSelf));
		game.Run("tap Intro.CharacterSelectContinue", "frames 2");
		Assert.Equal("ChapterSelect", SceneManager.GetActiveScene().name);

		// After a restart the saved choice is ticked and Continue is enabled without a new pick.
		game.Restart().Run("frames 15");
		instructor = TestGame.Find<SelectInstructor>();
		Assert.True(instructor.ContinueCharacterSelection.interactable);
		Assert.True(instructor.Chosen_CharacterTick[2].activeSelf);
	}

	[Fact]
	public void ChapterSelect_welcomes_and_asks_for_permission_once_then_opens_the_chapters()
	{
		// A fresh install has not downloaded the cross-promotion images yet.
		TestGame game = new TestGame().Run("frames 15");
		foreach (string promo in Directory.GetFiles(game.Data, "*.alsoplay")) File.Delete(promo);
		game.Run("tap Intro.TapToContinue", "frames 3");
		// A fresh install reaches ChapterSelect with a balance of 0 and the welcome screen and
		// permission popup showing.
		Assert.True(game.Logged("user property cars_unlocked=1"));
		ChapterSelect chapters = TestGame.Find<ChapterSelect>();
		Assert.True(chapters.welcomeScreens[0].activeSelf);
		Assert.True(chapters.permissionPopup.activeSelf);
		Assert.Equal("0", chapters.coinBalance.text);
		// RequestPermission logs the request and closes the popup; the License chapter opens
		// LevelSelectLicenseTest.
		game.Run("tap ChapterSelect.RequestPermission", "frames 20");
		Assert.False(chapters.permissionPopup.activeSelf);
		Assert.True(game.Logged("requestPermissions (575757)"));
		game.Run("tap ChapterSelect.OpenChapter License", "frames 2");
		Assert.Equal("LevelSelectLicenseTest", SceneManager.GetActiveScene().name);

		// On the second launch neither the welcome screen nor the popup shows; Academy opens
		// LevelSelect, and Back then Garage reach the Garage scene.
		game = game.Restart().Run("frames 15", "tap Intro.TapToContinue", "frames 3");
		chapters = TestGame.Find<ChapterSelect>();
		Assert.False(chapters.welcomeScreens[0].activeSelf);
		Assert.False(chapters.permissionPopup.activeSelf);
		game.Run("tap ChapterSelect.OpenChapter Academy", "frames 2");
		Assert.Equal("LevelSelect", SceneManager.GetActiveScene().name);
		game.Run("tap LevelSelect.BackFunctionality", "frames 2", "tap ChapterSelect.Garage", "frames 2");
		Assert.Equal("Garage", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void Chapters_and_levels_need_internet_only_after_the_grace_plays()
	{
		// Offline with gamesCompleted at Grace_plays, FreeDrive and a level start show
		// noInternetPopup instead of their screens.
		TestGame game = AtChapterSelect().Run("online off");
		PlayerPrefs.SetInt("gamesCompleted", RALVENIXGameConstants.Grace_plays);
		game.Run("tap ChapterSelect.OpenChapter FreeDrive", "frames 2");
		Assert.True(TestGame.Find<ChapterSelect>().noInternetPopup.activeSelf);
		game.Run("tap ChapterSelect.OpenChapter License", "frames 2", "tap LevelSelect.StartLevel Level_1_1", "frames 2");
		LevelSelect select = TestGame.Find<LevelSelect>();
		Assert.True(select.noInternetPopup.activeSelf);
		Assert.False(select.levelStartPopup.activeSelf);

		// One game fewer, still offline, lets the level popup open and FreeDrive reach the Garage.
		PlayerPrefs.SetInt("gamesCompleted", RALVENIXGameConstants.Grace_plays - 1);
		game.Run("tap LevelSelect.BackFunctionality", "tap LevelSelect.StartLevel Level_1_1");
		Assert.True(select.levelStartPopup.activeSelf);
		game.Run("tap LevelSelect.BackButton", "frames 2", "tap ChapterSelect.OpenChapter FreeDrive", "frames 2");
		Assert.Equal("Garage", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void A_locked_chapter_unlocks_with_coins_only_when_the_balance_covers_it()
	{
		TestGame game = AtChapterSelect();
		ChapterSelect chapters = TestGame.Find<ChapterSelect>();
		// One coin below the price offers buying coins; 500 above it offers unlocking, which
		// leaves exactly 500.
		int price = RALVENIXGameConstants.UnlockFreeDrive_Coins;
		PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_COINBALANCE, price - 1);
		game.Run("tap ChapterSelect.ShowChapterLockedPopup FreeDrive");
		Assert.True(chapters.chapterLockBuyCoinsBtn.activeSelf);
		Assert.False(chapters.chapterLockUnlockNowbtn.activeSelf);

		PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_COINBALANCE, price + 500);
		game.Run("tap ChapterSelect.ShowChapterLockedPopup FreeDrive");
		Assert.True(chapters.chapterLockUnlockNowbtn.activeSelf);
		game.Run("tap ChapterSelect.UnlockNowUnlocked");
		Assert.Equal("500", chapters.coinBalance.text);
		Assert.True(Prime31.P31Prefs.getBool("IsFreeDriveUnlocked"));
		// OpenFreeDrive leaves roadsigns and Level_free as the only two scenes.
		game.Run("tap ChapterSelect.OpenFreeDrive", "frames 5");
		Assert.Equal(new[] { "roadsigns", "Level_free" }, Scenes());

		game.Run("tap Loader.LoadLevel ChapterSelect", "frames 3");
		chapters = TestGame.Find<ChapterSelect>();
		// The balance is set to price + 500 again, so the UnlockChapter route shows its charge as
		// 500 left and also sets IsFreeDriveModeUnlocked to 1 and the unlocked text.
		PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_COINBALANCE, price + 500);
		game.Run("tap ChapterSelect.ShowChapterLockedPopup FreeDrive", "tap ChapterSelect.UnlockChapter");
		Assert.Equal(500, ScoreManager.GetCoinBalance());
		Assert.Equal(1, RALVENIXGameConstants.IsFreeDriveModeUnlocked);
		Assert.Equal("Free Drive Mode Unlocked!", chapters.chapterUnlockedInfoText.text);
		game.Run("tap ChapterSelect.ChapterUnlockedOpenChapter", "frames 2");
		Assert.Equal("Garage", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void LevelSelect_shows_the_level_popup_and_sells_its_locked_car()
	{
		TestGame game = AtChapterSelect().Run("tap ChapterSelect.OpenChapter License", "frames 2");
		LevelSelect select = TestGame.Find<LevelSelect>();
		// Level 47 keeps its table car (the map reassigns only levels 1-41): the Taxi, locked.
		game.Run("tap LevelSelect.StartLevel Level_1_47");
		// Dialogue index 46 belongs to level 47 in the zero-based table.
		Assert.Equal(GameConstants.CrazyCharacterDialogue1[46], select.levelStartDialogue.LevelText.text);
		// The second set of popup buttons shows for the locked car, and the icons name the Tourist
		// and the Taxi's coin price.
		Assert.False(select.levelStartPopupButtons[0].activeSelf);
		Assert.True(select.levelStartPopupButtons[1].activeSelf);
		DynamicIcons icons = TestGame.Find<DynamicIcons>();
		Assert.Equal("Tourist", icons.characterName.text);
		Assert.Equal(RALVENIXGameConstants.TaxiCoins.ToString(), icons.carUnlockCoins.text);

		// With no coins BuyCrazyVehicle opens noCoinsPopup and leaves the Taxi locked;
		// BackFunctionality closes it.
		game.Run("tap LevelSelect.BuyCrazyVehicle");
		Assert.True(select.noCoinsPopup.activeSelf);
		Assert.False(Prime31.P31Prefs.getBool("CarIsUnlock_Taxi"));
		game.Run("tap LevelSelect.BackFunctionality");
		Assert.False(select.noCoinsPopup.activeSelf);

		// TaxiCoins + 250 buys the Taxi and leaves 250.
		PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_COINBALANCE, RALVENIXGameConstants.TaxiCoins + 250);
		game.Run("tap LevelSelect.BuyCrazyVehicle");
		Assert.True(select.carPurchasedPopup.activeSelf);
		Assert.True(Prime31.P31Prefs.getBool("CarIsUnlock_Taxi"));
		Assert.Equal("250", select.coinBalance.text);

		// Continuing from the purchased popup loads City and level 47 first.
		game.Run("tap LevelSelect.LevelCarUnlockedPanelPopup", "frames 5");
		Assert.Equal(new[] { "City", "Level_1_47" }, Scenes().Take(2));
	}

	[Fact]
	public void Buying_a_car_that_costs_the_whole_balance_leaves_nothing()
	{
		TestGame game = AtChapterSelect().Run("tap ChapterSelect.OpenChapter License", "frames 2");
		// A balance exactly equal to BusCoins buys level 43's Bus, leaves 0 and shows no
		// noCoinsPopup.
		PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_COINBALANCE, RALVENIXGameConstants.BusCoins);
		game.Run("tap LevelSelect.StartLevel Level_1_43", "tap LevelSelect.BuyCrazyVehicle");
		Assert.True(Prime31.P31Prefs.getBool("CarIsUnlock_Bus"));
		Assert.Equal(0, PlayerPrefs.GetInt(RALVENIXGameConstants.KEY_COINBALANCE));
		Assert.False(TestGame.Find<LevelSelect>().noCoinsPopup.activeSelf);
	}

	[Fact]
	public void The_tutorial_comes_before_the_first_level_and_Loader_loads_through_Loading()
	{
		TestGame game = AtChapterSelect().Run("tap ChapterSelect.OpenChapter License", "frames 2");
		// The first level start opens CrazyTutorial beside LevelSelectLicenseTest; StartGame then
		// loads City and the level and marks the tutorial done.
		game.Run("tap LevelSelect.StartLevel Level_1_3", "tap LevelSelect.BeginCrazyTownLevel", "frames 2");
		Assert.Equal(new[] { "LevelSelectLicenseTest", "CrazyTutorial" }, Scenes());
		game.Run("tap CrazyTutorial.StartGame", "frames 6");
		Assert.Equal(new[] { "City", "Level_1_3" }, Scenes().Take(2));
		Assert.True(InGameHUD.tutorialCompleted);

		// After the restart, with the tutorial done, level 40 goes through Loading and then loads
		// City, the level and RailwayCrossing.
		game = game.Restart().Run("frames 15", "tap Intro.TapToContinue", "frames 3", "tap ChapterSelect.OpenChapter License", "frames 2");
		game.Run("tap LevelSelect.StartLevel Level_1_40", "tap LevelSelect.BeginCrazyTownLevel", "frames 1");
		Assert.Equal(new[] { "LevelSelectLicenseTest", "Loading" }, Scenes());
		game.Run("frames 5");
		Assert.Equal(new[] { "City", "Level_1_40", "RailwayCrossing" }, Scenes().Take(3));

		// Loader.LoadLevel leaves Loading as the only scene for one frame, then the target.
		game.Run("tap Loader.LoadLevel LevelSelectLicenseTest");
		Assert.Equal(new[] { "Loading" }, Scenes());
		game.Run("frames 1");
		Assert.Equal(new[] { "LevelSelectLicenseTest" }, Scenes());
	}

	[Fact]
	public void Academy_and_FreeDrive_start_their_levels_and_a_typed_number_names_the_level()
	{
		TestGame game = AtChapterSelect().Run("tap ChapterSelect.OpenChapter Academy", "frames 2");
		// With no level name, StartLevel takes the number typed in inputLevelNo.
		TestGame.Find<LevelSelect>().inputLevelNo.text = "7";
		game.Run("tap LevelSelect.StartLevel", "frames 6");
		Assert.Equal(new[] { "City", "Level_1_7" }, Scenes().Take(2));
		Assert.Equal(7, RALVENIXGameConstants.startLevelNo);

		game.Run("tap Loader.LoadLevel ChapterSelect", "frames 3", "tap ChapterSelect.OpenChapter FreeDrive", "frames 2");
		game.Run("tap Loader.LoadLevel LevelSelectFreeDrive", "frames 3");
		// The 3 - day check means each Day start moves the day to the value that sums with it to
		// 3, e.g. 1 to 2.
		int day = RALVENIXGameConstants.FreeDriveCurrentCityDay;
		game.Run("tap LevelSelect.StartLevel Day", "frames 2");
		Assert.Equal(new[] { "City", "Level_0_Freedrive", "StarSpawn" }, Scenes().Take(3));
		Assert.Equal(3 - day, RALVENIXGameConstants.FreeDriveCurrentCityDay);
	}

	[Fact]
	public void Level_buttons_read_the_unlock_keys_and_stars_of_the_current_mode()
	{
		TestGame game = AtChapterSelect();
		// Keys carry the mode prefix: Academy reads Level_1_n and License reads License_1_n, so in
		// Academy 51 opens, 52 stays locked, 4 shows two stars and 5 none.
		PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "Level_1_51", 1);
		PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_ISLEVELUNLOCKED + "License_1_52", 1);
		PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_LEVELSTARS + "Level_1_4", 2);
		PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_LEVELSTARS + "License_1_5", 3);
		game.Run("tap ChapterSelect.OpenChapter Academy", "frames 2");

		GameObject level51 = GameObject.Find("Level51"), level52 = GameObject.Find("Level52");
		Assert.True(level51.GetComponent<Button>().interactable);
		Assert.False(Child(level51, "lock").activeSelf);
		Assert.False(level52.GetComponent<Button>().interactable);
		Assert.True(Child(level52, "lock").activeSelf);
		// A locked button also has its animator off and no star objects active.
		Assert.False(level52.GetComponent<Animator>().enabled);
		Assert.All(level52.GetComponent<LevelStatus>().star, s => Assert.False(s.activeSelf));

		LevelStatus level4 = GameObject.Find("Level4").GetComponent<LevelStatus>();
		LevelStatus level5 = GameObject.Find("Level5").GetComponent<LevelStatus>();
		Assert.Equal(new[] { level4.StarON, level4.StarON, level4.StarOff }, level4.star.Select(s => s.GetComponent<Image>().sprite));
		Assert.All(level5.star, s => Assert.Same(level5.StarOff, s.GetComponent<Image>().sprite));
	}

	/// <summary>The levels whose blips stand on a location, each of which must be one drawn as occupied.</summary>
	static int[] PlacedLevels(GameMap map)
	{
		// Positions are compared exactly, so a blip counts as placed only when it stands on a
		// location's position.
		int[] placed = Enumerable.Range(0, map.allLevelBlips.Count).Where(level => map.allBlipLocations.Any(l => l.position == map.allLevelBlips[level].transform.position)).ToArray();
		Assert.All(placed, level => Assert.True(map.isLocationOccupied[map.allBlipLocations.FindIndex(l => l.position == map.allLevelBlips[level].transform.position)]));
		return placed;
	}

	[Fact]
	public void The_map_places_level_1_alone_at_first_then_unlocked_levels_with_unlocked_cars()
	{
		TestGame game = AtChapterSelect().Run("tap ChapterSelect.OpenChapter License", "frames 2");
		GameMap map = TestGame.Find<GameMap>();
		// At first level 1, index 0, stands at location 2 with its character's blip sprite.
		Assert.Equal(map.allBlipLocations[2].position, map.allLevelBlips[0].transform.position);
		Assert.Equal("Sedan", GameConstants.CrazyCarName[0]);
		Assert.Equal("blip_" + GameConstants.CrazyCharacter[0].ToLower(), map.allLevelBlips[0].GetComponent<Image>().sprite.name);

		// After two plays three Sedan levels are placed, all within index 0 to 40.
		RALVENIXGameConstants.isFirstLevelPlayed = true;
		RALVENIXGameConstants.isSecondLevelPlayed = true;
		RALVENIXGameConstants.gamesCompleted = 2;
		game.Run("tap LevelSelect.BackButton", "frames 2", "tap ChapterSelect.OpenChapter License", "frames 2");
		int[] placed = PlacedLevels(TestGame.Find<GameMap>());
		Assert.Equal(3, placed.Count(level => GameConstants.CrazyCarName[level] == "Sedan"));
		Assert.All(placed.Where(level => GameConstants.CrazyCarName[level] == "Sedan"), level => Assert.InRange(level, 0, 40));

		// Twenty wins, on levels 1 to 20, leave fewer unstarred Sedan levels than the pick range of 30.
		RALVENIXGameConstants.gamesCompleted = 20;
		for (int n = 1; n <= 20; n++) PlayerPrefs.SetInt(RALVENIXGameConstants.KEY_LEVELSTARS + "License_1_" + n, 1);
		// Each of three visits still places three Sedan levels from index 20 up, the ones without
		// stars.
		for (int visit = 0; visit < 3; visit++)
		{
			game.Run("tap LevelSelect.BackButton", "frames 2", "tap ChapterSelect.OpenChapter License", "frames 2");
			placed = PlacedLevels(TestGame.Find<GameMap>());
			Assert.Equal(3, placed.Count(level => GameConstants.CrazyCarName[level] == "Sedan" && level >= 20));
		}
	}
}
