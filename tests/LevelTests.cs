/*
 * Plays levels through TestGame.AtLevel with scripted input: touch, driving at a set speed,
 * blinkers, and entering, staying in or leaving triggers found by object name, plus frame counts.
 * The tests check GameManager fields, HUD text found by object name, PlayerPrefs and the active
 * scene. Speeding and Park are the shared routes: one costs lives at a speed-limit zone, the other
 * finishes a level by stopping in two spots in order. Most tests use level 3 in License mode with
 * no coins. A win loads InterimScreen, and losing the last life loads GameOver or, with coins, a
 * revive offer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Mode and coins default to License and zero; tests override them for Academy and for the
	/// revive case.
	/// </summary>
	static TestGame Level(int number, string mode = "License", int coins = 0) { return TestGame.AtLevel(number, mode, coins); }

	static GameManager Manager { get { return GameManager.gameManager; } }
	static string Scene { get { return SceneManager.GetActiveScene().name; } }
	/// <summary>
	/// GameObject.Find returns only active objects, so this reports whether a panel or marker is
	/// shown.
	/// </summary>
	static bool Shown(string name) { return GameObject.Find(name) != null; }
	/// <summary>
	/// Throws if the object is inactive or has no Text, which fails the test.
	/// </summary>
	static string TextOf(string name) { return GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text; }

	/// <summary>Loses lives at the 50 speed limit, once per pass (the first stay looks the car up).</summary>
	static void Speeding(TestGame game, int lives)
	{
		// currentDamage counts lives left from 3; each stay-and-exit pair after the first stay
		// takes one, so lives = 2 leaves 1.
		game.Run("drive 40", "stay SpeedLimit");
		for (int i = 0; i < lives; i++) game.Run("stay SpeedLimit", "exit SpeedLimit");
	}

	static void Park(TestGame game)
	{
		// The extra frame after the second spot lets the win load InterimScreen.
		game.Run("drive 0", "stay ParkingSpot0", "stay ParkingSpot1", "frames 1");
	}

	[Fact]
	public void Level_play_spawns_the_saved_car_starts_on_touch_and_a_win_pays_unlocks_and_opens_the_interim_screen()
	{
		// Boot unlocks License levels up to 50, so winning level 50 unlocks 51.
		TestGame game = Level(50);
		GameManager manager = Manager;
		Assert.Equal("Sedan", manager.curCar.carName);
		Assert.Equal(GameManager.AllGameStates.WAITING, manager.currentGameState);

		game.Run("touch", "steer 100");
		Assert.Equal(GameManager.AllGameStates.INGAME, manager.currentGameState);
		Assert.True(manager.myCar.steer > 0);
		// Button steering turned all the way keeps the wheel on the side it is drawn.
		manager.currentDriveLocal = GameManager.allDrivesLocal.BUTTONS;
		manager.buttonSensitivity = 10;
		game.Run("frames 1");
		// Button steering at sensitivity 10, after steering right, sets the wheel's local z to
		// -200.
		Assert.Equal(-200f, manager.curCar.steeringWheel.localEulerAngles.z);

		Park(game);
		Assert.Equal("InterimScreen", Scene);
		// No lives lost gives 3 stars and 300 coins, measured from GameManager's oldCoinsBalance.
		Assert.Equal(3, PlayerPrefs.GetInt("levelstars_License_1_50"));
		Assert.Equal(manager.oldCoinsBalance + 300, PlayerPrefs.GetInt("coinbalance"));
		Assert.Equal(1, PlayerPrefs.GetInt("islevelunlocked_License_1_51"));
		Assert.Equal(51, PlayerPrefs.GetInt("LastUnlockedLevel"));
	}

	[Fact]
	public void Road_rules_a_speed_limit_zone_takes_one_life_per_pass_and_shows_a_notification()
	{
		// The first stay finds the car and the second takes a life, so 3 becomes 2.
		TestGame game = Level(3).Run("touch", "drive 40", "stay SpeedLimit", "stay SpeedLimit");
		Assert.Equal(2, Manager.currentDamage);
		Assert.Equal("2", TextOf("livesText"));
		Assert.Equal("You lost a life! Lives left: 2", TextOf("livesLostText"));

		// Staying again and waiting 150 frames costs no second life and hides the panel; after
		// leaving, driving 25 under the 50 limit costs nothing.
		game.Run("stay SpeedLimit", "frames 150");
		Assert.Equal(2, Manager.currentDamage);
		Assert.False(Shown("livesLostPanel"));
		game.Run("exit SpeedLimit", "drive 25", "stay SpeedLimit");
		Assert.Equal(2, Manager.currentDamage);
	}

	[Fact]
	public void GamePlay_escape_pauses_and_resumes_and_the_intro_pages_advance()
	{
		// Escape toggles the pause panel and the state between GAME_PAUSE and GAME_PLAY.
		TestGame game = Level(3).Run("key escape");
		Assert.True(Shown("pauseScreenPanel"));
		Assert.Equal(GameStates.GAME_PAUSE, RALVENIXGameConstants.gameState);
		game.Run("key escape");
		Assert.False(Shown("pauseScreenPanel"));
		Assert.Equal(GameStates.GAME_PLAY, RALVENIXGameConstants.gameState);

		Assert.Equal("Level 3: Doctor needs a ride. Follow the signs!", TextOf("levelIntroText"));
		// Each Continue shows the next intro page; after the last one the intro object is gone.
		game.Run("tap InGameIntro.Continue");
		Assert.True(Shown("allPages1"));
		Assert.False(Shown("allPages0"));
		game.Run("tap InGameIntro.Continue");
		Assert.False(Shown("InGameIntro"));
	}

	/// <summary>
	/// Losing 0, 1 or 2 lives gives 3, 2 or 1 stars, paid at 100 coins a star for level 3's car.
	/// </summary>
	[Theory]
	[InlineData(0, 3, 300)]
	[InlineData(1, 2, 200)]
	[InlineData(2, 1, 100)]
	public void A_license_win_gives_stars_from_the_lives_left_and_the_car_s_coins_for_them(int lost, int stars, int coins)
	{
		TestGame game = Level(3).Run("touch");
		GameManager manager = Manager;
		Speeding(game, lost);
		Park(game);
		Assert.Equal(stars, RALVENIXGameConstants.currentStarCount);
		Assert.Equal(manager.oldCoinsBalance + coins, PlayerPrefs.GetInt("coinbalance"));
	}

	[Fact]
	public void An_academy_win_pays_the_tables_for_stars_not_earned_before_plus_a_bonus_a_star()
	{
		TestGame game = Level(3, "Academy").Run("touch");
		GameManager manager = Manager;
		Speeding(game, 1);
		Park(game);
		// One lost life gives 2 stars, paid as 20 and 30 for those stars plus 10 a star, 70 in
		// all, under the Level key prefix Academy uses.
		Assert.Equal(manager.oldCoinsBalance + 20 + 30 + 2 * 10, PlayerPrefs.GetInt("coinbalance"));
		Assert.Equal(2, PlayerPrefs.GetInt("levelstars_Level_1_3"));

		game.Run("tap LevelDataManager.RestartLevel 3", "frames 3", "touch");
		// RestartLevel brings a new GameManager, so the reference is read again for its
		// oldCoinsBalance.
		manager = Manager;
		Park(game);
		// The clean replay earns only the third star, 50, plus 3 × 10, so it pays 80.
		Assert.Equal(manager.oldCoinsBalance + 50 + 3 * 10, PlayerPrefs.GetInt("coinbalance"));
		Assert.Equal(3, PlayerPrefs.GetInt("levelstars_Level_1_3"));
	}

	[Fact]
	public void Parking_spots_count_only_while_playing_stopped_and_in_order()
	{
		// Before touch the game is not playing, so stopping in the first spot leaves it enabled.
		TestGame game = Level(3).Run("drive 0", "stay ParkingSpot0");
		Manager.allParkings[1].showReversePointer = true;
		Assert.True(Manager.allParkings[0].enabled);

		// Moving at 10 in the spot also leaves it enabled and the second spot hidden.
		game.Run("touch", "drive 10", "stay ParkingSpot0");
		Assert.True(Manager.allParkings[0].enabled);
		Assert.False(Shown("ParkingSpot1"));

		// Stopped during play, the first spot hides and the second becomes current and the compass
		// target while the level keeps running.
		game.Run("drive 0", "stay ParkingSpot0");
		Assert.False(Shown("ParkingSpot0"));
		Assert.True(Shown("ParkingSpot1") && Shown("goodText"));
		Assert.Equal("ParkingSpot1", Manager.currentParkingspot.name);
		Assert.Equal("ParkingSpot1", TestGame.Find<Compass>().target.name);
		Assert.Equal(GameManager.AllGameStates.INGAME, Manager.currentGameState);

		game.Run("stay ParkingSpot1", "frames 1");
		Assert.Equal("InterimScreen", Scene);
	}

	[Fact]
	public void Stop_and_yield_signs_reward_one_stop_and_running_the_stopper_costs_a_life()
	{
		// At 21 the yield sign stays; at 20 it counts, its area goes and the reward shows; at 0
		// the stop sign counts the same way.
		TestGame game = Level(3).Run("touch", "drive 21", "enter YieldSign", "stay YieldSign");
		Assert.True(Shown("YieldSign"));
		game.Run("drive 20", "stay YieldSign");
		Assert.False(Shown("YieldSignArea"));
		Assert.Equal("+1 Yield sign followed!", TextOf("rewardPenaltyText"));

		game.Run("drive 0", "enter StopSign", "stay StopSign");
		Assert.False(Shown("StopSignArea"));
		Assert.Equal("+1 Stop sign followed!", TextOf("rewardPenaltyText"));

		// Stopping at the stop line removes the Stopper; after leaving and coming back at 30
		// without stopping, two hits on the Stopper cost one life and set ignoredRule.
		game.Run("enter StopLine", "stay StopLine");
		Assert.False(Shown("Stopper"));
		game.Run("exit StopLine", "drive 30", "enter StopLine", "stay StopLine", "enter Stopper", "enter Stopper");
		Assert.Equal(2, Manager.currentDamage);
		Assert.True(Manager.ignoredRule);
	}

	[Fact]
	public void Min_and_max_speed_zones_fine_and_take_a_life_outside_their_limit()
	{
		// At 15 in the minimum zone and 30 in the maximum zone no life is lost, so both bounds are
		// allowed; 14 and 31 each cost one.
		TestGame game = Level(3).Run("touch", "drive 15", "stay MinSpeedLimit", "stay MinSpeedLimit", "exit MinSpeedLimit",
			"drive 30", "stay MaxSpeedLimit", "stay MaxSpeedLimit", "exit MaxSpeedLimit");
		Assert.Equal(3, Manager.currentDamage);

		game.Run("drive 14", "stay MinSpeedLimit");
		Assert.Equal(2, Manager.currentDamage);
		Assert.Equal("-2 Don't break the speed limit! min", TextOf("rewardPenaltyText"));
		game.Run("drive 31", "stay MaxSpeedLimit");
		Assert.Equal(1, Manager.currentDamage);
	}

	[Fact]
	public void One_way_turn_and_u_turn_signs_take_a_life_only_when_broken()
	{
		// Entering the one-way road through its entrance, and a turn that leaves by TurnExit
		// before NoLeftTurn, cost nothing.
		TestGame game = Level(3).Run("touch", "enter OneWayEntrance", "enter OneWay", "exit OneWayEntrance", "exit OneWay",
			"enter TurnDetector", "exit TurnExit", "enter NoLeftTurn");
		Assert.Equal(3, Manager.currentDamage);

		// NoLeftTurn right after TurnDetector costs a life, NoUTurn another with the warning, and
		// OneWay without its entrance takes the last and loads GameOver.
		game.Run("enter TurnDetector", "enter NoLeftTurn");
		Assert.Equal(2, Manager.currentDamage);
		Assert.True(Manager.myCar.GetComponent<CustomPlayerController>().noDamage);
		game.Run("enter NoUTurn");
		Assert.Equal(1, Manager.currentDamage);
		Assert.Equal("Watch it! You’ll lose a life if you don’t follow the road sign.", TextOf("notificationText"));
		game.Run("enter OneWay", "frames 1");
		Assert.Equal("GameOver", Scene);
	}

	[Fact]
	public void A_crossroad_pays_the_blinker_reward_only_for_the_blinker_of_the_turn()
	{
		// The route goes from CrossroadRight to CrossroadLeft; with the right blinker it pays
		// nothing, and after leaving the crossroad the left blinker earns one coin.
		TestGame game = Level(3).Run("touch", "blinker right", "enter CrossroadRight", "enter Crossroad", "enter CrossroadLeft");
		Assert.Equal(0, PlayerPrefs.GetInt("coinbalance"));

		int balance = ScoreManager.GetCoinBalance();
		game.Run("blinker left", "exit Crossroad", "enter CrossroadRight", "enter Crossroad", "enter CrossroadLeft");
		Assert.Equal(balance + 1, PlayerPrefs.GetInt("coinbalance"));
		Assert.Equal("+1 Blinkers used correctly!", TextOf("rewardPenaltyText"));
	}

	[Fact]
	public void Skid_zone_railway_cattle_and_streaming_act_on_the_car_entering_them()
	{
		// Level 40 holds the skid, railway, cattle and streaming triggers; inside the skid zone
		// stiffness drops from 3 to 0.5 and leaving restores 3.
		TestGame game = Level(40).Run("touch", "drive 30", "stay SkidZone");
		Assert.Equal(0.5f, Manager.myCar.carSetting.stiffness);
		game.Run("exit SkidZone");
		Assert.Equal(3f, Manager.myCar.carSetting.stiffness);
		Assert.False(Shown("iTSManager") || Shown("TrafficCarsContainer"));

		game.Run("enter RailwayTrigger", "enter CattleCrossing", "enter CityStreaming", "frames 1");
		Assert.True(Shown("Train"));
		Assert.True(GameObject.Find("Gate1").GetComponent<Animator>().GetBool("OpenGate"));
		Assert.True(GameObject.Find("Cow").GetComponent<Animator>().GetBool("Move"));
		// CityStreaming leaves cityday as the last loaded scene.
		Assert.True(SceneManager.GetSceneAt(SceneManager.sceneCount - 1).name == "cityday");
	}

	[Fact]
	public void A_car_hitting_a_walking_pedestrian_ends_the_level()
	{
		// Touching a pedestrian before PedestrianCrossing sets it walking does not end the level.
		TestGame game = Level(3).Run("touch", "enter Pedestrian");
		Assert.Equal(GameManager.AllGameStates.INGAME, Manager.currentGameState);

		game.Run("enter PedestrianCrossing", "frames 3");
		GameObject pedestrian = GameObject.Find("Pedestrian");
		Animator animator = pedestrian.GetComponent<Animator>();
		Assert.True(animator.GetBool("walking"));
		Assert.NotEqual(Vector3.zero, pedestrian.transform.position);
		GameManager manager = Manager;
		game.Run("enter Pedestrian", "frames 1");
		// The hit swaps the pedestrian's controller for GameManager's fall-down one and loads
		// GameOver.
		Assert.True(RALVENIXGameConstants.gameOverByPedestrian);
		Assert.Same(manager.pedestrianFallDownAnimatorController, animator.runtimeAnimatorController);
		Assert.Equal("GameOver", Scene);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(500)]
	public void Three_lost_lives_offer_a_revive_for_coins_or_end_the_level_at_once(int coins)
	{
		// With no coins the third lost life loads GameOver at once; with 500 the REVIVE state
		// offers a revive for 100 coins, the level scene is still loaded after 190 untouched
		// frames, and GameOver follows within 10 more.
		TestGame game = Level(3, coins: coins).Run("touch");
		Speeding(game, 3);
		game.Run("frames 1");
		if (coins == 0)
		{
			Assert.Equal("GameOver", Scene);
			return;
		}
		Assert.Equal(GameManager.AllGameStates.REVIVE, Manager.currentGameState);
		Assert.Equal("100", TextOf("reviveCoinsText"));
		Assert.Equal("Oops! you crashed your car.", TextOf("revivePopupText"));
		game.Run("frames 190");
		Assert.Equal("Level_1_3", SceneManager.GetSceneAt(1).name);
		game.Run("frames 10");
		Assert.Equal("GameOver", Scene);
	}

	[Fact]
	public void The_timer_counts_only_while_driving_and_only_a_time_trial_is_lost_on_it()
	{
		// 3700 frames after touch take the License level's timer below zero without ending it.
		TestGame game = Level(3).Run("touch", "frames 3700");
		Assert.True(Manager.timeRemaining < 0);
		Assert.Equal(GameManager.AllGameStates.INGAME, Manager.currentGameState);

		// Level 5 in the CopCar is lost on time: parked in the first spot, 1760 frames leave 2 on
		// the timer and 70 more load GameOver.
		game.Run("tap LevelDataManager.RestartLevel 5", "frames 300", "touch", "drive 0", "stay ParkingSpot0", "frames 1760");
		Assert.Equal("CopCar", Manager.myCar.GetComponent<Cars>().carName);
		Assert.Equal("2", TextOf("timer"));
		game.Run("frames 70");
		Assert.Equal("GameOver", Scene);
	}
}
