// The scenes after a level, as the game's scene files hold them: InterimScreen, GameOver (with the
// car upsell) and the daily-rewards screen.
using System.Linq;
using NiobiumStudios;
using UnityEngine;

public static class AfterLevelScenes
{
	public static void Register()
	{
		Host.Scene("InterimScreen", Interim);
		Host.Scene("GameOver", GameOverScreen);
		Host.Scene("DailyReward", scene => Ui.Fill(new GameObject("DailyRewards").AddComponent<DailyRewardsInterface>()));
	}

	/// <summary>The interim screen over the car stage: its camera, the stage camera and the spawn point of the shown car.</summary>
	static void Interim(string scene)
	{
		GameObject mainCamera = new GameObject("Main Camera", typeof(Camera));
		mainCamera.tag = "MainCamera";
		GameObject canvas = new GameObject("InterimCanvas");
		InterimScreen interim = canvas.AddComponent<InterimScreen>();
		interim.mainCamera = mainCamera;
		interim.carCamera = new GameObject("CarCamera", typeof(Camera));
		interim.carSpawnPoint = new GameObject("CarSpawnPoint").transform;
		Ui.Hide(Ui.Fill(interim, ("star", 3)).RateUsPanel);
		MenuScenes.Icons(canvas);
	}

	static void GameOverScreen(string scene)
	{
		GameObject canvas = new GameObject("GameOverCanvas");
		GameOver gameOver = Ui.Fill(canvas.AddComponent<GameOver>(), ("star", 3), ("objectsToHideForFreeDrive", 2), ("carImages", 15));
		Ui.Hide(gameOver.FeedbackPanel, gameOver.freeDriveButtonsPanel, gameOver.freeDriveUnlockedPopup, gameOver.academyUnlockedPopup,
			gameOver.RateUsPanel, gameOver.levelCarUnlockedPanel, gameOver.noInternetPopup, gameOver.coinParticles, gameOver.dailyRewardBlip);
		CarUpsell upsell = new GameObject("CarUpsell").AddComponent<CarUpsell>();
		upsell.carSprites = Prefabs.ReadCatalogue().Select(car => Ui.Sprite(car._CarName)).ToList();
		Ui.Fill(upsell);
		Ui.Hide(upsell.upsellPopup, upsell.purchasedPopup, upsell.chapterUpsellPopup);
		gameOver.carUpseller = upsell;
	}
}
