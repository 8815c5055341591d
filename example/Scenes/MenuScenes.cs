// The menu scenes' objects, as the game's scene files hold them: the boot scene Main and the menus
// up to the start of a level.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class MenuScenes
{
	const int MapLocations = 10;
	const int MapVisibleLevels = 6;

	public static void Register()
	{
		Host.Scene("Main", Boot);
		Host.Scene("Intro", IntroScene);
		Host.Scene("ChapterSelect", ChapterSelectScene);
		Host.Scene("LevelSelectLicenseTest", LevelSelectScene);
		Host.Scene("LevelSelect", LevelSelectScene);
		Host.Scene("LevelSelectFreeDrive", LevelSelectScene);
		Host.Scene("Loading", scene => Ui.Fill(new GameObject("Loader").AddComponent<Loader>()));
		Host.Scene("CrazyTutorial", scene => new GameObject("CrazyTutorial", typeof(CrazyTutorial)));
	}

	/// <summary>
	/// Boot: MainController, one persistent object with the constants, the car catalogue and the
	/// game-data loader, and the persistent managers.
	/// </summary>
	static void Boot(string scene)
	{
		new GameObject("MainController", typeof(MainController));
		GameObject constants = new GameObject("GameConstants", typeof(GameConstants), typeof(RALVENIXGameConstants), typeof(GameDataLoader));
		constants.AddComponent<CarProperties>().Cars = Prefabs.ReadCatalogue();
		AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
		audio.music = audio.gameObject.AddComponent<AudioSource>();
		audio.sound = audio.gameObject.AddComponent<AudioSource>();
		Ui.Fill(audio, ("BGAudio", 2));
		new GameObject("DateMaster", typeof(DateMaster));
		new GameObject("PNSManager", typeof(PNSManager));
		new GameObject("LevelDataManager", typeof(LevelDataManager));
	}

	/// <summary>Intro: the title screen, the instructor choice open over it (no tick yet), the exit popup hidden.</summary>
	static void IntroScene(string scene)
	{
		Intro intro = new GameObject("Intro").AddComponent<Intro>();
		SelectInstructor instructor = Ui.Element("CharacterSelectPanel", intro.transform).AddComponent<SelectInstructor>();
		intro.CharacterSelectPanel = instructor.gameObject;
		Ui.Hide(Ui.Fill(instructor, ("Chosen_CharacterTick", 4)).Chosen_CharacterTick);
		Ui.Hide(Ui.Fill(intro).exitGamePanel);
	}

	/// <summary>ChapterSelect: the welcome screen and every popup start hidden, each popup holding what it shows.</summary>
	static void ChapterSelectScene(string scene)
	{
		ChapterSelect chapters = Ui.Fill(new GameObject("ChapterSelect").AddComponent<ChapterSelect>(), ("welcomeScreens", 1));
		Ui.Nest(chapters.chapterLockedPopup, chapters.chapterLockText, chapters.chapterLockInfoText, chapters.chapterLockPopupIcon, chapters.chapterLockBuyCoinsBtn.transform, chapters.chapterLockUnlockNowbtn.transform);
		Ui.Nest(chapters.chapterUnlockedPopup, chapters.chapterUnlockedInfoText, chapters.chapterUnlockedPopupIcon);
		Ui.Hide(chapters.welcomeScreens);
		Ui.Hide(chapters.permissionPopup, chapters.chapterLockedPopup, chapters.chapterUnlockedPopup, chapters.noInternetPopup);
	}

	/// <summary>DynamicIcons with an icon sprite for each catalogue car and an icon object for each passenger.</summary>
	internal static void Icons(GameObject holder)
	{
		DynamicIcons icons = Ui.Fill(holder.AddComponent<DynamicIcons>());
		icons.allCarIcons = Prefabs.ReadCatalogue().Select(car => Ui.Sprite("icon" + car._CarName)).ToList();
		icons.allCharacterIcons = GameConstants.CrazyCharacter.Distinct().Select(who => Ui.Element("icon" + who, holder.transform)).ToList();
	}

	/// <summary>
	/// The three level-select scenes: LevelSelect with its popups hidden. The License one has the level
	/// popup's dialogue, icons and character blip, and the map with a blip a level; the Academy one has
	/// a LevelStatus button a level.
	/// </summary>
	static void LevelSelectScene(string scene)
	{
		LevelSelect select = new GameObject("LevelSelect").AddComponent<LevelSelect>();
		select.levelStartPopup = Ui.Element("levelStartPopup", select.transform);
		for (int i = 0; i < select.levelStartPopupButtons.Length; i++)
			select.levelStartPopupButtons[i] = Ui.Element("levelStartPopupButtons" + i, select.levelStartPopup.transform);
		select.levelStartDialogue = Ui.Fill(Ui.Element("LevelStartDialoguePopup", select.levelStartPopup.transform).AddComponent<LevelStartDialoguePopup>());
		Ui.Fill(select);
		Ui.Hide(select.levelStartPopup, select.noInternetPopup, select.noCoinsPopup, select.carPurchasedPopup, select.CarUnlockBlip);
		if (scene == "LevelSelectLicenseTest")
		{
			Icons(select.levelStartPopup);
			List<Sprite> blipIcons = GameConstants.CrazyCharacter.Distinct().Select(who => Ui.Sprite("blip_" + who.ToLower())).ToList();
			Ui.Element("Character", select.levelStartPopup.transform).AddComponent<DynamicBlips>().allBlipIcons = blipIcons;
			GameMap map = new GameObject("GameMap").AddComponent<GameMap>();
			map.maxVisibleLevels = MapVisibleLevels;
			map.viewportContent = Ui.Element("viewportContent", map.transform).GetComponent<RectTransform>();
			for (int i = 0; i < MapLocations; i++)
			{
				RectTransform location = Ui.Element("location" + i, map.viewportContent).GetComponent<RectTransform>();
				location.position = new Vector3(100 + i % 5 * 200, 100 + i / 5 * 300, 0);
				map.allBlipLocations.Add(location);
				map.isLocationOccupied.Add(false);
			}
			for (int n = 1; n <= GameConstants.LevelCount; n++)
			{
				GameObject blip = Ui.Element(n.ToString(), map.viewportContent);
				blip.AddComponent<DynamicBlips>().allBlipIcons = blipIcons;
				map.allLevelBlips.Add(blip);
			}
		}
		else if (scene == "LevelSelect")
		{
			Transform levels = new GameObject("Levels").transform;
			for (int n = 1; n <= GameConstants.LevelCount; n++)
			{
				GameObject button = Ui.Element("Level" + n, levels);
				button.AddComponent<Animator>();
				LevelStatus status = button.AddComponent<LevelStatus>();
				status.LockImg = Ui.Element("lock", button.transform);
				Ui.Fill(status, ("star", 3));
			}
		}
	}
}
