/*
 * Tests of the screens that follow a level: each test starts a game at level 3 through TestGame,
 * drives it with text commands (touch, drive, stay/exit, tap, frames, online) and checks the
 * outcome through PlayerPrefs, RALVENIXGameConstants, the log and the loaded scenes. Win and Lose
 * bring the game to the interim screen or to GameOver. The asserted coin balances share one
 * pattern: a win at level 3 adds 300 coins to the starting balance.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AfterLevelTests
{
	/// <summary>
	/// Names of the loaded scenes in SceneManager order, which is the order they were loaded, so
	/// Take(2) checks the first two.
	/// </summary>
	static string[] Scenes() { return Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name).ToArray(); }
	/// <summary>
	/// Reads the saved coin count; a missing key gives 0.
	/// </summary>
	static int Balance { get { return PlayerPrefs.GetInt("coinbalance"); } }

	/// <summary>Loses all three lives at the speed limit with no coins for a revive, which ends on GameOver.</summary>
	static TestGame Lose(TestGame game)
	{
		game.Run("touch", "drive 40", "stay SpeedLimit");
		for (int i = 0; i < 3; i++) game.Run("stay SpeedLimit", "exit SpeedLimit");
		// A scene load takes effect at the start of the next frame, so two frames let the GameOver
		// scene get built.
		return game.Run("frames 2");
	}

	[Fact]
	public void Interim_screen_counts_the_game_shows_stars_the_line_and_an_upsell_car_and_retry_takes_back_the_coins()
	{
		TestGame game = TestGame.AtLevel(3, coins: 100).Win().Run("frames 2");
		InterimScreen interim = TestGame.Find<InterimScreen>();
		Assert.Equal(1, RALVENIXGameConstants.gamesCompleted);
		Assert.True(game.Logged("unlockAchievement: " + RALVENIXGameConstants.Ach_DrivingHero));
		Assert.All(interim.star, star => Assert.Same(interim.StarON, star.GetComponent<Image>().sprite));
		Assert.Equal(GameConstants.CrazyCharacterDialogue3[2], interim.characterInterimText.text);
		Assert.Equal("Taxi", TestGame.Find<Cars>().carName);
		Assert.Equal(1, RALVENIXGameConstants.Last_Current_Index);
		// 100 starting coins plus the 300 that GameOver later shows as the total gives 400.
		Assert.Equal(400, Balance);

		game.Run("tap InterimScreen.Retry", "frames 2");
		// Retry takes back the 300 coins of the win, leaving the starting 100.
		Assert.Equal(100, Balance);
		Assert.Equal(new[] { "City", "Level_1_3" }, Scenes().Take(2));
	}

	[Fact]
	public void Game_over_after_a_win_counts_the_coins_up_and_opens_the_next_level()
	{
		TestGame game = TestGame.AtLevel(3, coins: 100).Win().Run("frames 2", "tap InterimScreen.ShowEndScreen", "frames 2");
		GameOver gameOver = TestGame.Find<GameOver>();
		Assert.Equal("WELL DONE!", gameOver.LevelStatusText.text);
		Assert.Equal("300", gameOver.TotalCoinText.text);
		Assert.True(gameOver.star[2].activeSelf);
		Assert.Equal("100", gameOver.coinBalance.text);
		// The count-up runs over game time: 70 frames at 1/30 s each is about 2.33 s, after which
		// the text reaches the full 400.
		game.Run("frames 70");
		Assert.Equal("400", gameOver.coinBalance.text);

		game.Run("tap GameOver.OpenNextLevel", "frames 2");
		// Level 3 was finished, so the next level opened is 4.
		Assert.Equal(4, RALVENIXGameConstants.startLevelNo);
		Assert.Equal(new[] { "City", "Level_1_4" }, Scenes().Take(2));
	}

	[Fact]
	public void Game_over_after_a_loss_shows_the_crash_answers_purchases_unpaid_and_has_no_video()
	{
		TestGame game = Lose(TestGame.AtLevel(3));
		GameOver gameOver = TestGame.Find<GameOver>();
		Assert.Equal("Oops! You Crashed!", gameOver.LevelStatusText.text);
		Assert.False(gameOver.star[0].activeSelf);
		Assert.True(gameOver.dailyRewardBlip.activeSelf);

		game.Run("tap GameOver.IAP_Combo", "tap GameOver.DoubleYourCoins");
		Assert.True(game.Logged("IAP purchase requested: " + RALVENIXGameConstants.IAP_ComboPack));
		Assert.True(game.Logged("Purchase Error: not paid"));
		Assert.False(RALVENIXGameConstants.ComboPurchased);
		Assert.DoesNotContain(CarProperties._instance.Cars, car => car._CarName != "Sedan" && car._IsCarUnlocked);
		// The game started with no coins, and the unpaid purchases and the missing video add none.
		Assert.Equal(0, Balance);
		Assert.True(game.Logged("alert: No Video Available."));
	}

	[Fact]
	public void Game_over_offline_retries_the_world_clock_three_times()
	{
		TestGame game = TestGame.AtLevel(3).Run("online off");
		Lose(game);
		// While offline, every request fails with the stub's unresolved-host error, which is the
		// error logged below.
		Assert.Equal(3, game.Log.Count(line => line.Contains("Retrying connection")));
		Assert.True(game.Logged("Error: Error Loading World Clock:Cannot resolve destination host"));
	}

	[Fact]
	public void Car_upsell_offers_an_affordable_locked_car_after_a_win_and_buys_it()
	{
		TestGame game = TestGame.AtLevel(3, coins: 1800).Win().Run("frames 2", "tap InterimScreen.ShowEndScreen", "frames 20");
		CarUpsell upsell = TestGame.Find<CarUpsell>();
		Assert.True(upsell.upsellPopup.activeSelf);
		Assert.Equal("2000", upsell.carCoins.text);

		game.Run("tap CarUpsell.BuyCrazyVehicle");
		Assert.True(PlayerPrefs.GetInt("CarIsUnlock_CopCar") == 1);
		// 1800 starting coins plus 300 for the win is 2100; buying the CopCar at 2000 leaves 100.
		Assert.Equal(100, Balance);
		Assert.True(upsell.purchasedPopup.activeSelf);
	}

	[Fact]
	public void Upsell_rules_within_range_picks_the_nearest_car_else_the_combo_slot_counter_cycles_and_skips_bought_offers()
	{
		TestGame.AtLevel(3, coins: 1500).Win().Run("frames 2");
		// With 1500 + 300 = 1800 coins, the CopCar at 2000 is the car offered.
		Assert.Equal("CopCar", TestGame.Find<Cars>().carName);

		TestGame game = TestGame.AtLevel(3);
		// A price range of 0 leaves no car to offer, so the combo slot is shown and its counter
		// moves from 0 to 1.
		RALVENIXGameConstants.InterimScreenCarPriceRange = 0;
		game.Win().Run("frames 2");
		Assert.Null(TestGame.Find<Cars>());
		Assert.Equal(1, RALVENIXGameConstants.InterimScreenComboUpsellCounter);

		game = TestGame.AtLevel(3);
		RALVENIXGameConstants.InterimScreenCarPriceRange = 0;
		// Starting from 4, the counter wraps to 0.
		RALVENIXGameConstants.InterimScreenComboUpsellCounter = 4;
		game.Win().Run("frames 2");
		Assert.Equal(0, RALVENIXGameConstants.InterimScreenComboUpsellCounter);

		game = TestGame.AtLevel(3);
		RALVENIXGameConstants.InterimScreenCarPriceRange = 0;
		// With no-ads already bought, the counter moves on to 2 and skips that offer.
		RALVENIXGameConstants.NoAdsPurchased = true;
		game.Win().Run("frames 2");
		Assert.Equal(2, RALVENIXGameConstants.InterimScreenComboUpsellCounter);
	}

	[Fact]
	public void Interim_screen_unlocks_free_drive_with_coins_and_opens_the_garage_after_three_seconds()
	{
		TestGame game = TestGame.AtLevel(3, coins: 12000);
		RALVENIXGameConstants.TotalStarCount = 5;
		game.Win().Run("frames 2", "tap InterimScreen.UnlockChapter");
		// 12000 + 300 = 12300 coins; unlocking free drive costs 10000 and leaves 2300.
		Assert.Equal(2300, Balance);
		Assert.Equal(1, RALVENIXGameConstants.IsFreeDriveModeUnlocked);

		game.Run("tap InterimScreen.OpenGarage true");
		Assert.Equal("InterimScreen", SceneManager.GetActiveScene().name);
		// A tap before the 3 s wait ends does nothing; 90 frames at 1/30 s each is exactly 3 s,
		// after which the tap opens the garage.
		game.Run("frames 90", "tap InterimScreen.OpenGarage true", "frames 2");
		Assert.Equal("Garage", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void Rate_us_asks_on_day_one_after_three_counted_wins_and_on_day_two_after_one()
	{
		TestGame game = TestGame.AtLevel(3);
		// A first launch 1.5 days ago puts the player on day one; the date is stored as the
		// DateTime binary value written as text.
		PlayerPrefs.SetString("FirstLaunchDate", DateTime.Now.AddDays(-1.5).ToBinary().ToString());
		RALVENIXGameConstants.RateUs_3_StarCountDay_1 = 1;
		game.Win().Run("frames 2");
		Assert.False(TestGame.Find<InterimScreen>().RateUsPanel.activeSelf);

		game = TestGame.AtLevel(3);
		PlayerPrefs.SetString("FirstLaunchDate", DateTime.Now.AddDays(-1.5).ToBinary().ToString());
		// With two wins counted before this one, this win is the third, so the panel shows.
		RALVENIXGameConstants.RateUs_3_StarCountDay_1 = 2;
		game.Win().Run("frames 2");
		Assert.True(TestGame.Find<InterimScreen>().RateUsPanel.activeSelf);

		game = TestGame.AtLevel(3);
		// Two and a half days since first launch puts the player on day two, where one win is
		// enough.
		PlayerPrefs.SetString("FirstLaunchDate", DateTime.Now.AddDays(-2.5).ToBinary().ToString());
		game.Win().Run("frames 2");
		Assert.True(TestGame.Find<InterimScreen>().RateUsPanel.activeSelf);
	}
}
