// The pool table of levels 2 and 5 (single player against the computer), with the panels and
// messages that the rules instantiate.
using UnityEngine;

public static partial class Scenes
{
	public const float BallY = -0.4905274f;
	public const int DragLayer = 11;

	// The balls of a table: allballs[0..14] are the balls "1".."15" under "otherballs", allballs[15] the cue ball.
	public class Table
	{
		public GameObject[] allballs = new GameObject[16];
		public GameObject whiteball, stickPivot, userStick, stickMesh;
		public Camera userCamera, topCamera;
		public Transform[] holes = new Transform[6], planes;
		public BoxCollider boundry;
	}

	public static Table BuildTable(bool rack)
	{
		Table t = new Table();
		t.userCamera = MakeCamera("userCamera", new Vector3(-3, 3.6f, -24), new Vector3(20, 0, 0));
		t.userCamera.tag = "MainCamera";
		// Looking down with screen x along -z and screen y along +x, the axes the scripts map drags to.
		t.topCamera = MakeCamera("topCamera", new Vector3(-3, 40, -0.5f), new Vector3(90, 90, 0));
		t.topCamera.enabled = false;
		Obj("CentereToGo", null).transform.position = new Vector3(-3, -3, -0.5f);

		GameObject table = Obj("Snooker_table", null);
		Add<BoxCollider>(table).size = new Vector3(20, 0.1f, 38);
		table.transform.position = new Vector3(-3, -3, -0.5f);
		// The balls rest on the cloth: its top is 0.49 under their centres, within the 0.5 that the computer casts down.
		GameObject cloth = Obj("base", null);
		cloth.transform.position = new Vector3(-3, BallY - 0.59f, -0.5f);
		Add<BoxCollider>(cloth).size = new Vector3(17, 0.2f, 34);
		t.boundry = Add<BoxCollider>(Obj("Boundry", null));
		t.boundry.size = new Vector3(17, 2, 34);
		t.boundry.isTrigger = true;
		t.boundry.enabled = false;

		Vector3[] cushions = { new Vector3(-11.6f, BallY, -0.5f), new Vector3(5.6f, BallY, -0.5f), new Vector3(-3, BallY, -17.3f), new Vector3(-3, BallY, 16.3f) };
		for (int i = 0; i < 4; i++)
		{
			GameObject board = Obj("Cushion" + (i + 1), null);
			board.tag = "board";
			board.transform.position = cushions[i];
			Add<BoxCollider>(board).size = i < 2 ? new Vector3(1, 1, 31) : new Vector3(15, 1, 1);
		}
		Vector3[] pockets = { new Vector3(-11.6f, BallY, -17.3f), new Vector3(5.6f, BallY, -17.3f), new Vector3(-12.1f, BallY, -0.5f),
			new Vector3(6.1f, BallY, -0.5f), new Vector3(-11.6f, BallY, 16.3f), new Vector3(5.6f, BallY, 16.3f) };
		for (int i = 0; i < 6; i++)
		{
			GameObject hole = Obj("Hole" + (i + 1), null);
			hole.tag = "Hole";
			hole.transform.position = pockets[i];
			Add<SphereCollider>(hole).radius = 1.2f;
			t.holes[i] = hole.transform;
		}

		t.whiteball = Ball("whiteball", null, new Vector3(-3, BallY, -13));
		t.whiteball.tag = "Wball";
		GameObject others = Obj("otherballs", null);
		GameObject shadows = Obj("shadows", null);
		int[] order = { 1, 9, 2, 10, 8, 3, 11, 4, 12, 5, 13, 6, 14, 7, 15 };
		int n = 0;
		for (int row = 0; row < (rack ? 5 : 0); row++)
			for (int i = 0; i <= row; i++, n++)
			{
				int number = order[n];
				GameObject ball = Ball(number.ToString(), others.transform, new Vector3(-3 + (i - row / 2f) * 1.01f, BallY, 6 + row * 0.88f));
				ball.tag = number == 8 ? "8Ball" : "ball";
				t.allballs[number - 1] = ball;
			}
		t.allballs[15] = t.whiteball;
		foreach (GameObject ball in t.allballs)
			if (ball != null)
				Obj("shadow" + ball.name, shadows.transform);

		t.stickPivot = Obj("Stick_pivotcenter", null);
		t.userStick = Obj("User_stick", t.stickPivot.transform);
		t.stickMesh = Obj("stick", t.userStick.transform);
		Add<Renderer>(t.stickMesh).material = new Material();
		Obj("StartPoint", t.userStick.transform);
		Obj("EndPoint", t.userStick.transform);
		Obj("hiddenpoint", null);
		// The drag planes that follow the stick, just above the balls: pulling on the middle one
		// draws the stick back, the side planes are left alone; elsewhere a drag aims.
		t.planes = new Transform[3];
		string[] planes = { "midPlane", "leftPlane", "rightPlane" };
		float[] scale = { 0.002f, 0.014f, 0.014f }, side = { 0, -8, 8 };
		for (int i = 0; i < 3; i++)
		{
			GameObject plane = Obj(planes[i], t.stickPivot.transform);
			plane.layer = DragLayer;
			plane.tag = i == 0 ? "Untagged" : "SidePlane";
			plane.transform.localPosition = new Vector3(side[i], 0.6f, -5.5f);
			plane.transform.localScale = new Vector3(scale[i], 1, 1);
			Add<BoxCollider>(plane).size = new Vector3(1000, 0.01f, 10);
			t.planes[i] = plane.transform;
		}
		return t;
	}

	static GameObject Ball(string name, Transform parent, Vector3 position)
	{
		GameObject ball = Obj(name, parent);
		ball.transform.position = position;
		Add<Rigidbody>(ball).mass = 0.5f;
		Add<SphereCollider>(ball).material = new PhysicMaterial();
		Add<Renderer>(ball).material = new Material { mainTexture = Blank("ball" + name) };
		return ball;
	}

	static Renderer Line(string name)
	{
		GameObject g = Obj(name, null);
		g.transform.position = new Vector3(100, 100, 100);
		return Add<Renderer>(g);
	}

	// A panel item in the 768 x 576 layout of UnPauseItems: type 0 is a button, 1 an image, 2 a banner that slides through.
	public static SinglePlayerGUIItems PanelItem(string name, int type, float x, float y, float w, float h, params SinglePlayerGUIItems[] children)
	{
		Texture2D texture = Blank(name);
		Rect r = new Rect(x, y, w, h);
		return new SinglePlayerGUIItems { itemName = name, type = type, rect = type == 2 ? new Rect(800, y, w, h) : r, destRect = r,
			removeRect = new Rect(x, -200, w, h), normalImage = texture, onPressImage = texture, imageToDraw = texture,
			animationSpeed = 400, _arrGUIChildItems = children, charImage = new Texture[0] };
	}

	static SinglePlayerGUIItems Portrait(string name, float x, float y)
	{
		SinglePlayerGUIItems item = PanelItem(name, 1, x, y, 80, 80);
		item.charImage = new Texture[Avatars + 1];
		for (int i = 0; i <= Avatars; i++)
			item.charImage[i] = Blank("avatar" + (i + 1));
		return item;
	}

	public static GameObject Panel(string name, eScreenType type, params SinglePlayerGUIItems[] items)
	{
		GameObject g = new GameObject(name);
		UnPauseItems panel = Add<UnPauseItems>(g);
		panel._ScreenType = type;
		panel.item = items;
		return Host.Prefab(g);
	}

	static GameObject Message(string name, GameObject onRemove)
	{
		GameObject g = new GameObject(name);
		AnimatedMessage message = Add<AnimatedMessage>(g);
		message.messageImage = Blank(name);
		message.rect = new Rect(1100, 300, 400, 100);
		message.destRect = new Rect(312, 300, 400, 100);
		message.removeRect = new Rect(-500, 300, 400, 100);
		message.onRemoveLoad = onRemove;
		return Host.Prefab(g);
	}

	static GameObject Hand(string name, float y, float destY, GameObject next)
	{
		GameObject g = new GameObject(name);
		TuTorial hand = Add<TuTorial>(g);
		hand.hand = Blank(name);
		hand.rect = new Rect(300, y, 100, 100);
		hand.destRect = new Rect(100, destY, 100, 100);
		hand.removeRect = new Rect(600, y, 100, 100);
		hand.removeTime = 3;
		hand.loadAnother = next;
		return Host.Prefab(g);
	}

	public static GameObject[] Panels()
	{
		return new GameObject[]
		{
			Panel("UnpausePanel", eScreenType.GAMEPLAY, PanelItem("Pause", 0, 10, 10, 60, 60), PanelItem("SwitchCamera", 0, 698, 10, 60, 60)),
			Panel("PausePanel", eScreenType.PAUSE, PanelItem("Resume", 0, 300, 150, 168, 50), PanelItem("Retry", 0, 300, 220, 168, 50),
				PanelItem("Home", 0, 300, 290, 168, 50), PanelItem("PauseBG", 1, 250, 100, 268, 300), Portrait("PauseAvatar", 344, 30)),
			Panel("ConfirmPanel", eScreenType.CONFIRM, PanelItem("Confirm", 0, 600, 480, 150, 60)),
			Panel("YouWon", eScreenType.GAMEOVER, PanelItem("Retry", 0, 220, 400, 150, 50), PanelItem("Home", 0, 400, 400, 150, 50),
				PanelItem("YouWonTitle", 1, 234, 100, 300, 80), Portrait("WinnerAvatar", 344, 250)),
			Panel("YouLost", eScreenType.GAMEOVER, PanelItem("Retry", 0, 220, 400, 150, 50), PanelItem("Home", 0, 400, 400, 150, 50),
				PanelItem("YouLostTitle", 1, 234, 100, 300, 80), Portrait("WinnerAvatar", 344, 250)),
		};
	}

	// Sets public fields by name: the single-player, two-device and skill-shot scripts of the
	// stick and of the camera play name them alike.
	static void SetFields(object target, params object[] namesAndValues)
	{
		for (int i = 0; i < namesAndValues.Length; i += 2)
			target.GetType().GetField((string)namesAndValues[i]).SetValue(target, namesAndValues[i + 1]);
	}

	// The camera play after each shot (gameplay or GamePlayArcade).
	static void WirePlay(Component play, Table t, Component user, GameObject[] balls)
	{
		SetFields(play, "stick", t.stickPivot, "maincamera", t.userCamera.gameObject, "topCamera", t.topCamera.gameObject,
			"whiteball", t.whiteball, "allballs", balls, "userControl", user, "table", GameObject.Find("Snooker_table").transform,
			"distance", 20f, "camFwdspeed", 1f, "ball_Material", new PhysicMaterial());
	}

	// The stick (UserControl or UserControl2): off until the cue ball is placed, with its guide
	// lines, spin control, drag planes, arrow colours and tutorial hands.
	static void WireStick(Behaviour user, Table t, Component play, System.Type colourManager)
	{
		user.enabled = false;
		Component colours = Obj("ArrowColorManager", null).AddComponent(colourManager);
		Color[] arrowColors = new Color[15];
		for (int i = 0; i < 15; i++)
			arrowColors[i] = new Color((i + 1) / 15f, 1 - (i + 1) / 15f, 0.5f);
		SetFields(colours, "_arrowColor", arrowColors);
		SetFields(user, "control", play, "ignoreLayer", (LayerMask)~(1 << 2), "boundryCollider", t.boundry,
			"whiteTexture", Blank("spinBall"), "redTexture", Blank("spinDot"), "testBall", Line("testBall").gameObject,
			"line", Line("line").transform, "line2", Line("line2").transform, "mainLine", Line("mainLine").transform,
			"mainLineRenderer", Add<LineRenderer>(Obj("MainLineRenderer", null)), "secondLineRenderer", Add<LineRenderer>(Obj("SecondLineRenderer", null)),
			"mainStickParent", t.stickPivot.transform, "midPlane", t.planes[0], "leftPlane", t.planes[1], "rightPlane", t.planes[2],
			"style", new GUIStyle(), "_arrowColorManager", colours, "horizontalHand", Hand("RightToLeftHand", 300, 300, null));
	}

	static void SinglePlayerTable()
	{
		Table t = BuildTable(true);
		GameObject control = Obj("1AGameControl", null);
		GameControl game = Add<GameControl>(control);
		SinglePlayerUIHandler ui = Add<SinglePlayerUIHandler>(control);
		game.bgaudio = Add<AudioSource>(control);
		gameplay play = Add<gameplay>(control);
		CheckVelocity check = Add<CheckVelocity>(control);
		UserControl user = Add<UserControl>(t.userStick);
		AI ai = Add<AI>(t.whiteball);
		GameObject aiStickObject = Obj("AIStick", null);
		aiStickObject.transform.position = new Vector3(0, 0, -100);
		AIStick aiStick = Add<AIStick>(aiStickObject);

		foreach (GameObject ball in t.allballs)
		{
			ball_fixposscript fix = Add<ball_fixposscript>(ball);
			fix.gamec = game;
			fix.gamecontrol = control.transform;
			fix.shadowPlane = GameObject.Find("shadows/shadow" + ball.name).transform;
			fix.ball8 = t.allballs[7];
			boundrycollision bounce = Add<boundrycollision>(ball);
			bounce.gamecontrol = game;
			bounce.audioS = Add<AudioSource>(ball);
			bounce.mainCam = t.userCamera;
			bounce.topCam = t.topCamera;
			bounce.aiScript = ai;
			bounce.myCollider = ball.GetComponent<SphereCollider>();
		}
		for (int i = 0; i < 6; i++)
		{
			GameObject mouth = Obj("Mouth" + (i + 1), t.holes[i]);
			mouth.transform.localPosition = Vector3.zero;
			Add<SphereCollider>(mouth).isTrigger = true;
			HoleScripAI hole = Add<HoleScripAI>(mouth);
			hole.backHole = t.holes[i];
			hole.gameControl = game;
		}

		game.allballs = t.allballs;
		game.gamePlay = play;
		game.usercontrol = user;
		game.aistick = aiStick;
		game.ai = ai;
		game.HsBreak = new int[15];
		game.Ball_FixPos = t.whiteball.GetComponent<ball_fixposscript>();
		game.user_stick = t.userStick;
		game.stick = t.stickMesh;
		game.mainCam = t.userCamera;
		game.cam = t.topCamera;
		game.uiHandler = ui;
		game.style = new GUIStyle();
		GameObject[] panels = Panels();
		game.unpausePanel = panels[0];
		game.youWon = panels[3];
		game.youLost = panels[4];
		game.userChance = Panel("UserChance", eScreenType.NONE, PanelItem("YourTurn", 2, 250, 250, 268, 60, Portrait("UserAvatar", 0, 0)));
		game.cmpChance = Panel("aiChance", eScreenType.NONE, PanelItem("ComputerTurn", 2, 250, 250, 268, 60, Portrait("ComputerAvatar", 0, 0)));
		game.foul = Message("Foul", null);
		game.youAreSolid = Message("YouAreSolid", null);
		game.youAreStrep = Message("YouAreStripe", null);
		game.solidBall = Panel("SolidBall", eScreenType.NONE, PanelItem("SolidBalls", 1, 10, 500, 300, 40));
		game.strepBall = Panel("StrepBall", eScreenType.NONE, PanelItem("StripeBalls", 1, 10, 500, 300, 40));
		game.solidBall.tag = game.strepBall.tag = "BallPanel";
		game.achievment = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			GameObject g = new GameObject("Achievement" + i);
			AchievmentMessages a = Add<AchievmentMessages>(g);
			a.textToShow = "Achievement " + (i + 1);
			a.bgImage = Blank("achievementBG");
			a.rect = a.bgRect = new Rect(234, -100, 300, 80);
			a.destRect = a.bgDestRect = new Rect(234, 20, 300, 80);
			a.removeRect = a.bgremoveRect = new Rect(234, -100, 300, 80);
			a.removeTime = 1;
			a.style = new GUIStyle { fontSize = 14 };
			a.style2 = new GUIStyle();
			game.achievment[i] = Host.Prefab(g);
		}
		GameObject replaced = new GameObject("ReplacedBall");
		Add<ReplacedBall2>(replaced);
		Add<Renderer>(replaced).material = new Material();
		game.replacedBall = Host.Prefab(replaced);

		ui.gameControl = game;
		ui.unpausePanel = panels[0];
		ui.pausePanel = panels[1];
		ui.confirmPanel = panels[2];
		ui.ballInHand = Message("BallInHand", null);
		ui.cam = t.topCamera;
		ui.mainCam = t.userCamera;
		ui.style = new GUIStyle();

		WirePlay(play, t, user, t.allballs);
		play.fixedheight = game.Ball_FixPos;

		check.ai = ai;
		check.allballs = t.allballs;

		ai.Holes = t.holes;
		ai.diameter = 1;
		ai.accuracy = 0.05f;
		ai.AIStick = aiStickObject.transform;
		ai.sickmove = aiStick;
		ai.AIEmpty = Obj("AIEmpty", null).transform;
		ai.gamec = game;
		ai.AiBall = new Transform[8];
		ai.AIBall = new GameObject[8];
		// Set in the inspector; GameControl refills them when the groups are assigned.
		for (int i = 0; i < 8; i++)
		{
			ai.AiBall[i] = t.allballs[i].transform;
			ai.AIBall[i] = t.allballs[i];
		}
		ai.distance = new int[15];
		ai.distanceg = new int[15];
		ai.baseLayer = 1;
		aiStick.wball = t.whiteball;
		aiStick.AiScript = ai;
		aiStick.gamecontrol = game;
		// Off until the game hands them the turn: the cue ball's after it is placed, the computer on its turn.
		game.Ball_FixPos.enabled = false;
		ai.enabled = false;
		aiStick.enabled = false;

		WireStick(user, t, play, typeof(ArrowColorManager));
		user.gamecontrol = game;
		GameObject spin = Hand("SpinMessage", 300, 200, null);
		GameObject release = Hand("ReleaseFinger", 300, 200, spin);
		GameObject dragStick = Hand("DragStickMessage", 300, 200, release);
		user.TopToDownAn = Hand("TopToDown", 150, 350, dragStick);
	}
}
