// Levels 0 (the menu screens) and 1 (the loading room that opens the chosen table).
using UnityEngine;

public static partial class Scenes
{
	public const int Avatars = 4;
	public const int Stages = 2;
	public const int LevelsPerStage = 3;

	static void Menu()
	{
		Camera camera = MakeCamera("userCamera", new Vector3(0, 1, -10), Vector3.zero);
		camera.tag = "MainCamera";
		Add<AudioSource>(camera.gameObject);

		MainScreen main = MakeScreen<MainScreen>("MainScreen", "SinglePlayer", "MultiPlayer", "Settings", "SkillShots", "Supplies",
			"Achievement", "FaceBook", "RemoveAds", "GameCenter");
		main._AchievementButton = Child(main, "Achievement");
		main._RemoveAdsButton = Child(main, "RemoveAds");
		// MainScreen hides these two on start: the Game Center button stands for both, so that the
		// MultiPlayer item stays on the menu.
		main._GameCenterButton = Child(main, "GameCenter");
		main._MultiplayerButton = main._GameCenterButton;

		SinglePlayerScreen single = MakeScreen<SinglePlayerScreen>("SinglePlayerScreen", "Home", "EasyMode", "MediumMode", "HardMode", "Prev", "Next");
		single._Charecters = new GUIItemImage[Avatars];
		for (int i = 0; i < Avatars; i++)
			single._Charecters[i] = Add<GUIItemImage>(Image(single.transform, "Avatar" + (i + 1), 0.8f, 0.5f, 0.1f, 0.1f).gameObject);
		single._ArrowButton = new GUIItemButton[] { Child(single, "Prev"), Child(single, "Next") };

		MultiPlayerScreen multi = MakeScreen<MultiPlayerScreen>("MultiPlayerScreen", "Home", "GameCenter", "BlueTooth");
		multi._waiting = Host.Prefab(Text(null, "Waiting", 0.5f, 0.3f, "Waiting for the other player").gameObject);
		multi._loopRect = new Rect(0, 0, 64, 64);
		multi._loopTexture = Blank("loop");

		SettingsScreen settings = MakeScreen<SettingsScreen>("SettingsScreen", "Home", "Music_On", "Music_Off", "Sound_On", "Sound_Off",
			"Guide_On", "Guide_Off", "Tutorial_On", "Tutorial_Off");
		settings._onImage = Blank("on");
		settings._offImage = Blank("off");
		settings._musicToggle = Child(settings, "Music_Off").gameObject;
		settings._soundToggle = Child(settings, "Sound_Off").gameObject;
		settings._guidlinesOn_Off = Child(settings, "Guide_On").guiTexture;

		Texture2D alpha = Blank("alpha");
		Supplies_Screen supplies = MakeScreen<Supplies_Screen>("Supplies", "Back", "RemoveAdsValue", "RemoveAdsBG", "RoomsValue", "RoomsBG",
			"UnLockSkillShotsValue", "UnLockSkillShotsBG", "Sticks");
		supplies._alphaImage = alpha;
		supplies._removeAdsButton = Child(supplies, "RemoveAdsValue");
		supplies._removeAdsBGButton = Child(supplies, "RemoveAdsBG");
		supplies._removeAdsDollorImage = supplies._removeAdsButton.guiTexture;
		supplies._removeAdsBG = supplies._removeAdsBGButton.guiTexture;
		supplies._removeAdsText = Image(supplies.transform, "RemoveAdsText", 0.2f, 0.88f, 0.1f, 0.02f);
		supplies._roomsDollorButton = Child(supplies, "RoomsValue");
		supplies._roomsDollorButtonImage = supplies._roomsDollorButton.guiTexture;
		supplies._skillShotsPurchaseButton = Child(supplies, "UnLockSkillShotsValue");
		supplies._skillShotsBGButton = Child(supplies, "UnLockSkillShotsBG");
		supplies._skillShotsDollorImage = supplies._skillShotsPurchaseButton.guiTexture;
		supplies._skillShotsBG = supplies._skillShotsBGButton.guiTexture;
		supplies._UnlockSkillShotsText = Image(supplies.transform, "UnLockSkillShotsText", 0.2f, 0.6f, 0.1f, 0.02f);
		Add<StickUIManager>(Child(supplies, "Sticks").gameObject)._screenToLoad = "StickSelection";

		RoomsScreen rooms = MakeScreen<RoomsScreen>("RoomsScreen", "Back", "Enter_Room1", "Enter_Room2", "Enter_Room3");
		rooms._room1_ButtonManager = Child(rooms, "Enter_Room1");
		rooms._room2_ButtonManager = Child(rooms, "Enter_Room2");
		rooms._room3_ButtonManager = Child(rooms, "Enter_Room3");
		rooms._room1_guiTexture = rooms._room1_ButtonManager.guiTexture;
		rooms._room2_guiTexture = rooms._room2_ButtonManager.guiTexture;
		rooms._room3_guiTexture = rooms._room3_ButtonManager.guiTexture;
		rooms._select_Image = Blank("select");
		rooms._select_HoverImage = Blank("selectHover");
		rooms._alreadySelect_Image = Blank("selected");
		rooms._alphaImage = alpha;

		StickSelectionScreen sticks = MakeScreen<StickSelectionScreen>("StickSelection", "Back", "1x_PowerStick", "2x_PowerStick", "3x_PowerStick");
		Add<StickUIManager>(Child(sticks, "Back").gameObject)._screenToLoad = "Supplies";
		sticks._oneXpower = Child(sticks, "1x_PowerStick").guiTexture;
		sticks._twoXpower = Child(sticks, "2x_PowerStick").guiTexture;
		sticks._threeXpower = Child(sticks, "3x_PowerStick").guiTexture;
		sticks._twoX_lockGUI = Image(sticks.transform, "2x_Lock", 0.1f, 0.81f, 0.03f, 0.03f);
		sticks._threeX_lockGUI = Image(sticks.transform, "3x_Lock", 0.1f, 0.74f, 0.03f, 0.03f);
		sticks._selectionImage = Blank("stickSelected");
		sticks._normalImage = Blank("stickNormal");
		sticks._alphaImage = alpha;
		sticks._userStickMaterial = new Material();
		sticks._normalStickTexture = Blank("stick1x");
		sticks._twoXpowerStickTexture = Blank("stick2x");
		sticks._threeXpowerStickTexture = Blank("stick3x");

		LevelSelectionScreen stage = MakeScreen<LevelSelectionScreen>("Stage", "Home", "Prvs", "Next", "GoToSupplies");
		stage._totalStages = Stages;
		stage._levelPageText = Text(stage.transform, "PageText", 0.5f, 0.1f, "");
		stage._samleChampionText = Text(stage.transform, "ChampionText", 0.5f, 0.05f, "");
		stage._alphaImage = alpha;
		stage._nextImage = Blank("next");
		stage._previousImage = Blank("previous");
		stage._levelBGImages = new Texture2D[Stages];
		for (int i = 0; i < Stages; i++)
			stage._levelBGImages[i] = Blank("stageBG" + (i + 1));
		stage._nextButton = Child(stage, "Next");
		stage._previousButton = Child(stage, "Prvs");
		stage._nextButtonImage = stage._nextButton.guiTexture;
		stage._previousButtonImage = stage._previousButton.guiTexture;
		stage._levelsBG = Image(stage.transform, "LevelsBG", 0.5f, 0.5f, 0f, 0f);
		stage._setStars = new SetStars[LevelsPerStage];
		for (int i = 0; i < LevelsPerStage; i++)
		{
			GUIItemButton level = Button(stage.transform, "Level_" + (i + 1), 5 + i);
			SetStars stars = Add<SetStars>(level.gameObject);
			stars._myLevelButton = level;
			stars._stars = new GUITexture[3];
			for (int s = 0; s < 3; s++)
				stars._stars[s] = Image(level.transform, "Star" + (s + 1), 0f, 0f, 0f, 0f);
			stars._lockGUITexture = Image(level.transform, "Lock", 0f, 0f, 0f, 0f);
			stars._enableStar = Blank("star");
			stars._disableStar = Blank("noStar");
			stars._lockImage = Blank("lock");
			stars._alphaImage = alpha;
			stars._hoverOnLockImage = Blank("lockedHover");
			stars._hoverUnlockImage = Blank("unlockedHover");
			stage._setStars[i] = stars;
		}

		Screens("Loading", Add<LoadingGUIItemsManager>(new GameObject("Loading")), main, single, multi, settings, supplies, rooms, sticks,
			stage, InitialScreenPrefab());
	}

	// The skill-shot intro: stage, level and the shots for each star of every stage_level.
	static InitialScreen InitialScreenPrefab()
	{
		InitialScreen initial = MakeScreen<InitialScreen>("InitialScreen", "Let's Play");
		initial._stage_text = Text(initial.transform, "StageText", 0.5f, 0.7f, "");
		initial._level_text = Text(initial.transform, "LevelText", 0.5f, 0.65f, "");
		initial._star_1_text = Text(initial.transform, "Star1Text", 0.5f, 0.55f, "");
		initial._star_2_text = Text(initial.transform, "Star2Text", 0.5f, 0.5f, "");
		initial._star_3_text = Text(initial.transform, "Star3Text", 0.5f, 0.45f, "");
		initial._stage_levels = new StarsAndShotsInfo[Stages * LevelsPerStage];
		for (int i = 0; i < initial._stage_levels.Length; i++)
		{
			LevelInfo level = SkillLevel(i);
			initial._stage_levels[i] = new StarsAndShotsInfo { stage_level = level._name, _shotsFor1Star = level._shotsFor1Star,
				_shotsFor2Star = level._shotsFor2Star, _shotsFor3Star = level._shotsFor3Star };
		}
		return initial;
	}

	// Skill-shot level i: stage i / LevelsPerStage + 1; the balls are added by the skill-shot tables.
	public static LevelInfo SkillLevel(int i)
	{
		int stage = i / LevelsPerStage + 1, level = i % LevelsPerStage + 1;
		return new LevelInfo
		{
			_name = stage + "_" + level, _cuePosition = new Vector3(-3f, 0.5f, -12f), _ballsToSink = 1 + i % 2,
			_shotsLimit = 5 + level, _shotsFor3Star = 2 + level, _shotsFor2Star = 3 + level, _shotsFor1Star = 4 + level,
			_isTimeBased = level == 2, _timeLimit = level == 2 ? 30f : 0f, _isLastLevel = level == LevelsPerStage
		};
	}

	static void LoadingRoom()
	{
		Add<TempScene>(new GameObject("TempScene")).loadImage = Blank("loading");
		TagLineManager tags = Add<TagLineManager>(new GameObject("TagLineManager"));
		tags._deviceOrientation = TagLineManager._orientation.LANDSCAPE;
		tags._rect = new Rect(100, 300, 570, 100);
		tags._authorRect = new Rect(400, 180, 270, 40);
		tags._style = new GUIStyle { fontSize = 20 };
		tags._authorStyle = new GUIStyle { fontSize = 14 };
		tags._catogoriesForTagLine = new Category[]
		{
			new Category { _name = "Practice", _lines = new _Lines[] {
				new _Lines { _tagLine = "Practice makes the shot.", _author = "Club saying" },
				new _Lines { _tagLine = "Chalk up before every stroke.", _author = "Club saying" } } },
			new Category { _name = "Patience", _lines = new _Lines[] {
				new _Lines { _tagLine = "Play the table, not the opponent.", _author = "Club saying" },
				new _Lines { _tagLine = "The safe shot wins the long game.", _author = "Club saying" } } },
			new Category { _name = "Nerve", _lines = new _Lines[] {
				new _Lines { _tagLine = "Call your pocket and mean it.", _author = "Club saying" } } }
		};
		tags._guiTexture = Image(null, "Avatar", 0.2f, 0.5f, 0.2f, 0.3f);
		tags._texture = new Texture[Avatars];
		for (int i = 0; i < Avatars; i++)
			tags._texture[i] = Blank("avatar" + (i + 1));
	}
}
