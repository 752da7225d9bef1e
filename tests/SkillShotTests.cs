using UnityEngine;
using Xunit;

public abstract class SkillShotGame : Game
{
	protected ArcadeGameHandler Handler { get { return Commands.Find("GameManager").GetComponent<ArcadeGameHandler>(); } }
	protected LevelManager Levels { get { return Commands.Find("LevelManager").GetComponent<LevelManager>(); } }
	protected string Text(string name) { return Commands.Find(name).guiText.text; }

	protected void StartLevel(string stageLevel)
	{
		PlayerPrefs.SetFloat("StickPower", 1f);
		PlayerPrefs.SetInt("GuideLines", 2);
		PlayerPrefs.SetInt("TopToDownAn", 1);
		PlayerPrefs.SetInt("HrtuteShow", 1);
		PlayerPrefs.SetString("Selected_Stage_Level", stageLevel);
		Start(4);
		Run("frames 60");
	}

	// One shot: the cue ball touches the named balls, sinks those given, then everything stops.
	protected void Shot(string[] touched, string[] sunk)
	{
		Run("down midPlane", "drag +0 -20", "drag +0 -20", "up +0 +0");
		foreach (string ball in touched)
			Run("contact whiteball " + ball);
		foreach (string ball in sunk)
			Run("contact " + ball + " Hole6");
		Run("rest", "frames 5");
	}

	protected void NextShot() { Run("frames 60"); }
}

public class SkillShotTests : SkillShotGame
{
	[Fact]
	public void ALevelLoadsItsBallsAndEachShotSpendsACueWithATip()
	{
		StartLevel("1_1");
		Assert.NotNull(GameObject.Find("Balls1_1(Clone)/2"));
		Assert.Equal(Scenes.SkillLevel(0)._cuePosition, Commands.Find("whiteball").transform.position);
		Assert.Equal("Cue Left:6", Text("CueLeft"));
		Shot(new[] { "2" }, new string[0]);
		Assert.Equal("Cue Left:5", Text("CueLeft"));
		Assert.Equal("GameplaySceen", Screen);
		Assert.Equal("2 Cue Balls Left for 3 Stars", GameObject.Find("TipBanner(Clone)").guiText.text);
		NextShot();
		Assert.True(Commands.Find("User_stick").GetComponent<UserControl2>().controlflag);
	}

	[Fact]
	public void ATimedLevelCountsDown()
	{
		StartLevel("1_2");
		Assert.StartsWith("Time Left:2", Text("TimeLeft"));
		Run("frames 1500");
		Assert.Equal(ArcadeGameHandler._gameStates.GAMEOVER, Handler._currectState);
	}

	[Fact]
	public void HittingABallThatMustNotSinkIsAFoul()
	{
		StartLevel("1_3");
		Assert.Equal("Do not sink ball 2", GameObject.Find("Challenge(Clone)").guiText.text);
		Run("down 512 700", "drag +40 +0", "up +0 +0", "frames 1");
		while (Commands.Find("User_stick").GetComponent<UserControl2>().targetObject.tag != "AIBall")
			Run("down 512 700", "drag +5 +0", "up +0 +0", "frames 1");
		Run("down midPlane", "drag +0 -20", "drag +0 -20", "up +0 +0");
		// The engine moves the cue ball on to its contact.
		Commands.Find("whiteball").transform.position = Commands.Find("Balls1_3(Clone)/2").transform.position;
		Run("frames 1");
		Assert.Equal(ArcadeGameHandler._gameStates.GAMEOVER, Handler._currectState);
		Assert.Equal("ArcadeFoul", Screen);
	}
}

public class SkillShotResultTests : SkillShotGame
{
	[Fact]
	public void SinkingTheBallsFinishesWithStarsAndUnlocksTheNextLevel()
	{
		StartLevel("1_1");
		Shot(new[] { "1" }, new[] { "1" });
		Assert.Equal("LevelFinishScreen", Screen);
		Assert.Equal(3, Levels._getStars);
		Assert.Equal(3, PlayerPrefs.GetInt("Stage_1Level_1_stars"));
		Assert.Equal(1, PlayerPrefs.GetInt("1_Level_2_Lock"));
		Run("frames 2", "click Next", "frames 2");
		Assert.Equal("InitialScreen", Screen);
		Assert.Equal("1_2", PlayerPrefs.GetString("Selected_Stage_Level"));
	}
}

public class SkillShotRuleTests : SkillShotGame
{
	void Finish(string stageLevel, int shots)
	{
		StartLevel(stageLevel);
		for (int i = 1; i < shots; i++)
		{
			Shot(new[] { "1" }, new string[0]);
			NextShot();
		}
		Shot(new[] { "1" }, new[] { "1" });
	}

	[Fact]
	public void StarsFollowTheShotsTaken()
	{
		Finish("1_1", 4);
		Assert.Equal(2, Levels._getStars);
		Assert.Equal(2, PlayerPrefs.GetInt("Stage_1Level_1_stars"));
		Finish("1_1", 5);
		Assert.Equal(1, PlayerPrefs.GetInt("Stage_1Level_1_stars"));
	}

	[Fact]
	public void TheLastLevelOfAStageUnlocksTheNextStage()
	{
		Finish("1_3", 1);
		Assert.Equal("LevelFinishScreen", Screen);
		Assert.Equal(1, PlayerPrefs.GetInt("2_Level_1_Lock"));
		Run("frames 2", "click Next");
		Assert.Equal("2_1", PlayerPrefs.GetString("Selected_Stage_Level"));
		StartLevel("2_3");
		Shot(new[] { "1" }, new[] { "1", "2" });
		Assert.Equal("Last_LevelFinish", Screen);
		Run("frames 60");
		Assert.NotNull(GameObject.Find("Fireworks(Clone)"));
	}

	[Fact]
	public void RunningOutOfShotsFails()
	{
		StartLevel("1_1");
		for (int i = 0; i < 6; i++)
		{
			Shot(new[] { "1" }, new string[0]);
			NextShot();
		}
		Assert.Equal("LevelFailedScreen", Screen);
		Run("click Restart");
		Assert.Equal(2, Output.FindAll(l => l == "level 4 loaded").Count);
	}

	[Fact]
	public void AShotTouchingNoBallAndACueBallSunkOnTheFinishAreFouls()
	{
		StartLevel("1_1");
		Run("down 512 700", "drag +200 +0", "up +0 +0", "frames 1");
		Assert.Equal("board", Commands.Find("User_stick").GetComponent<UserControl2>().targetObject.tag);
		Run("down midPlane", "drag +0 -20", "drag +0 -20", "up +0 +0");
		// A cushion far off takes the full power: 7, x pull, x 1500, over the ball's mass, for one step.
		Assert.Equal(7 * 0.04f * 1500 / 0.5f * Time.fixedDeltaTime, Commands.Find("whiteball").rigidbody.velocity.magnitude, 1);
		Run("rest", "frames 5");
		Assert.Equal("ArcadeFoul", Screen);
		Run("frames 60");
		Assert.Equal("LevelFailedScreen", Screen);
		Run("click Menu");
		Assert.Equal(0, Application.loadedLevel);

		StartLevel("1_1");
		Shot(new[] { "1" }, new[] { "1", "whiteball" });
		Assert.Equal("ArcadeFoul", Screen);
		Assert.Equal(0, PlayerPrefs.GetInt("1_Level_2_Lock"));
	}
}

public class SkillShotPauseTests : SkillShotGame
{
	[Fact]
	public void PauseResumeRestartAndMenu()
	{
		StartLevel("1_1");
		Run("click PauseButton", "frames 2");
		Assert.Equal("PauseScreen", Screen);
		Assert.Equal(ArcadeGameHandler._gameStates.PAUSED, Handler._currectState);
		Assert.False(Commands.Find("User_stick").GetComponent<UserControl2>().enabled);
		Run("click Resume", "frames 2");
		Assert.Equal("GameplaySceen", Screen);
		Assert.Equal(ArcadeGameHandler._gameStates.RUNNING, Handler._currectState);
		Run("key escape", "frames 2");
		Assert.Equal("PauseScreen", Screen);
		Run("key escape", "frames 2");
		Assert.Equal("GameplaySceen", Screen);
		Run("click PauseButton", "frames 2", "click Restart");
		Assert.Equal(2, Output.FindAll(l => l == "level 4 loaded").Count);
		Run("frames 60", "click PauseButton", "frames 2", "click Menu");
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Printed("request: Show_FullScreen_Ads"));
	}
}
