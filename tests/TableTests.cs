/*
 * Plays the single-player table. StartTable writes the menu's choices, difficulty among them, into
 * PlayerPrefs and opens a scene, 2 unless another is given. Confirm accepts the cue-ball
 * placement, and Shoot pulls the stick from midPlane. After the shot, the engine's collisions are
 * typed as contact commands, and Settle stops the balls and lets the turn resolve. LegalBreak
 * chains these into a break that reaches four cushions. The tests read turns, groups, scores and
 * messages from GameControl, the stick, the cameras and the AI on the cue ball.
 */
using UnityEngine;
using Xunit;

// The single-player table as level 1 opens it after the menu's choices.
public abstract class TableGame : Game
{
	protected GameControl Control { get { return Commands.Find("1AGameControl").GetComponent<GameControl>(); } }
	protected GameObject Ball(string name) { return Commands.Find(name); }

	/// <summary>
	/// level defaults to scene 2; PanelTests passes 5 to check that Retry reloads that same scene.
	/// </summary>
	protected void StartTable(int difficulty, float stickPower = 1f, int level = 2)
	{
		PlayerPrefs.SetFloat("StickPower", stickPower);
		PlayerPrefs.SetInt("GuideLines", 2);
		PlayerPrefs.SetInt("Difficult", difficulty);
		PlayerPrefs.SetInt("TopToDownAn", 1);
		PlayerPrefs.SetInt("HrtuteShow", 1);
		PlayerPrefs.SetInt("aiChar", 3);
		Start(level);
	}

	// Confirms the cue ball where it is, once the panel takes taps, and waits for the camera.
	protected void Confirm()
	{
		// The first 60 frames come before the Confirm tap, and the last 60 give the camera time to
		// return to the stick.
		Run("frames 60", "click Confirm", "frames 60");
	}

	protected void Shoot()
	{
		Run("down midPlane", "drag +0 -20", "drag +0 -20", "up +0 +0");
	}

	protected void Settle()
	{
		// The 110 frames after rest let the turn change and its messages appear.
		Run("rest", "frames 110");
	}

	protected void LegalBreak(string potted)
	{
		Confirm();
		Shoot();
		// Four different balls reach Cushion1 to Cushion4; with fewer than four the break is a
		// foul, as ABreakReachingFewerThanFourCushionsIsAFoul checks.
		Run("contact whiteball 1", "contact 1 Cushion3", "contact 2 Cushion1", "contact 4 Cushion2", "contact 5 Cushion4");
		// null pots nothing, which hands the turn to the computer; a ball name pots that ball into
		// Hole6.
		if (potted != null)
			Run("contact " + potted + " Hole6");
		Settle();
	}
}

public class TableTests : TableGame
{
	[Fact]
	public void TheCueBallIsPlacedInItsAreaAndConfirmHandsControlBack()
	{
		StartTable(2);
		Camera top = Commands.Find("topCamera").camera;
		// Taken in top-view screen space, so the drag direction can be checked in screen terms.
		Vector3 before = top.WorldToScreenPoint(Ball("whiteball").transform.position);
		Run("down 512 300", "drag +10 +10");
		Vector3 moved = top.WorldToScreenPoint(Ball("whiteball").transform.position) - before;
		Assert.True(moved.x > 0 && moved.y > 0, "the cue ball follows the drag up and right in the top view: " + moved);
		// A far drag whose end point is pinned to three decimals, so any change to how drags map
		// to table positions shows here.
		Run("drag +200 +200");
		Vector3 p = Ball("whiteball").transform.position;
		Assert.Equal(5.145918f, p.x, 3);
		Assert.Equal(-16.70947f, p.z, 3);
		Assert.True(Commands.Find("topCamera").camera.enabled);
		Run("up +0 +0");
		// Until Confirm, the stick takes no input and the top camera stays on.
		Assert.False(Commands.Find("User_stick").GetComponent<UserControl>().enabled);
		Confirm();
		Assert.True(Commands.Find("User_stick").GetComponent<UserControl>().enabled);
		Assert.True(Commands.Find("userCamera").camera.enabled);
		Assert.False(Commands.Find("topCamera").camera.enabled);
	}

	[Fact]
	public void AimAndPullShootAlongTheAimScaledByStickPower()
	{
		// StickPower 1.5 shows that the shot speed is scaled by it.
		StartTable(2, 1.5f);
		Confirm();
		Run("down 512 700", "drag +80 +0", "up +0 +0");
		// The hidden aim point turns with the stick's pivot; the NotEqual check proves the drag
		// turned them, since both at 0 would also match.
		Assert.Equal(Commands.Find("Stick_pivotcenter").transform.eulerAngles.y, Commands.Find("hiddenpoint").transform.eulerAngles.y, 2);
		Assert.NotEqual(0f, Commands.Find("hiddenpoint").transform.eulerAngles.y, 1);
		// Dragging back the other way brings the aim onto ball 1, and one frame lets the target
		// update.
		Run("down 512 700", "drag -80 +0", "up +0 +0", "frames 1");
		UserControl user = Commands.Find("User_stick").GetComponent<UserControl>();
		Assert.Equal("1", user.targetObject.name);
		LineRenderer guide = Commands.Find("SecondLineRenderer").GetComponent<LineRenderer>();
		// Aimed at ball 1, the guide line takes the first arrow colour.
		Assert.Equal(Commands.Find("ArrowColorManager").GetComponent<ArrowColorManager>()._arrowColor[0], guide.startColor);
		Vector3 aim = Commands.Find("hiddenpoint").transform.forward;
		Shoot();
		Vector3 v = Ball("whiteball").rigidbody.velocity;
		Assert.Equal(0f, Vector3.Angle(v, aim), 1);
		// power 8 on the break, x pull, x StickPower, x 1500, over the ball's mass, for one step
		Assert.Equal(8 * 0.04f * 1.5f * 1500 / 0.5f * Time.fixedDeltaTime, v.magnitude, 1);
		Assert.True(Control.counting);
	}

	// The cue ball is left on its spot, 7.6 from the cushion, or placed by it; the corner switches to the
	// top view, where the stick points toward the pointer below the ball, at the cushion.
	[Theory]
	[InlineData("+0 +0", 19.2f)]
	[InlineData("-1 -70", 7.68f)]
	public void TheTopViewAimsAtThePointerAndOnlyANearCushionTakesPower(string placement, float speed)
	{
		// With the ball left on its spot, the shot has full break power: 8 × 0.04 × 1500 / 0.5 ×
		// 0.02 = 19.2 at a 0.02 s step. Moved by -1 -70, next to the cushion, it comes out at
		// 7.68, which is 0.4 of that.
		StartTable(2);
		Run("down 512 300", "drag " + placement, "up +0 +0");
		Confirm();
		// A tap at the screen corner switches to the top camera; a second corner tap switches
		// back.
		Run("click 10 10");
		Camera top = Commands.Find("topCamera").camera;
		Assert.True(top.enabled);
		Assert.False(Commands.Find("userCamera").camera.enabled);
		Vector3 ball = top.WorldToScreenPoint(Ball("whiteball").transform.position);
		// Pressing 100 pixels below the ball and nudging points the stick toward the pointer; the
		// aim is then checked within 10 degrees of straight down on screen.
		Run("down " + ball.x + " " + (ball.y - 100), "drag +0 -1", "up +0 +0");
		// One unit along the aim from the ball, projected, gives the aim's screen direction.
		Vector3 aim = top.WorldToScreenPoint(Ball("whiteball").transform.position + Commands.Find("hiddenpoint").transform.forward) - ball;
		Assert.InRange(Vector2.Angle(aim, new Vector2(0, -1)), 0f, 10f);
		Run("click 10 10");
		Assert.True(Commands.Find("userCamera").camera.enabled);
		Shoot();
		Assert.Equal(speed, Ball("whiteball").rigidbody.velocity.magnitude, 1);
	}
}

public class RuleTests : TableGame
{
	[Fact]
	public void PottingOnALegalBreakAssignsGroupsAndKeepsTheTurn()
	{
		StartTable(2);
		// Potting 3 on the break gives the player the balls tagged ball, such as 1, and the
		// computer those tagged AIBall, such as 9.
		LegalBreak("3");
		Assert.True(Control.groupAsigned);
		Assert.Equal("ball", Ball("1").tag);
		Assert.Equal("AIBall", Ball("9").tag);
		// Potting keeps the turn and scores one point.
		Assert.True(Control.playerChance);
		Assert.Equal(1, Control.playerpoints);
		Assert.NotNull(GameObject.Find("UserChance(Clone)"));
		Assert.NotNull(GameObject.Find("SolidBall(Clone)"));
		Assert.Null(GameObject.Find("Foul(Clone)"));
	}

	[Fact]
	public void AnAchievementIsShownOnlyOnce()
	{
		StartTable(2);
		LegalBreak("3");
		Assert.Equal(1, PlayerPrefs.GetInt("ach5"));
		Assert.True(Printed("bonjour: achievement 5 100%"));
		// Start reloads without clearing PlayerPrefs, so ach5 from the first break stays set.
		Start(2);
		LegalBreak("3");
		Assert.Null(GameObject.Find("Achievement5(Clone)"));
		Assert.Single(Output.FindAll(l => l == "bonjour: achievement 5 100%"));
	}

	[Fact]
	public void ABreakReachingFewerThanFourCushionsIsAFoul()
	{
		StartTable(2);
		Confirm();
		Shoot();
		// Only one cushion is reached, so the break is a foul.
		Run("contact whiteball 1", "contact 1 Cushion3");
		// Taken before settling; the foul and the computer's turn must leave the cue ball
		// elsewhere.
		Vector3 spot = Ball("whiteball").transform.position;
		Settle();
		Assert.NotNull(GameObject.Find("Foul(Clone)"));
		Assert.True(Control.aiChance);
		Assert.NotEqual(spot, Ball("whiteball").transform.position);
	}

	[Fact]
	public void NoContactWrongFirstContactAndAPottedCueBallGiveTheComputerTheTurn()
	{
		// null means no contact at all; ball 9 belongs to the computer after the break; Hole1 pots
		// the cue ball.
		foreach (string contact in new[] { null, "contact whiteball 9", "contact whiteball Hole1" })
		{
			// A reset and cleared prefs start each case fresh; the loop ends on the potted cue
			// ball, which the lines after it follow up.
			Host.Reset();
			PlayerPrefs.DeleteAll();
			StartTable(2);
			LegalBreak("3");
			Run("frames 60");
			Shoot();
			if (contact != null)
				Run(contact);
			Settle();
			Assert.True(Control.aiChance, contact ?? "no contact");
			Assert.NotNull(GameObject.Find("Foul(Clone)"));
		}
		// The potted cue ball: the computer puts it on the cloth beside one of its balls and strokes at that ball.
		Run("frames 400");
		Vector3 cue = Ball("whiteball").transform.position;
		Assert.Equal(Scenes.BallY, cue.y, 3);
		// The computer's cue ball stands 1.5 from one AIBall, within 0.01; precision 0 means the
		// stroke must point at that ball to the nearest degree.
		GameObject target = System.Array.Find(GameObject.FindGameObjectsWithTag("AIBall"), b => Mathf.Abs(Vector3.Distance(b.transform.position, cue) - 1.5f) < 0.01f);
		Assert.NotNull(target);
		Assert.Equal(0f, Vector3.Angle(Ball("whiteball").rigidbody.velocity, target.transform.position - cue), 0);
	}

	[Fact]
	public void TheEightWinsWithSevenDownAndLosesBefore()
	{
		StartTable(2);
		LegalBreak("3");
		Run("frames 60");
		Shoot();
		// Potting the 8 before the player's group is down loses.
		Run("contact whiteball 8", "contact 8 Hole2");
		Settle();
		Assert.NotNull(GameObject.Find("YouLost(Clone)"));

		Host.Reset();
		PlayerPrefs.DeleteAll();
		StartTable(2);
		LegalBreak("3");
		// Ball 3 went down on the break, and these six finish the group, for seven points.
		foreach (string ball in new[] { "1", "2", "4", "5", "6", "7" })
		{
			Run("frames 60");
			Shoot();
			Run("contact whiteball " + ball, "contact " + ball + " Hole2");
			Settle();
		}
		Assert.Equal(7, Control.playerpoints);
		Run("frames 60");
		Shoot();
		// With all seven down, the 8 wins.
		Run("contact whiteball 8", "contact 8 Hole2");
		Settle();
		Assert.True(Control.playerwin);
		Assert.NotNull(GameObject.Find("YouWon(Clone)"));
	}
}

public class ComputerTests : TableGame
{
	[Fact]
	public void TheComputerShootsOnItsTurnAndTheTurnComesBack()
	{
		StartTable(1);
		// A break that pots nothing hands the turn to the computer.
		LegalBreak(null);
		Assert.True(Control.aiChance);
		Assert.NotNull(GameObject.Find("aiChance(Clone)"));
		// 400 frames let the computer aim and strike; it chooses ball 1.
		Run("frames 400");
		Assert.Equal("1", Ball("whiteball").GetComponent<AI>().selectedObject);
		Assert.NotEqual(0f, Ball("whiteball").rigidbody.velocity.magnitude);
		// The contact is typed by hand, as the engine's would be, before the turn returns to the
		// player.
		Run("contact whiteball 1");
		Settle();
		Assert.True(Control.playerChance);
		Assert.True(Commands.Find("User_stick").GetComponent<UserControl>().enabled);
	}

	// From this spot the Medium computer plays off a cushion; leaving it, the cue ball is sent at its ball.
	[Fact]
	public void OnMediumABankShotIsSteeredOffTheCushionTowardItsBall()
	{
		StartTable(2);
		// Moves the cue ball off its spot before the break, to where the Medium computer banks off
		// a cushion.
		Run("down 512 300", "drag +5 +30", "up +0 +0");
		LegalBreak(null);
		Run("frames 400");
		AI ai = Ball("whiteball").GetComponent<AI>();
		Assert.True(ai.reflactionSelected);
		Assert.NotEqual(0f, Ball("whiteball").rigidbody.velocity.magnitude);
		// The bank flag holds through the cushion contact and clears one frame later, when the cue
		// ball is steered.
		Run("contact whiteball Cushion2");
		Assert.True(ai.reflactionSelected);
		Run("frames 1");
		Assert.False(ai.reflactionSelected);
		Vector3 chosen = Ball(ai.selectedObject).transform.position;
		// The point 0.4 from the chosen ball on the side away from the chosen hole; the cue ball's
		// velocity must point at it to the nearest degree.
		Vector3 spot = chosen - (ai.holeSelected.position - chosen).normalized * 0.4f;
		Assert.Equal(0f, Vector3.Angle(Ball("whiteball").rigidbody.velocity, spot - Ball("whiteball").transform.position), 0);
		// Any output line starting with exception fails the test.
		Assert.DoesNotContain(Output, l => l.StartsWith("exception"));
	}

	[Fact]
	public void AfterTheComputerPotsTheCueBallThePlayerPlacesIt()
	{
		StartTable(3);
		LegalBreak(null);
		// After the computer's stroke, its cue ball is sent into Hole1.
		Run("frames 400", "contact whiteball Hole1");
		Settle();
		Assert.NotNull(GameObject.Find("BallInHand(Clone)"));
		Assert.True(Commands.Find("topCamera").camera.enabled);
		// The player places the cue ball in the top view, and the stick stays off until Confirm.
		Run("down 512 300", "drag +20 +20", "up +0 +0");
		Assert.False(Commands.Find("User_stick").GetComponent<UserControl>().enabled);
		Confirm();
		Assert.True(Control.playerChance);
		Assert.True(Commands.Find("User_stick").GetComponent<UserControl>().enabled);
	}

	// With balls 1 to 7 gone before the groups, the last resort skips the 8.
	[Fact]
	public void TheComputersLastResortNeverAimsAtTheEight()
	{
		StartTable(1);
		Confirm();
		Shoot();
		// Balls 9 to 12 make the break legal without a pot, so the groups stay unassigned and the
		// turn passes.
		Run("contact whiteball 9", "contact 9 Cushion3", "contact 10 Cushion1", "contact 11 Cushion2", "contact 12 Cushion4");
		// Hiding 1 to 7 leaves the 8 and the balls from 9 up; the pick must still not be the 8.
		for (int i = 1; i <= 7; i++)
			Ball(i.ToString()).SetActive(false);
		Settle();
		Run("frames 400");
		Assert.Equal("9", Ball("whiteball").GetComponent<AI>().selectedObject);
	}

	// Aiming twice the same way turns the stick the same way.
	[Fact]
	public void TheStickIsAimedAlikeWhateverItsLastAim()
	{
		StartTable(1);
		AI ai = Ball("whiteball").GetComponent<AI>();
		// Called directly on the AI; a second identical call must leave the stick's forward where
		// the first put it, within 0.1 degree.
		ai.SetStickDirection(Vector3.right);
		Vector3 first = ai.AIStick.forward;
		ai.SetStickDirection(Vector3.right);
		Assert.Equal(0f, Vector3.Angle(first, ai.AIStick.forward), 1);
	}
}

public class PanelTests : TableGame
{
	[Fact]
	public void PauseResumeSwitchCameraAndTheBackKey()
	{
		StartTable(2);
		Confirm();
		Run("frames 60", "click Pause", "frames 2");
		Assert.NotNull(GameObject.Find("PausePanel(Clone)"));
		// Pausing sets GameControl.pause and disables the stick.
		Assert.True(Control.pause);
		Assert.False(Commands.Find("User_stick").GetComponent<UserControl>().enabled);
		Run("frames 60", "click Resume", "frames 60");
		Assert.False(Control.pause);
		Assert.Null(GameObject.Find("PausePanel(Clone)"));
		Assert.True(Commands.Find("User_stick").GetComponent<UserControl>().enabled);
		Run("click SwitchCamera");
		Assert.True(Commands.Find("topCamera").camera.enabled);
		// Escape pauses and a second escape resumes, even from the top view.
		Run("key escape", "frames 60");
		Assert.True(Control.pause);
		Run("key escape", "frames 60");
		Assert.False(Control.pause);
	}

	[Fact]
	public void RetryRestartsTheTableAndHomeGoesToTheMenu()
	{
		StartTable(2, 1f, 5);
		Confirm();
		// Retry shows a full-screen ad and reloads scene 5, its second load here.
		Run("frames 60", "click Pause", "frames 60", "click Retry", "frames 1");
		Assert.True(Printed("bonjour: full-screen ad"));
		Assert.Equal(5, Application.loadedLevel);
		Assert.Equal(2, Output.FindAll(l => l == "level 5 loaded").Count);
		Confirm();
		Run("frames 60", "click Pause", "frames 60", "click Home", "frames 1");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void MessagesAndThePocketedBallGoAway()
	{
		StartTable(2);
		Confirm();
		Shoot();
		// The break is typed without Settle, so the pocketed-ball message can be seen before the
		// balls stop.
		Run("contact whiteball 1", "contact 1 Cushion3", "contact 2 Cushion1", "contact 4 Cushion2", "contact 5 Cushion4", "contact 3 Hole6");
		Assert.NotNull(GameObject.Find("ReplacedBall(Clone)"));
		Settle();
		Assert.NotNull(GameObject.Find("YouAreSolid(Clone)"));
		// 400 frames later, every message is gone.
		Run("frames 400");
		Assert.Null(GameObject.Find("ReplacedBall(Clone)"));
		Assert.Null(GameObject.Find("YouAreSolid(Clone)"));
		Assert.Null(GameObject.Find("UserChance(Clone)"));
		Assert.Null(GameObject.Find("Achievement5(Clone)"));
	}
}
