/*
 * Drives the skill-shot mode through typed commands. StartLevel writes the menu's preferences and
 * the chosen stage_level, opens scene 4 and runs 60 frames. Shot aims and pulls from midPlane,
 * types the engine's contacts and stops the balls. Finish chains shots to a level's end. The tests
 * then read screen names, GUI texts, the handler's state, and the stars and lock keys left in
 * PlayerPrefs. A shot must be followed by NextShot before the next one, so that the stick takes
 * input again.
 */
using UnityEngine;
using Xunit;

public abstract class SkillShotGame : Game
{
	/// <summary>
	/// Found again on every access, so no reference is held across a scene reload by Restart.
	/// </summary>
	protected ArcadeGameHandler Handler { get { return Commands.Find("GameManager").GetComponent<ArcadeGameHandler>(); } }
	protected LevelManager Levels { get { return Commands.Find("LevelManager").GetComponent<LevelManager>(); } }
	protected string Text(string name) { return Commands.Find(name).guiText.text; }

	protected void StartLevel(string stageLevel)
	{
		PlayerPrefs.SetFloat("StickPower", 1f);
		PlayerPrefs.SetInt("GuideLines", 2);
		PlayerPrefs.SetInt("TopToDownAn", 1);
		PlayerPrefs.SetInt("HrtuteShow", 1);
		// Written as stage_level, so "1_3" is stage 1 level 3. The result keys use the same pair,
		// as Stage_1Level_3_stars and 2_Level_1_Lock.
		PlayerPrefs.SetString("Selected_Stage_Level", stageLevel);
		Start(4);
		Run("frames 60");
	}

	// One shot: the cue ball touches the named balls, sinks those given, then everything stops.
	protected void Shot(string[] touched, string[] sunk)
	{
		// Presses on midPlane and pulls 40 pixels down in two steps before releasing in place; the
		// pull sets the shot's power.
		Run("down midPlane", "drag +0 -20", "drag +0 -20", "up +0 +0");
		foreach (string ball in touched)
			Run("contact whiteball " + ball);
		foreach (string ball in sunk)
			Run("contact " + ball + " Hole6");
		// rest stops every ball so the shot is judged; the five frames let the result screen or
		// banner appear before the caller asserts.
		Run("rest", "frames 5");
	}

	protected void NextShot() { Run("frames 60"); }

	// Plays a level to its end in the given shots, each touching ball 1; the last one sinks it.
	protected void Finish(string stageLevel, int shots)
	{
		StartLevel(stageLevel);
		// Starts at 1, so shots - 1 misses come first. For 4 shots, three touch ball 1 without
		// sinking it and the fourth sinks it; for 1 the loop is skipped.
		for (int i = 1; i < shots; i++)
		{
			Shot(new[] { "1" }, new string[0]);
			NextShot();
		}
		Shot(new[] { "1" }, new[] { "1" });
	}
}

public class SkillShotTests : SkillShotGame
{
	[Fact]
	public void ALevelLoadsItsBallsAndEachShotSpendsACueWithATip()
	{
		StartLevel("1_1");
		Assert.NotNull(GameObject.Find("Balls1_1(Clone)/2"));
		Assert.Equal(Scenes.SkillLevel(0)._cuePosition, Commands.Find("whiteball").transform.position);
		// Level 1_1 starts with six cues, and each shot spends one.
		Assert.Equal("Cue Left:6", Text("CueLeft"));
		Shot(new[] { "2" }, new string[0]);
		Assert.Equal("Cue Left:5", Text("CueLeft"));
		Assert.Equal("GameplaySceen", Screen);
		Assert.Equal("2 Cue Balls Left for 3 Stars", GameObject.Find("TipBanner(Clone)").guiText.text);
		NextShot();
		Assert.True(Commands.Find("User_stick").GetComponent<UserControl2>().controlflag);
		Run("frames 1000");
		// Left alone, the tip banner removes itself within 1000 frames.
		Assert.Null(GameObject.Find("TipBanner(Clone)"));
	}

	[Fact]
	public void ATimedLevelCountsDown()
	{
		StartLevel("1_2");
		Assert.StartsWith("Time Left:2", Text("TimeLeft"));
		// With no shot taken, 1500 frames run out the clock.
		Run("frames 1500");
		Assert.Equal(ArcadeGameHandler._gameStates.GAMEOVER, Handler._currectState);
	}

	// Ball 2 of the third level must not sink: touching it first is a foul, and sinking it fails the level.
	[Fact]
	public void TheBallThatMustNotSinkIsAFoulToTouchFirstOrToSink()
	{
		StartLevel("1_3");
		Assert.Equal("Do not sink ball 2", GameObject.Find("Challenge(Clone)").guiText.text);
		// Ball 2 is touched before ball 1, so the first contact is the forbidden ball.
		Shot(new[] { "2", "1" }, new string[0]);
		Assert.Equal(ArcadeGameHandler._gameStates.GAMEOVER, Handler._currectState);
		Assert.Equal("ArcadeFoul", Screen);
		Run("frames 60");
		Assert.Equal("LevelFailedScreen", Screen);

		StartLevel("1_3");
		// Written out step by step because Shot types only cue-ball contacts; here ball 1 strikes
		// ball 2, which then sinks.
		Run("down midPlane", "drag +0 -20", "drag +0 -20", "up +0 +0", "contact whiteball 1", "contact 1 2", "contact 2 Hole6", "rest", "frames 5");
		Assert.Equal("ArcadeFoul", Screen);
		// A failed level writes no stars and unlocks nothing.
		Assert.False(PlayerPrefs.HasKey("Stage_1Level_3_stars"));
		Assert.False(PlayerPrefs.HasKey("2_Level_1_Lock"));
	}
}

public class SkillShotResultTests : SkillShotGame
{
	[Theory]
	[InlineData(1, 3)]
	[InlineData(4, 2)]
	[InlineData(5, 1)]
	public void SinkingTheBallsFinishesWithStarsForTheShotsAndUnlocksTheNextLevel(int shots, int stars)
	{
		// Level 1_1 has six cues: finishing on the first shot gives 3 stars, on the fourth 2, on
		// the fifth 1.
		Finish("1_1", shots);
		Assert.Equal("LevelFinishScreen", Screen);
		Assert.Equal(stars, Levels._getStars);
		Assert.Equal(stars, PlayerPrefs.GetInt("Stage_1Level_1_stars"));
		Assert.Equal(1, PlayerPrefs.GetInt("1_Level_2_Lock"));
		Run("frames 2", "click Next", "frames 2");
		Assert.Equal("InitialScreen", Screen);
		// Next stores the following level and shows the initial screen.
		Assert.Equal("1_2", PlayerPrefs.GetString("Selected_Stage_Level"));
	}
}

public class SkillShotRuleTests : SkillShotGame
{
	[Fact]
	public void TheLastLevelOfAStageUnlocksTheNextStage()
	{
		// 1_3 is the stage's last level, so finishing it opens stage 2 level 1.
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
		Assert.Null(GameObject.Find("ScreenManager/Last_LevelFinish/Next"));
		// Counted relative to now because this test has already loaded scene 4 more than once;
		// Restart must add exactly one load.
		int loads = Output.FindAll(l => l == "level 4 loaded").Count;
		Run("click Restart", "frames 60");
		Assert.Equal(loads + 1, Output.FindAll(l => l == "level 4 loaded").Count);
		Assert.Equal("2_3", Scenes.SkillLevel(Levels.GetLevel())._name);
		Shot(new[] { "1" }, new[] { "1", "2" });
		Run("frames 2", "click Menu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void RunningOutOfShotsFails()
	{
		StartLevel("1_1");
		// Six shots without a sink use up all six cues of 1_1.
		for (int i = 0; i < 6; i++)
		{
			Shot(new[] { "1" }, new string[0]);
			NextShot();
		}
		Assert.Equal("LevelFailedScreen", Screen);
		Run("click Restart");
		// One load from StartLevel and one from Restart.
		Assert.Equal(2, Output.FindAll(l => l == "level 4 loaded").Count);
	}

	[Fact]
	public void AShotTouchingNoBallAndACueBallSunkOnTheFinishAreFouls()
	{
		StartLevel("1_1");
		// Dragging far right from 512,700 turns the aim off every ball; after one frame the target
		// is the board.
		Run("down 512 700", "drag +200 +0", "up +0 +0", "frames 1");
		Assert.Equal("board", Commands.Find("User_stick").GetComponent<UserControl2>().targetObject.tag);
		Run("down midPlane", "drag +0 -20", "drag +0 -20", "up +0 +0");
		// A cushion far off takes the full power: 7, x pull, x 1500, over the ball's mass, for one step.
		Assert.Equal(7 * 0.04f * 1500 / 0.5f * Time.fixedDeltaTime, Commands.Find("whiteball").rigidbody.velocity.magnitude, 1);
		Run("rest", "frames 5");
		// No ball was touched, so the shot is a foul.
		Assert.Equal("ArcadeFoul", Screen);
		Run("frames 60");
		Assert.Equal("LevelFailedScreen", Screen);
		Run("click Menu");
		Assert.Equal(0, Application.loadedLevel);

		StartLevel("1_1");
		// Sinking the cue ball along with ball 1 is a foul, so 1_2 stays locked.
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
		// Escape toggles the pause screen both ways.
		Run("key escape", "frames 2");
		Assert.Equal("PauseScreen", Screen);
		Run("key escape", "frames 2");
		Assert.Equal("GameplaySceen", Screen);
		// Restart from the pause screen reloads scene 4, its second load in this test.
		Run("click PauseButton", "frames 2", "click Restart");
		Assert.Equal(2, Output.FindAll(l => l == "level 4 loaded").Count);
		Run("frames 60", "click PauseButton", "frames 2", "click Menu");
		Assert.Equal(0, Application.loadedLevel);
		// Leaving for the menu requests a full-screen ad.
		Assert.True(Printed("request: Show_FullScreen_Ads"));
	}
}
