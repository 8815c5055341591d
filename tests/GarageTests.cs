/*
 * Drives the Garage scene through a TestGame with scripted taps and frame counts, then checks
 * BaseGarage, the spawned Cars object and PlayerPrefs. Boot resets the static flags that record
 * where the garage was opened from, OpenGarage writes a coin balance, and Reopen loads the Garage
 * scene with the game state set to GARAGE. Every test builds on these helpers. Static flags and
 * PlayerPrefs outlive a scene load, so later steps see what earlier taps saved. Reopen is reused
 * mid-test to check what a return to the garage restores.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GarageTests
{
	/// <summary>A fresh launch: the statics that say where the garage was opened from start unset.</summary>
	static TestGame Boot()
	{
		// Static fields keep their values across TestGame instances in one process, so they are
		// set here to match a fresh launch whatever an earlier test left in them.
		BaseGarage.DealsFromGarage = false;
		InterimScreen.comingFromInterimScreenPopup = false;
		RALVENIXGameConstants.GarageFromLevelSelect = RALVENIXGameConstants.GarageFromLevelEnd = false;
		RALVENIXGameConstants.GarageFromInterimScreen = RALVENIXGameConstants.GarageFromPauseScreen = false;
		// Five frames is the same wait BootTests uses to reach the Intro scene.
		return new TestGame().Run("frames 5");
	}

	/// <summary>Boots with that balance and opens the garage as ChapterSelect.Garage does.</summary>
	static TestGame OpenGarage(int coins)
	{
		TestGame game = Boot();
		// The balance is written after boot, since boot itself creates the coinbalance key.
		PlayerPrefs.SetInt("coinbalance", coins);
		return Reopen(game);
	}

	static TestGame Reopen(TestGame game)
	{
		// Reopen clears GarageFromFreeDrive, so a test that needs free drive sets it after this
		// call; the twenty frames come before any assert on the car.
		RALVENIXGameConstants.GarageFromFreeDrive = false;
		RALVENIXGameConstants.gameState = GameStates.GARAGE;
		SceneManager.LoadScene("Garage");
		return game.Run("frames 20");
	}

	/// <summary>
	/// Each read calls TestGame.Find, so after Reopen or a car change the asserts see the current
	/// objects rather than ones held from before.
	/// </summary>
	static BaseGarage Garage { get { return TestGame.Find<BaseGarage>(); } }
	static Cars Car { get { return TestGame.Find<Cars>(); } }
	static string Active { get { return SceneManager.GetActiveScene().name; } }
	static bool Shown(Component c) { return c.gameObject.activeInHierarchy; }
	static bool Shown(GameObject g) { return g.activeInHierarchy; }
	/// <summary>
	/// Counts the bar images showing the on sprite; for the Sedan three are lit.
	/// </summary>
	static int BarsOn(GameObject[] bars, Sprite on) { return bars.Count(b => b.GetComponent<Image>().sprite == on); }

	/// <summary>
	/// Compares red, green and blue to three decimals and ignores alpha.
	/// </summary>
	static void AssertColor(float r, float g, float b, Color c)
	{
		Assert.Equal(r, c.r, 3);
		Assert.Equal(g, c.g, 3);
		Assert.Equal(b, c.b, 3);
	}

	[Fact]
	public void Garage_browses_buys_with_coins_colours_the_car_and_goes_back()
	{
		TestGame game = OpenGarage(1700);
		Assert.Equal("Sedan", Car.carName);
		Assert.Equal("1/15", Garage.CarNumber.text);
		Assert.Equal("140kph", Garage.CarSpeed.text);
		Assert.Equal(3, BarsOn(Garage.healthBars, Garage.barON));
		Assert.Equal("1700", Garage.coinBalance.text);
		Assert.True(Shown(Garage.SelectCurrentCar));
		Assert.False(Shown(Garage.CoinsButton));

		game.Run("tap BaseGarage._Next", "frames 2");
		Assert.Equal("Taxi", Car.carName);
		Assert.Equal("2/15", Garage.CarNumber.text);
		Assert.True(Shown(Garage.CoinsButton));
		Assert.False(Shown(Garage.SelectCurrentCar));
		// The Taxi purchase takes 1700 down to 200, so it costs 1500 here; the bought car becomes
		// CurrentCar and the select button replaces the coin button.
		game.Run("tap BaseGarage.CoinPurchaseButton", "frames 10");
		Assert.Equal(200, PlayerPrefs.GetInt("coinbalance"));
		Assert.Equal("200", Garage.coinBalance.text);
		Assert.Equal("Taxi", PlayerPrefs.GetString("CurrentCar"));
		Assert.True(Shown(Garage.SelectCurrentCar));
		Assert.False(Shown(Garage.CoinsButton));

		// With 200 coins the CopCar purchase opens CarLockedPopUp and leaves the balance
		// unchanged.
		game.Run("tap BaseGarage._Next", "frames 2", "tap BaseGarage.CoinPurchaseButton");
		Assert.Equal("CopCar", Car.carName);
		Assert.True(Shown(Garage.CarLockedPopUp));
		Assert.Equal(200, PlayerPrefs.GetInt("coinbalance"));
		// LaterCar closes the popup; two Previous taps go from CopCar through Taxi back to Sedan.
		game.Run("tap BaseGarage.LaterCar", "tap BaseGarage._Previous", "tap BaseGarage._Previous", "frames 2");
		Assert.Equal("Sedan", Car.carName);
		Assert.True(Shown(Garage.SelectCurrentCar));

		// Colour 2 saves index 2 for the Sedan and puts its third material on the body.
		game.Run("tap BaseGarage.ColorButton_MultipleColor_func 2");
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentColorOf_Sedan"));
		Assert.Same(Car.myMaterials[2], Car.body.material);
		// Colour 4 is the slider colour; buying the slider with 200 coins shows
		// NotEnoughCoinsSlider and buys nothing.
		game.Run("tap BaseGarage.ColorButton_MultipleColor_func 4", "tap BaseGarage.ColorSliderPurchaseButton");
		Assert.True(Shown(Garage.NotEnoughCoinsSlider));
		Assert.False(RALVENIXGameConstants.IsColorPickerPurchased);
		Assert.Equal(200, PlayerPrefs.GetInt("coinbalance"));

		game.Run("tap BaseGarage.BackToChapterSelectButton");
		Assert.Equal("ChapterSelect", Active);
		// Reopening shows the Taxi, still CurrentCar since nothing selected the Sedan, and
		// stepping back to the Sedan shows the colour 2 saved before.
		Reopen(game);
		Assert.Equal("Taxi", Car.carName);
		Assert.Equal("2/15", Garage.CarNumber.text);
		game.Run("tap BaseGarage._Previous", "frames 1");
		Assert.Same(Car.myMaterials[2], Car.body.material);
	}

	[Fact]
	public void Coin_and_purchase_routes_set_the_buy_and_select_buttons()
	{
		TestGame game = Boot();
		// The car table is edited in memory before Reopen, so the garage reads the changed routes:
		// index 4 by in-app purchase, index 5 by level.
		_CarProperties[] cars = CarProperties._instance.Cars;
		cars[4]._UnlockByCoin = false;
		cars[4]._UnlockByIAP = true;
		cars[4]._IAP_id = "car.towtruck";
		cars[5]._UnlockByCoin = false;
		cars[5]._UnlockByLevel = true;
		PlayerPrefs.SetInt("coinbalance", 100000);
		// Four Next taps move from index 0 to index 4, the TowTruck.
		Reopen(game).Run("tap BaseGarage._Next", "tap BaseGarage._Next", "tap BaseGarage._Next", "tap BaseGarage._Next", "frames 2");

		Assert.Equal("TowTruck", Car.carName);
		Assert.False(Shown(Garage.CoinsButton));
		Assert.False(Shown(Garage.SelectCurrentCar));
		// The purchase is only requested; the logged error keeps the car locked and unselectable.
		game.Run("tap BaseGarage.IAPPurchaseButton", "frames 10");
		Assert.True(game.Logged("IAP purchase requested: car.towtruck"));
		Assert.True(game.Logged("purchase error: not paid"));
		Assert.False(Prime31.P31Prefs.getBool("CarIsUnlock_TowTruck"));
		Assert.False(Shown(Garage.SelectCurrentCar));

		// A level-unlocked car shows neither button, and a coin purchase tap with 100000 coins
		// spends nothing.
		game.Run("tap BaseGarage._Next", "frames 2", "tap BaseGarage.CoinPurchaseButton", "frames 10");
		Assert.Equal("DumpTruck", Car.carName);
		Assert.False(Shown(Garage.CoinsButton));
		Assert.False(Shown(Garage.SelectCurrentCar));
		Assert.Equal(100000, PlayerPrefs.GetInt("coinbalance"));

		// Seven more taps move from index 5 to 12, the Bus, whose coin button shows its 30000
		// price at anchored position (265, -85); an unpaid in-app request leaves that button shown
		// and the Bus locked.
		for (int i = 0; i < 7; i++) game.Run("tap BaseGarage._Next");
		game.Run("frames 2");
		Assert.Equal("Bus", Car.carName);
		Assert.True(Shown(Garage.CoinsButton));
		Assert.Equal("30000", Garage.CoinButtonText.text);
		Assert.Equal(new Vector2(265f, -85f), Garage.CoinsButton.GetComponent<RectTransform>().anchoredPosition);
		game.Run("tap BaseGarage.IAPPurchaseButton", "frames 2");
		Assert.True(game.Logged("IAP purchase requested: car.bus"));
		Assert.True(Shown(Garage.CoinsButton));
		Assert.False(Prime31.P31Prefs.getBool("CarIsUnlock_Bus"));
	}

	[Fact]
	public void Next_and_previous_stop_at_the_first_and_last_car()
	{
		TestGame game = OpenGarage(0);
		// Index 0 disables Previous only.
		Assert.False(Garage.PreviousButton.interactable);
		Assert.True(Garage.NextButton.interactable);

		game.Run("tap BaseGarage._Next");
		Assert.True(Garage.PreviousButton.interactable);
		// With the tap above, fourteen taps move from index 0 to 14, the Limo, shown as 15/15 with
		// Next disabled.
		for (int i = 0; i < 13; i++) game.Run("tap BaseGarage._Next");
		game.Run("frames 2");
		Assert.Equal("Limo", Car.carName);
		Assert.Equal("15/15", Garage.CarNumber.text);
		Assert.False(Garage.NextButton.interactable);

		game.Run("tap BaseGarage._Previous");
		Assert.True(Garage.NextButton.interactable);
		// One Previous tap and thirteen more return to index 0.
		for (int i = 0; i < 13; i++) game.Run("tap BaseGarage._Previous");
		Assert.Equal("Sedan", Car.carName);
		Assert.False(Garage.PreviousButton.interactable);
	}

	[Fact]
	public void Colour_slider_bought_with_coins_paints_the_car_band_by_band()
	{
		TestGame game = OpenGarage(25000);
		// With 25000 coins the slider purchase leaves 5000, so it costs 20000; the slider panel
		// then replaces the colour buttons.
		game.Run("tap BaseGarage.ColorButton_MultipleColor_func 4", "tap BaseGarage.ColorSliderPurchaseButton", "frames 1");
		Assert.True(RALVENIXGameConstants.IsColorPickerPurchased);
		Assert.Equal(5000, PlayerPrefs.GetInt("coinbalance"));
		Assert.True(Shown(Garage.ColorSliderParent));
		Assert.False(Shown(Garage.ColorButtonParent));

		// Each row is a slider value followed by the red, green and blue expected on material 4;
		// the values 0.25 to 4.25 put one sample in each of five bands.
		float[][] bands = {
			new[] { 0.25f, 0.75f, 0.25f, 0f },
			new[] { 1.25f, 0f, 0.75f, 0.25f },
			new[] { 2.25f, 0.25f, 0f, 0.75f },
			new[] { 3.25f, 0.75f, 0f, 0f },
			new[] { 4.25f, 0.25f, 0.25f, 0.25f },
		};
		foreach (float[] band in bands)
		{
			Garage.ColorSlider.value = band[0];
			game.Run("tap BaseGarage.ColorSliderValueChange");
			AssertColor(band[1], band[2], band[3], Car.myMaterials[4].color);
			Assert.Same(Car.myMaterials[4], Car.body.material);
			// Only the blue channel's saved key is checked per band; the Sedan's colour index and
			// slider value are checked after the loop.
			Assert.Equal(band[3], PlayerPrefs.GetFloat("ColorCodeOf5thMat_blue_Sedan"), 3);
		}
		Assert.Equal(4, PlayerPrefs.GetInt("CurrentColorOf_Sedan"));
		Assert.Equal(4.25f, PlayerPrefs.GetFloat("SedanColoSliderVal"), 3);
	}

	[Fact]
	public void Select_from_free_drive_starts_the_free_drive_level_and_back_follows_the_source()
	{
		TestGame game = OpenGarage(0);
		// Set after OpenGarage because Reopen clears it.
		RALVENIXGameConstants.GarageFromFreeDrive = true;
		game.Run("tap BaseGarage.SelectCar", "frames 1");
		Assert.Equal("Sedan", PlayerPrefs.GetString("CurrentCar"));
		Assert.Equal(GameStates.GAME_PLAY, RALVENIXGameConstants.gameState);
		// Free drive loads more than one scene, so every loaded scene name is collected, not just
		// the active one.
		string[] loaded = Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name).ToArray();
		Assert.Equal("City", Active);
		Assert.Contains("Level_0_Freedrive", loaded);
		Assert.Contains("StarSpawn", loaded);

		Reopen(game);
		// With License mode and GarageFromLevelSelect, back goes to LevelSelectLicenseTest and
		// clears that flag; with Academy mode and GarageFromLevelEnd it goes to LevelSelect and
		// sets LEVEL_SELECT.
		RALVENIXGameConstants.GameMode = "License";
		RALVENIXGameConstants.GarageFromLevelSelect = true;
		game.Run("tap BaseGarage.BackToChapterSelectButton");
		Assert.Equal("LevelSelectLicenseTest", Active);
		Assert.False(RALVENIXGameConstants.GarageFromLevelSelect);

		Reopen(game);
		RALVENIXGameConstants.GameMode = "Academy";
		RALVENIXGameConstants.GarageFromLevelEnd = true;
		game.Run("tap BaseGarage.BackToChapterSelectButton");
		Assert.Equal("LevelSelect", Active);
		Assert.Equal(GameStates.LEVEL_SELECT, RALVENIXGameConstants.gameState);
	}

	[Fact]
	public void Deals_view_a_chosen_car_and_come_back_to_the_same_garage_car()
	{
		// Two Next taps leave the garage on the CopCar before Deals opens, the car the return must
		// restore.
		TestGame game = OpenGarage(0).Run("tap BaseGarage._Next", "tap BaseGarage._Next", "tap BaseGarage.OpenDeals", "frames 2");
		Assert.Equal("Deals", Active);

		game.Run("tap Deals.ViewCar Limo", "frames 3");
		Assert.Equal("DealsCarView", Active);
		DealsCarView view = TestGame.Find<DealsCarView>();
		Assert.Equal("Limo", Car.carName);
		// The deals view shows speed in mph, where the garage showed kph.
		Assert.Equal("170mph", view.CarSpeed.text);
		Assert.Equal(4, BarsOn(view.healthBars, view.barON));
		// Index 14 of the car table is the Limo.
		Assert.Equal(CarProperties._instance.Cars[14]._PalleteColor[1], view.ColorButton_2.GetComponent<Image>().color);
		game.Run("tap DealsCarView.ColorButton_MultipleColor_func 1");
		Assert.Same(Car.myMaterials[1], Car.body.material);
		// A colour tried in the deals view changes the body but saves no colour key.
		Assert.False(PlayerPrefs.HasKey("CurrentColorOf_Limo"));

		game.Run("tap DealsCarView.BackToDeals", "frames 1");
		Assert.Equal("Deals", Active);
		// The return needs twenty frames, like Reopen, before the garage shows the CopCar again as
		// 3/15.
		game.Run("tap Deals.BackToGarage", "frames 20");
		Assert.Equal("CopCar", Car.carName);
		Assert.Equal("3/15", Garage.CarNumber.text);
	}
}
