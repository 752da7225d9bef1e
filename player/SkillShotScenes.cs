// The skill-shot table of levels 4 and 6: the levels of LevelManager with their balls, the game
// handler and the screens of a skill shot.
using UnityEngine;

public static partial class Scenes
{
	// The balls of skill-shot level i: one more than it needs to sink; on the third level of a
	// stage the last of them must not be sunk.
	static GameObject SkillBalls(int i, LevelInfo level)
	{
		GameObject balls = new GameObject("Balls" + level._name);
		int count = level._ballsToSink + 1;
		for (int b = 0; b < count; b++)
		{
			GameObject ball = Ball((b + 1).ToString(), balls.transform, new Vector3(-5 + 2 * b, BallY, 2 + i));
			ball.tag = "ball";
			Add<CueBallManager>(ball);
		}
		if (level._isLastLevel)
		{
			NonSinkBallsManager keep = Add<NonSinkBallsManager>(balls);
			keep._ballNotToSink = new GameObject[] { balls.transform.GetChild(count - 1).gameObject };
			keep._challengeMessage = "Do not sink ball " + count;
			keep._challengeObject = Banner("Challenge", 0.8f);
		}
		return Host.Prefab(balls);
	}

	// A text that slides in from the right to row y, stays three seconds and slides out again.
	static GameObject Banner(string name, float y)
	{
		GUIText text = Text(null, name, 1.5f, y, "");
		AnimateMessage animate = Add<AnimateMessage>(text.gameObject);
		animate._displayPosition = new Vector3(0.5f, y, 0f);
		animate._displayForTime = 3f;
		animate._speed = 2f;
		return Host.Prefab(text.gameObject);
	}

	static void SkillShotTable()
	{
		Table t = BuildTable(false);
		CueBallManager cue = Add<CueBallManager>(t.whiteball);
		GameObject manager = Obj("GameManager", null);
		ArcadeGameHandler game = Add<ArcadeGameHandler>(manager);
		TipsBannerManager tips = Add<TipsBannerManager>(manager);
		tips._challengeObject = Banner("TipBanner", 0.7f);
		CheckForVelocity check = Add<CheckForVelocity>(manager);
		check._balls = new GameObject[1];
		GamePlayArcade play = Add<GamePlayArcade>(Obj("GamePlay", null));
		UserControl2 user = Add<UserControl2>(t.userStick);
		LevelManager levels = Add<LevelManager>(Obj("LevelManager", null));

		levels._level = new LevelInfo[Stages * LevelsPerStage];
		for (int i = 0; i < levels._level.Length; i++)
		{
			levels._level[i] = SkillLevel(i);
			levels._level[i]._balls = SkillBalls(i, levels._level[i]);
		}
		levels._cueBall = t.whiteball.transform;
		levels._textTimeLeft = Text(null, "TimeLeft", 0.8f, 0.95f, "");
		levels._textCueLeft = Text(null, "CueLeft", 0.8f, 0.9f, "");
		levels._arcadeGameHandler = game;
		levels._gamePlay = play;

		Texture2D star = Blank("star"), noStar = Blank("noStar");
		Arcade_Level_Finish finish = MakeScreen<Arcade_Level_Finish>("LevelFinishScreen", "Next", "Restart", "Menu");
		Arcade_Level_Finish last = MakeScreen<Arcade_Level_Finish>("Last_LevelFinish", "Restart", "Menu");
		foreach (Arcade_Level_Finish screen in new[] { finish, last })
		{
			screen._enableStar = star;
			screen._disableStar_alpha = noStar;
			screen._starGUITexture = new GUITexture[3];
			for (int s = 0; s < 3; s++)
			{
				screen._starGUITexture[s] = Image(screen.transform, "Star" + (s + 1), 0.4f + 0.1f * s, 0.5f, 0.05f, 0.05f);
				screen._starGUITexture[s].texture = noStar;
			}
		}
		ParticlesManager particles = Add<ParticlesManager>(last.gameObject);
		particles._starsToCheck = 3;
		particles._delay = 1;
		particles._fireworks = Host.Prefab(new GameObject("Fireworks"));
		PauseButton pause = MakeScreen<PauseButton>("GameplaySceen", "PauseButton");
		pause.turMsg = new string[] { "TipBanner" };
		ScreenManager screens = Screens("GameplaySceen", pause, MakeScreen<PauseScreen>("PauseScreen", "Resume", "Restart", "Menu"),
			InitialScreenPrefab(), finish, last, MakeScreen<Arcade_Level_Failed>("LevelFailedScreen", "Restart", "Menu"),
			Add<ArcadeFoulScreen>(new GameObject("ArcadeFoul")));

		game._currectState = ArcadeGameHandler._gameStates.RUNNING;
		game._userCamera = t.userCamera;
		game._topCamera = t.topCamera;
		game._cueLeftBG = Image(null, "CueLeftBG", 0.8f, 0.9f, 0.2f, 0.05f).gameObject;
		game._cueLeftText = levels._textCueLeft.gameObject;
		game._checkVelocity = check;
		game._userControl = user;
		game._gamePlay = play;
		game._cueManager = cue;
		game._levelManager = levels;
		game._screenManager = screens;
		game._tipsBannerManager = tips;
		game.bgVolume = Add<AudioSource>(manager);

		WirePlay(play, t, user, new GameObject[] { t.whiteball });

		WireStick(user, t, play, typeof(ArrowColorManagerCS));
		user._arcadeHandler = game;
		user._cueBallManager = cue;
		user.TopToDownAn = Hand("TopToDown", 150, 350, null);
	}
}
