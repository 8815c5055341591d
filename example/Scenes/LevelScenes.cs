// The level scenes' objects, as the game's scene files hold them: the City with its road signs,
// the levels, the HUD and the railway crossing.
using UnityEngine;

public static class LevelScenes
{
	public static void Register()
	{
		Host.Scene("City", City);
		Host.Scene("Level_1_*", Level);
		Host.Scene("Level_0_Freedrive", Level);
		Host.Scene("HUD", Hud);
		Host.Scene("RailwayCrossing", RailwayCrossing);
	}

	static GameObject Zone<T>(string name, Transform parent = null) where T : MonoBehaviour
	{
		GameObject zone = new GameObject(name, typeof(Collider), typeof(T));
		zone.GetComponent<Collider>().isTrigger = true;
		if (parent != null) zone.transform.SetParent(parent);
		return zone;
	}

	static Transform Child(string name, Transform parent)
	{
		Transform child = new GameObject(name).transform;
		child.SetParent(parent);
		return child;
	}

	/// <summary>
	/// The city: the main camera, the traffic, and one zone of each road rule. The names are the
	/// ones to type after enter, stay and exit.
	/// </summary>
	static void City(string scene)
	{
		GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(CarCameras), typeof(AmplifyColorEffect));
		camera.tag = "MainCamera";
		Ui.Fill(camera.AddComponent<CameraEffect>());
		new GameObject("iTSManager");
		new GameObject("TrafficCarsContainer");
		Transform signs = new GameObject("RoadSigns", typeof(RoadSigns), typeof(SceneMode)).transform;
		Child("SpeedColliders", signs).gameObject.AddComponent<SpeedCollider>();

		// Stop and yield signs reward a stop once; the pair StopLine/Stopper takes a life from a car
		// that reaches the stopper without stopping at the line.
		Zone<StopSign>("StopSign", Child("StopSignArea", signs));
		Zone<StopSign>("YieldSign", Child("YieldSignArea", signs)).GetComponent<StopSign>().isYieldStopSign = true;
		GameObject stopLine = Zone<StopSign1>("StopLine", signs);
		Zone<StopSign1>("Stopper", stopLine.transform).GetComponent<StopSign1>().isStopper = true;

		Zone<SpeedLimits>("SpeedLimit", signs);
		MinSpeedLimit min = Zone<MinSpeedLimit>("MinSpeedLimit", signs).GetComponent<MinSpeedLimit>();
		min.isMinSpeedLimit = true;
		min.speedLimit = 30;
		MinSpeedLimit max = Zone<MinSpeedLimit>("MaxSpeedLimit", signs).GetComponent<MinSpeedLimit>();
		max.isMaxSpeedLimit = true;
		max.speedLimit = 60;

		// One way: entering by OneWayEntrance first is the right way in.
		GameObject oneWay = Zone<OneWay>("OneWay", signs);
		Zone<OneWay>("OneWayEntrance", oneWay.transform).GetComponent<OneWay>().isTrigger = true;
		// No left turn: a car that came through TurnDetector (and not out by TurnExit) and enters
		// NoLeftTurn loses a life.
		GameObject detector = Zone<TurnRestriction>("TurnDetector", signs);
		detector.GetComponent<TurnRestriction>().isDetector = true;
		Zone<TurnRestriction>("TurnExit", detector.transform).GetComponent<TurnRestriction>().isExitArea = true;
		OneWay noTurn = Zone<OneWay>("NoLeftTurn", signs).GetComponent<OneWay>();
		noTurn.isTurnRestriction = true;
		noTurn.myTurnDetector = detector.GetComponent<TurnRestriction>();
		Zone<UTurn>("NoUTurn", signs);

		// Crossroad: the side it comes in by, then the crossroad, then the side it leaves by.
		GameObject crossroad = Zone<BlinkerReward>("Crossroad", signs);
		TurnSubColliders left = Zone<TurnSubColliders>("CrossroadLeft", crossroad.transform).GetComponent<TurnSubColliders>();
		TurnSubColliders right = Zone<TurnSubColliders>("CrossroadRight", crossroad.transform).GetComponent<TurnSubColliders>();
		TurnSubColliders straight = Zone<TurnSubColliders>("CrossroadStraight", crossroad.transform).GetComponent<TurnSubColliders>();
		foreach (TurnSubColliders side in new[] { left, right, straight })
		{
			side.leftSide = left;
			side.rightSide = right;
			side.straightSide = straight;
		}

		Zone<SkidSign>("SkidZone", signs);

		GameObject pedestrian = new GameObject("Pedestrian", typeof(Collider), typeof(Animator), typeof(PedestrianRoadSign), typeof(MoveForward), typeof(SmartPedestrian));
		pedestrian.transform.SetParent(signs);
		pedestrian.GetComponent<MoveForward>().enabled = false;
		pedestrian.GetComponent<SmartPedestrian>().enabled = false;
		Zone<PedestrianTrigger>("PedestrianCrossing", signs).GetComponent<PedestrianTrigger>().myPedestrian = pedestrian.GetComponent<PedestrianRoadSign>();

		Zone<CattleMove>("CattleCrossing", signs);
		GameObject cow = new GameObject("Cow", typeof(Animator), typeof(Cattle));
		cow.transform.SetParent(signs);
		cow.GetComponent<Cattle>().myAnimator = cow.GetComponent<Animator>();

		Zone<SeamlessLevelManager>("CityStreaming", signs).GetComponent<SeamlessLevelManager>().createCity = true;
	}

	/// <summary>
	/// A level (Level_1_N, or Level_0_Freedrive): the GameManager with its level numbers, two
	/// parking spots (the second shown once the first is cleared), the car slot, the compass and
	/// the arrow; a level also has its intro pages, and levels 5, 15, 25, ... are 60-second time trials
	/// that go on in a second car.
	/// </summary>
	static void Level(string scene)
	{
		bool free = scene == "Level_0_Freedrive";
		int number = free ? 0 : int.Parse(scene.Substring("Level_1_".Length));
		GameObject root = new GameObject("GameManager", typeof(AudioSource));
		GameManager manager = root.AddComponent<GameManager>();
		manager.isFreeMode = free;
		manager.thisLevelNumber = number;
		manager.nextLevelNumber = free ? 0 : number + 1;
		manager.CompanionSelect = new GameManager.characterSlect();

		manager.levelEndPopup = Ui.Element("LevelEndPopup", root.transform);
		Ui.Fill(manager.levelEndPopup.AddComponent<LevelStartDialoguePopup>());
		Ui.Fill(manager.levelEndPopup.AddComponent<DynamicIcons>());
		Ui.Hide(manager.levelEndPopup);

		manager.allParkings = new MainParker[2];
		for (int i = 0; i < 2; i++)
		{
			manager.allParkings[i] = Zone<MainParker>("ParkingSpot" + i).GetComponent<MainParker>();
			manager.allParkings[i].parkingNumber = i;
			manager.allParkings[i].transform.position = new Vector3(0, 0, 100 * (i + 1));
		}
		Ui.Hide(manager.allParkings[1].gameObject);

		AllCarsContainer cars = new GameObject("AllCarsContainer").AddComponent<AllCarsContainer>();
		cars.allCars = new[] { new GameObject("CarSlot0") };
		cars.allCars[0].transform.SetParent(cars.transform);
		manager.arrow = new GameObject("Arrow").transform;
		manager.pointercompass = new GameObject("Compass", typeof(Compass));

		if (free) return;
		InGameIntro intro = new GameObject("InGameIntro").AddComponent<InGameIntro>();
		intro.levelIntroTexts = GameConstants.CrazyCharacterDialogue1;
		Ui.Fill(intro, ("allPages", 2), ("characterImages", 4));
		if (number % 10 == 5)
		{
			manager.isTimetrial = true;
			manager.maxTimeInSeconds = 60;
			manager.tt = new GameObject("TimeTrail").AddComponent<TimeTrail>();
			manager.tt.cars = new GameObject[2];
			for (int i = 0; i < 2; i++)
			{
				manager.tt.cars[i] = (GameObject)Object.Instantiate(Resources.Load("CarsPrefab/" + new[] { "Sedan", "CopCar" }[i]), Vector3.zero, Quaternion.identity);
				manager.tt.cars[i].transform.SetParent(manager.tt.transform);
				Ui.Hide(manager.tt.cars[i]);
			}
		}
	}

	/// <summary>The HUD over a level: UIManager with the steering wheel, GamePlay and LevelEnd.</summary>
	static void Hud(string scene)
	{
		GameObject hud = new GameObject("HUD");
		UIManager ui = Ui.Fill(hud.AddComponent<UIManager>(), ("stars", 3));
		ui.steering = ui.steeringWheel.AddComponent<Steering>();
		Ui.Nest(ui.notificationPanel, ui.notificationText);
		Ui.Nest(ui.rewardPenaltyPanel, ui.rewardPenaltyText);
		Ui.Nest(ui.livesLostPanel, ui.livesLostText);
		Ui.Nest(ui.revivePanel, ui.revivePopupText, ui.reviveCoinsText, ui.reviveVideoButton.transform);
		Ui.Hide(ui.notificationPanel, ui.rewardPenaltyPanel, ui.livesLostPanel, ui.goodText, ui.revivePanel);

		GamePlay gamePlay = Ui.Fill(hud.AddComponent<GamePlay>());
		Ui.Hide(gamePlay.pauseScreenPanel);
		LevelEnd levelEnd = Ui.Fill(hud.AddComponent<LevelEnd>());
		foreach (string text in new[] { "Title", "Subtitle", "Icon", "Reason" })
			Ui.Element(text, levelEnd.loseScreen.transform);
		Ui.Hide(levelEnd.loseScreen);

	}

	/// <summary>The railway crossing of levels 40 and 42: its trigger, the two gates and the train.</summary>
	static void RailwayCrossing(string scene)
	{
		Train_Trigger trigger = Zone<Train_Trigger>("RailwayTrigger").GetComponent<Train_Trigger>();
		trigger.allTrainAnimators = new Animator[2];
		for (int i = 0; i < 2; i++)
		{
			trigger.allTrainAnimators[i] = new GameObject("Gate" + i).AddComponent<Animator>();
			trigger.allTrainAnimators[i].enabled = false;
		}
		trigger.trainObject = new GameObject("Train");
		Ui.Hide(trigger.trainObject);
	}
}
