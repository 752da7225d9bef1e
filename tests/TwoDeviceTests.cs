/*
 * Runs two copies of the game on a shared port pair and drives them side by side. Connect walks
 * both through the room and multiplayer menus and reads which copy became player 1. Pair then
 * waits for both tables. PlaceForBreak and Shoot act on one copy, and Settle types the shot's
 * contacts on the shooter and its pocket contacts on both before stopping the balls. Most steps
 * also run a few frames on the watching copy so it can take in what the other sent.
 */
using System;
using Xunit;

// Two copies of the start program linked over loopback; the engine's contacts and rest are typed on each.
public abstract class TwoDeviceGame : IDisposable
{
	/// <summary>
	/// Shared by every fixture in the process. Process id 123 gives 123 % 50 = 23, × 20 = 460, so
	/// 48360; each fixture then adds 2, taking 48362 and 48363.
	/// </summary>
	static int sPort = 47900 + Environment.ProcessId % 50 * 20;
	protected readonly Copy First, Second;
	/// <summary>
	/// Set by Connect from the Player preference; either copy can end up as player 1.
	/// </summary>
	protected Copy Player1, Player2;

	protected TwoDeviceGame()
	{
		sPort += 2;
		First = new Copy(sPort, sPort + 1);
		// The same pair in opposite order, so each copy's first port is the other's second.
		Second = new Copy(sPort + 1, sPort);
	}

	public void Dispose()
	{
		First.Dispose();
		Second.Dispose();
	}

	// Both open MultiPlayerScreen and choose Game Center; the table of the chosen room loads on both.
	protected void Pair(int room = 1)
	{
		Connect(room);
		foreach (Copy c in new[] { First, Second })
			c.Run("frames 260");
	}

	protected void Connect(int room = 1)
	{
		foreach (Copy c in new[] { First, Second })
		{
			// Each copy enters the room first (room 2 gives Enter_Room2), backs out twice, then
			// opens MultiPlayer and Game Center.
			c.Run("frames 3", "click Supplies", "frames 2", "click RoomsBG", "frames 2", "click Enter_Room" + room, "click Back", "frames 2", "click Back", "frames 2");
			c.Run("click MultiPlayer", "frames 2", "click GameCenter", "frames 2");
		}
		// Three alternating rounds of two frames, so both copies advance while pairing.
		for (int i = 0; i < 3; i++)
			foreach (Copy c in new[] { First, Second })
				c.Run("frames 2");
		// Read from First only; the other copy takes the other role.
		bool firstIsOne = First.Ask("pref Player") == "1";
		Player1 = firstIsOne ? First : Second;
		Player2 = firstIsOne ? Second : First;
	}

	// Player 1 places the cue ball for the break and confirms it, with Player 2 watching.
	protected void PlaceForBreak()
	{
		Player1.Run("frames 5");
		Player2.Run("frames 5");
		// Only player 1 confirms the break placement.
		Player1.Run("frames 60", "click Confirm", "frames 5");
		Player2.Run("frames 5");
	}

	protected static void Shoot(Copy c)
	{
		c.Run("frames 60", "down midPlane", "drag +0 -20", "drag +0 -20", "up +0 +0");
	}

	// The shooter's shot settles on both sides; the shooter then sends the table.
	protected void Settle(Copy shooter, Copy other, params string[] contacts)
	{
		other.Run("frames 2");
		shooter.Run(contacts);
		// Only pocket contacts are repeated on the watching copy; ball and cushion hits are typed
		// on the shooter alone.
		foreach (string contact in contacts)
			if (contact.Contains("Hole"))
				other.Run(contact);
		shooter.Run("rest");
		other.Run("rest");
		// 300 frames for the shooter to judge the shot and send the table, then five for the other
		// side.
		shooter.Run("frames 300");
		other.Run("frames 5");
	}

	protected static string[] LegalBreak(string potted)
	{
		return new[] { "contact whiteball 1", "contact 1 Cushion3", "contact 2 Cushion1", "contact 4 Cushion2", "contact 5 Cushion4", "contact " + potted + " Hole6" };
	}
}

public class TwoDeviceTests : TwoDeviceGame
{
	[Fact]
	public void PairingDecidesThePlayersAndLoadsTheTableOnBoth()
	{
		Connect();
		// Before the 260 frames, First still waits on MultiPlayerScreen.
		Assert.Contains("object Waiting(Clone)", First.Run("objects"));
		Assert.Equal("screen MultiPlayerScreen", First.Run("screen")[0]);
		foreach (Copy c in new[] { First, Second })
			c.Run("frames 260");
		// Room 1 loads scene 3 on both copies.
		Assert.Equal(3, First.Level);
		Assert.Equal(3, Second.Level);
		Assert.Equal("2", Player2.Ask("pref Player"));
		Assert.Equal(1, First.Times("bonjour: connect Game Center"));
	}

	[Fact]
	public void AWholeGameAcrossTwoDevices()
	{
		Pair(2);
		// Room 2 loads scene 7.
		Assert.Equal(7, First.Level);
		PlaceForBreak();
		Assert.Equal("True", Player1.Ask("field User_stick UserControl enabled"));
		Assert.Equal("False", Player2.Ask("field User_stick UserControl enabled"));
		Player1.Run("frames 60", "down 512 700", "drag +80 +0", "up +0 +0");
		Player2.Run("frames 2");
		// Player 2 sees player 1's aim on its P2Stick.
		Assert.Equal(Player1.Ask("field Stick_pivotcenter Transform eulerAngles"), Player2.Ask("field P2Stick Transform eulerAngles"));
		Shoot(Player1);
		Player2.Run("frames 2");
		Assert.NotEqual("(0.0, 0.0, 0.0)", Player2.Ask("field whiteball Rigidbody velocity"));
		// The shot's velocity reaches player 2 within two frames, the same vector as on player 1.
		Assert.Equal(Player1.Ask("field whiteball Rigidbody velocity"), Player2.Ask("field whiteball Rigidbody velocity"));
		Settle(Player1, Player2, LegalBreak("3"));
		Assert.Equal("True", Player1.Ask("field MultiPlayerControl MultiPlayerControl myChance"));
		Assert.Equal("False", Player2.Ask("field MultiPlayerControl MultiPlayerControl myChance"));
		// Groups are mirrored: ball 1 is player 1's own and player 2's opponent ball.
		Assert.Equal("ball", Player1.Ask("field 1 Transform tag"));
		Assert.Equal("AIBall", Player2.Ask("field 1 Transform tag"));
		Assert.Equal(Player1.Ask("field 3 Transform position"), Player2.Ask("field 3 Transform position"));

		Player1.Run("frames 60", "click Pause", "frames 2");
		Player2.Run("frames 2");
		int seconds;
		// While paused, player 2 shows a label of the form label plus a whole number; seconds only
		// receives the parse.
		Assert.Contains(Player2.Run("labels"), l => l.StartsWith("label ") && int.TryParse(l.Substring(6), out seconds));
		Player1.Run("frames 60", "click Resume", "frames 2");
		Player2.Run("frames 2");
		Assert.Equal("False", Player2.Ask("field MultiPlayerControl MultiPlayerControl paused"));

		// The rest of the group in one shot, then the 8 wins.
		Shoot(Player1);
		// 3 on the break plus 1, 2, 4, 5, 6 and 7 in this one shot make a score of 7.
		Settle(Player1, Player2, "contact whiteball 1", "contact 1 Hole2", "contact 2 Hole2", "contact 4 Hole2", "contact 5 Hole2", "contact 6 Hole2", "contact 7 Hole2");
		Assert.Equal("7", Player1.Ask("field MultiPlayerControl SenderReceiver myScore"));
		Shoot(Player1);
		Settle(Player1, Player2, "contact whiteball 8", "contact 8 Hole2");
		Player2.Run("frames 5");
		Assert.Single(Player1.Run("objects").FindAll(l => l.StartsWith("object You")), "object YouWon(Clone)");
		Assert.Single(Player2.Run("objects").FindAll(l => l.StartsWith("object You")), "object YouLost(Clone)");

		Player1.Run("frames 60", "click Retry", "frames 2");
		Player2.Run("frames 60");
		// Player 1's Retry reaches player 2 as a match request, and player 2's own Retry accepts
		// it. Both copies then load scene 7 a second time and keep their roles.
		Assert.NotNull(Player2.Run("objects").Find(l => l == "object MatchRequest(Clone)"));
		Player2.Run("click Retry", "frames 2");
		Player1.Run("frames 2");
		Assert.Equal(2, Player1.Times("level 7 loaded"));
		Assert.Equal(2, Player2.Times("level 7 loaded"));
		Assert.Equal("2", Player2.Ask("pref Player"));

		// Home on player 1 takes both copies to scene 0.
		Player1.Run("frames 60", "click Confirm", "frames 60", "click Pause", "frames 60", "click Home", "frames 2");
		Player2.Run("frames 2");
		Assert.Equal(0, Player2.Level);
		Assert.Equal(0, Player1.Level);
		// Pairing again after Home; 600 frames later, neither side is paused.
		Pair(2);
		foreach (Copy c in new[] { First, Second })
			c.Run("frames 600");
		Assert.Equal(7, First.Level);
		Assert.Equal("False", First.Ask("field MultiPlayerControl MultiPlayerControl paused"));
		Assert.Equal("False", Second.Ask("field MultiPlayerControl MultiPlayerControl paused"));
	}
}

public class TwoDeviceRuleTests : TwoDeviceGame
{
	[Fact]
	public void AShotPottingNothingPassesTheTurn()
	{
		Pair();
		PlaceForBreak();
		Shoot(Player1);
		// A break reaching one cushion is no foul when it pots.
		Settle(Player1, Player2, "contact whiteball 1", "contact 1 Cushion3", "contact 3 Hole6");
		Assert.Equal("True", Player1.Ask("field MultiPlayerControl MultiPlayerControl myChance"));
		// No scratch was sent to player 2.
		Assert.Equal("False", Player2.Ask("field MultiPlayerControl SenderReceiver scratchSender"));
		Shoot(Player1);
		// Touching a ball without a pot passes the turn and the stick to player 2.
		Settle(Player1, Player2, "contact whiteball 1");
		Assert.Equal("False", Player1.Ask("field MultiPlayerControl MultiPlayerControl myChance"));
		Assert.Equal("True", Player2.Ask("field MultiPlayerControl MultiPlayerControl myChance"));
		Assert.Equal("True", Player2.Ask("field User_stick UserControl enabled"));
		// The 8 before the group loses.
		Shoot(Player2);
		// Player 2 touches 9 and the 8 drops: potting the 8 before its group loses for player 2
		// and wins for player 1.
		Settle(Player2, Player1, "contact whiteball 9", "contact 8 Hole2");
		Player1.Run("frames 5");
		Assert.NotNull(Player2.Run("objects").Find(l => l == "object YouLost(Clone)"));
		Assert.NotNull(Player1.Run("objects").Find(l => l == "object YouWon(Clone)"));
	}

	[Fact]
	public void AScratchGivesTheOtherSideBallInHandShownOnBoth()
	{
		Pair();
		PlaceForBreak();
		Shoot(Player1);
		Settle(Player1, Player2, LegalBreak("3"));
		Shoot(Player1);
		Settle(Player1, Player2, "contact whiteball 1", "contact 1 Hole2");
		// 3 on the break and 1 now make 2 points, mirrored as the other player's score on player
		// 2.
		Assert.Equal("2", Player1.Ask("field MultiPlayerControl SenderReceiver myScore"));
		Assert.Equal("2", Player2.Ask("field MultiPlayerControl SenderReceiver otherPlayerScore"));
		Assert.Equal("0", Player2.Ask("field MultiPlayerControl SenderReceiver myScore"));
		Shoot(Player1);
		// The scratch is typed on both copies: on player 2 only the pocket, on player 1 the touch
		// on ball 2 first.
		Player2.Run("frames 2", "contact whiteball Hole1", "rest");
		Player1.Run("contact whiteball 2", "contact whiteball Hole1", "rest");
		// Player 1 shows the foul within 150 frames; after another 150, the scratch flag and the
		// placement panel reach player 2.
		Assert.Contains("object Foul(Clone)", Player1.Run("frames 150", "objects"));
		Player1.Run("frames 150");
		Player2.Run("frames 5");
		Assert.Equal("True", Player2.Ask("field MultiPlayerControl SenderReceiver scratchSender"));
		Assert.NotNull(Player2.Run("objects").Find(l => l == "object ConfirmPanel(Clone)"));
		// The drag is mirrored live: before release, player 1 already has the same cue-ball
		// position.
		Player2.Run("down 512 300", "drag -20 -20", "drag -20 -20");
		Player1.Run("frames 2");
		string placed = Player2.Ask("field whiteball Transform position");
		Assert.Equal(placed, Player1.Ask("field whiteball Transform position"));
		Player2.Run("up +0 +0", "frames 60", "click Confirm", "frames 2");
		Player1.Run("frames 2");
		// After Confirm, player 2 has the stick and player 1 keeps the placed position.
		Assert.Equal("True", Player2.Ask("field User_stick UserControl enabled"));
		Assert.Equal("False", Player1.Ask("field User_stick UserControl enabled"));
		Assert.Equal(placed, Player1.Ask("field whiteball Transform position"));
	}
}
