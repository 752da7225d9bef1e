// The two-device table of levels 3 and 7: the table of the single-player game played by two copies
// of the program over the Bonjour link.
using UnityEngine;

public static partial class Scenes
{
	static void TwoDeviceTable()
	{
		Table t = BuildTable(true);
		// MultiPlayerControl, SenderReceiver and, further down, the link's AudioSource all sit on
		// this one GameObject, and the steps below hand each of them direct references to the
		// others.
		GameObject controlObject = Obj("MultiPlayerControl", null);
		MultiPlayerControl control = Add<MultiPlayerControl>(controlObject);
		SenderReceiver link = Add<SenderReceiver>(controlObject);
		GameObject playObject = Obj("gameplay", null);
		gameplay play = Add<gameplay>(playObject);
		// Off until MultiPlayerControl hands this side the turn.
		playObject.SetActive(false);
		SinglePlayerUIHandler ui = Add<SinglePlayerUIHandler>(Obj("MultiPlayerUIHandler", null));
		UserControl user = Add<UserControl>(t.userStick);
		Obj("P2Stick", null).transform.position = new Vector3(100, 100, 100);

		// Every ball gets a position fixer tied to the same control and link; GameObject.Find
		// needs an object named shadows/shadow plus the ball's name, or the .transform call throws
		// a NullReferenceException.
		foreach (GameObject ball in t.allballs)
		{
			MultiPlayerBallFixPos fix = Add<MultiPlayerBallFixPos>(ball);
			fix.multiPlayerControl = control;
			fix.senderreceiver = link;
			fix.shadowPlane = GameObject.Find("shadows/shadow" + ball.name).transform;
			// Index 7 is the eighth entry of allballs, so the table must hold at least eight
			// balls.
			fix.ball8 = t.allballs[7];
			Add<MultiPlayerBoundryClsn>(ball).multiPlayerControl = control;
		}

		// Panels() is read by index (0 unpause, 1 pause on the sender side, 2 confirm, 3 won, 4
		// lost), so it must return at least five, and control, link and ui share these same
		// objects.
		GameObject[] panels = Panels();
		// gamePlay takes the gameplay component and gameplay its GameObject, which starts
		// inactive; the link gets both the same way.
		control.gamePlay = play;
		control.usercontrol = user;
		control.senderReceiver = link;
		control.topCamera = t.topCamera;
		control.mainCamera = t.userCamera;
		control.gameplay = playObject;
		control.unpausePanel = panels[0];
		control.pausePanelSender = panels[1];
		control.pausePanelReceiver = Panel("PausePanelReceiver", eScreenType.NONE, PanelItem("Paused", 1, 250, 100, 268, 80),
			PanelItem("PausedBG", 1, 250, 100, 268, 300), Portrait("PausedAvatar", 344, 200));
		control.ballInHand = Message("BallInHand", null);
		control.confirm = panels[2];
		control.yourTurn = Panel("M_UserChance", eScreenType.NONE, PanelItem("YourTurn", 2, 250, 250, 268, 60, Portrait("UserAvatar", 0, 0)));
		control.otherTurn = Panel("M_AIChance", eScreenType.NONE, PanelItem("OtherTurn", 2, 250, 250, 268, 60, Portrait("OtherAvatar", 0, 0)));
		control.foul = Message("Foul", null);
		control.solidBall = Panel("SolidBall", eScreenType.NONE, PanelItem("SolidBalls", 1, 10, 500, 300, 40));
		control.stripeBall = Panel("StrepBall", eScreenType.NONE, PanelItem("StripeBalls", 1, 10, 500, 300, 40));
		// The chained assignment gives both ball-group panels the one tag BallPanel.
		control.solidBall.tag = control.stripeBall.tag = "BallPanel";
		control.matchRequest = Panel("MatchRequest", eScreenType.GAMEOVER, PanelItem("Retry", 0, 220, 300, 150, 50), PanelItem("Home", 0, 400, 300, 150, 50));
		control.waiting = Message("WaitingForOther", null);
		// This object, with a ReplacedBall2 and a renderer on a new Material, goes through
		// Host.Prefab, and control keeps what that returns.
		GameObject replaced = new GameObject("ReplacedBall");
		Add<ReplacedBall2>(replaced);
		Add<Renderer>(replaced).material = new Material();
		control.replacedBall = Host.Prefab(replaced);
		control.style = new GUIStyle();

		link.balls = t.allballs;
		link.cueBall = t.whiteball.rigidbody;
		link.gameplay = playObject;
		link.gamePlay = play;
		link.usecontrol = user;
		link.mainCamera = t.userCamera;
		link.topCamera = t.topCamera;
		link.myStick = t.stickPivot.transform;
		link.multiPlayerControl = control;
		link.youWon = panels[3];
		link.youLost = panels[4];
		link.solidBalls = Message("YouAreSolid", null);
		link.stripBalls = Message("YouAreStripe", null);
		link.audiosource = Add<AudioSource>(controlObject);
		link.uiHandler = ui;

		ui.multiControl = control;
		ui.unpausePanel = panels[0];
		ui.pausePanel = panels[1];
		ui.confirmPanel = panels[2];
		// The ui reuses control's BallInHand message object.
		ui.ballInHand = control.ballInHand;
		ui.oppBreak = Message("OpponentBreaks", null);
		ui.cam = t.topCamera;
		ui.mainCam = t.userCamera;
		ui.style = new GUIStyle();
		// The cue ball is in hand at the break until Confirm.
		ui.putBall = true;

		// The link is set on play and user after WirePlay and WireStick do their shared wiring.
		WirePlay(play, t, user, t.allballs);
		play.senderreceiver = link;

		WireStick(user, t, play, typeof(ArrowColorManager));
		user.senderreceiver = link;
		user.TopToDownAn = Hand("TopToDown", 150, 350, null);
	}
}
