/*
 * These tests drive the menus the way a player would, by clicking objects by name, pressing escape
 * and running frames. They then check which screen is current, which preferences were stored and
 * which lines were printed, where each store or platform call shows up as a "request: …" line.
 * Preferences are read back as strings, and a key that was never written reads as "(none)".
 * Purchases are answered unpaid unless a test calls AnswerPurchasesForTest(true).
 */
using UnityEngine;
using Xunit;

public class ScreenTests : Game
{
	[Fact]
	public void ClicksCountOnlyOnceTheScreenIsSettledAndBackGoesBack()
	{
		Host.LoadLevel(0);
		// A pointer released during the very first frame, before the screen has settled, must
		// leave the main screen in place.
		Host.Frame();
		Host.PointerUp(Commands.Point("Settings"));
		Host.Frame();
		Assert.Equal("MainScreen", Screen);
		Run("click Settings", "frames 2");
		Assert.Equal("SettingsScreen", Screen);
		// The old screen's object is removed from the ScreenManager, not just hidden.
		Assert.Null(GameObject.Find("ScreenManager/MainScreen"));
		Run("key escape", "frames 2");
		Assert.Equal("MainScreen", Screen);
		Assert.Null(GameObject.Find("ScreenManager/SettingsScreen"));
	}
}

public class MenuTests : Game
{
	[Fact]
	public void StartUpShowsTheMainMenuAndWritesDefaultsOnce()
	{
		Start(0);
		Assert.Equal("MainScreen", Screen);
		Assert.Equal("2", Pref("GuideLines"));
		Assert.Equal("1", Pref("Room_Selected"));
		Assert.Equal(1f, Field("userCamera", "AudioSource", "volume"));
		// The second Start keeps these values, which shows that the defaults are written only when
		// a key is missing; a MusicVolume of 0 also reaches the camera's AudioSource.
		PlayerPrefs.SetInt("GuideLines", 1);
		PlayerPrefs.SetFloat("MusicVolume", 0f);
		Start(0);
		Assert.Equal("1", Pref("GuideLines"));
		Assert.Equal(0f, Field("userCamera", "AudioSource", "volume"));
	}

	[Fact]
	public void MainMenuOpensScreensAndSendsRequests()
	{
		Start(0);
		Run("click SinglePlayer", "frames 2");
		Assert.Equal("SinglePlayerScreen", Screen);
		Assert.True(Printed("request: Send_Flurry Exhinition_Pressed"));
		// Escape pressed on the main screen, rather than on a sub-screen, sends the
		// ApplicationQuit request.
		Run("key escape", "frames 2", "click Achievement", "click FaceBook", "key escape");
		Assert.True(Printed("request: Show_Achievement"));
		Assert.True(Printed("request: LikeOnFacebook"));
		Assert.True(Printed("request: ApplicationQuit"));
		Run("click SkillShots", "frames 2");
		Assert.Equal("Stage", Screen);
	}

	[Fact]
	public void RemoveAdsIsUnpaidUnlessTheStoreAnswersPaid()
	{
		Start(0);
		Run("click RemoveAds");
		Assert.True(Printed("request: InAppNonConsumable 1"));
		// With the unpaid answer set in Game's constructor, the key is never written and the
		// button stays.
		Assert.Equal("(none)", Pref("RemoveAds"));
		Assert.NotNull(GameObject.Find("RemoveAds"));
		ExternalInterfaceHandler.Instance.AnswerPurchasesForTest(true);
		Run("click RemoveAds");
		Assert.Equal("1", Pref("RemoveAds"));
		Assert.Null(GameObject.Find("RemoveAds"));
	}

	[Fact]
	public void SettingsAreKeptAcrossARestart()
	{
		Start(0);
		Run("click Settings", "frames 2", "click Music_Off", "click Sound_Off", "click Guide_Off", "click Tutorial_Off");
		Assert.Equal(0f, Field("userCamera", "AudioSource", "volume"));
		// Host.Reset keeps the same POOL_PREFS file, so the following Start reads what the clicks
		// above stored, as after a real restart.
		Host.Reset();
		Start(0);
		Run("click Settings", "frames 2");
		Assert.Equal("0", Pref("MusicVolume"));
		Assert.Equal("0", Pref("gameSound"));
		// Guide_Off stores GuideLines 1 and Tutorial_Off stores TopToDownAn 1, while Tutorial_On
		// below stores HrtuteShow 0.
		Assert.Equal("1", Pref("GuideLines"));
		Assert.Equal("1", Pref("TopToDownAn"));
		Assert.Equal("off", Commands.Find("Music_Off").guiTexture.texture.name);
		Run("click Music_On", "click Tutorial_On");
		Assert.Equal("1", Pref("MusicVolume"));
		Assert.Equal("0", Pref("HrtuteShow"));
	}

	[Fact]
	public void SinglePlayerChoosesAvatarAndDifficultyThenLoadsTheTable()
	{
		Start(0);
		// Three Nexts and one Prev leave the avatar two steps on, so myChar is 2, and the shown
		// texture is avatar3.
		Run("click SinglePlayer", "frames 2", "click Next", "click Next", "click Next", "click Prev", "click HardMode");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("2", Pref("myChar"));
		Assert.Equal("1", Pref("aiChar"));
		Assert.Equal("3", Pref("Difficult"));
		Assert.Equal("2", Pref("LevelToLoad"));
		GUITexture avatar = Commands.Find("Avatar").guiTexture;
		Run("frames 1");
		Assert.Contains(Host.Drawn, d => d.text != null && d.text.EndsWith("."));
		Assert.Equal("avatar3", avatar.texture.name);
		Run("frames 10");
		// Level 1 is loaded first, and the level stored in LevelToLoad, 2, is loaded ten frames
		// later.
		Assert.Equal(2, Application.loadedLevel);
		Run("frames 60", "click Confirm", "frames 60", "click Pause", "frames 60");
		Assert.Contains(Host.Drawn, d => d.texture != null && d.texture.name == "avatar3");
	}
}

public class ShopTests : Game
{
	[Fact]
	public void SuppliesPurchasesAnswerUnpaidAndUnlockNothing()
	{
		Start(0);
		Run("click Supplies", "frames 2", "click RemoveAdsBG", "click UnLockSkillShotsBG");
		Assert.True(Printed("request: InAppNonConsumable 1"));
		Assert.True(Printed("request: InAppNonConsumable 3"));
		Assert.Equal("(none)", Pref("RemoveAds"));
		// An unpaid skill-shots purchase, request 3, leaves the level lock key unwritten.
		Assert.Equal("(none)", Pref("2_Level_1_Lock"));
		Run("click RoomsValue", "frames 2");
		// Clicking RoomsValue leaves the screen unchanged; only RoomsBG opens the rooms list.
		Assert.Equal("Supplies", Screen);
		Run("click RoomsBG", "frames 2");
		Assert.Equal("RoomsScreen", Screen);
	}

	[Fact]
	public void TheChosenRoomIsShownAndUsedByLaterLoads()
	{
		Start(0);
		Run("click Supplies", "frames 2", "click RoomsBG", "frames 2");
		// Rooms are clicked from 3 down to 1, and after each click only that room shows
		// "selected".
		for (int room = 3; room >= 1; room--)
		{
			Run("click Enter_Room" + room);
			Assert.Equal(room.ToString(), Pref("Room_Selected"));
			for (int other = 1; other <= 3; other++)
				Assert.Equal(other == room ? "selected" : "select", Commands.Find("Enter_Room" + other).guiTexture.texture.name);
		}
		Run("click Enter_Room3", "click Back", "frames 2", "click RoomsBG", "frames 2");
		Assert.Equal("selected", Commands.Find("Enter_Room3").guiTexture.texture.name);
		Assert.Equal("select", Commands.Find("Enter_Room1").guiTexture.texture.name);
		Run("click Back", "frames 2", "click Back", "frames 2", "click SinglePlayer", "frames 2", "click EasyMode");
		// Compared with the default room 1 and HardMode, which stored 2, room 3 with EasyMode
		// stores 5.
		Assert.Equal("5", Pref("LevelToLoad"));
		Assert.Equal("1", Pref("Difficult"));
	}

	[Fact]
	public void StickSelectionSetsPowerAndLockedSticksAskToBuy()
	{
		Start(0);
		Run("click Supplies", "frames 2", "click Sticks", "frames 2");
		Assert.Equal("StickSelection", Screen);
		Run("click 2x_PowerStick");
		Assert.True(Printed("request: InAppNonConsumable 2"));
		// The locked 2x stick only sends a store request and leaves the power at 1; once
		// 3x_PowerUnlocked is set, the 3x stick sets 1.5.
		Assert.Equal("1", Pref("StickPower"));
		PlayerPrefs.SetInt("3x_PowerUnlocked", 1);
		Run("click 3x_PowerStick");
		Assert.Equal("1.5", Pref("StickPower"));
		Assert.Equal("stickSelected", Commands.Find("3x_PowerStick").guiTexture.texture.name);
		Assert.Equal("stickNormal", Commands.Find("1x_PowerStick").guiTexture.texture.name);
		Run("click Back", "frames 2");
		Assert.Equal("Supplies", Screen);
	}
}

public class StageTests : Game
{
	[Fact]
	public void StagesPageAndOnlyUnlockedLevelsOpenTheirIntro()
	{
		PlayerPrefs.SetInt("Stage_1Level_1_stars", 2);
		Start(0);
		Run("click SkillShots", "frames 2");
		// Two stored stars light Star2 but not Star3, and Level_2 still shows its lock.
		Assert.Equal("star", Commands.Find("ScreenManager/Stage/Level_1/Star2").guiTexture.texture.name);
		Assert.Equal("noStar", Commands.Find("ScreenManager/Stage/Level_1/Star3").guiTexture.texture.name);
		Assert.Equal("lock", Commands.Find("ScreenManager/Stage/Level_2/Lock").guiTexture.texture.name);
		Run("click Next");
		Assert.Equal("2/2", Commands.Find("PageText").guiText.text);
		// Level_1 on page 2 and the locked Level_2 on page 1 both leave the Stage screen open;
		// only the unlocked Level_1 opens its intro.
		Run("click Level_1");
		Assert.Equal("Stage", Screen);
		Run("click Prvs", "click Level_2");
		Assert.Equal("Stage", Screen);
		Run("click Level_1", "frames 2");
		Assert.Equal("InitialScreen", Screen);
		Assert.Equal("Stage 1", Commands.Find("StageText").guiText.text);
		Assert.Equal("Clear In 5 Shots", Commands.Find("Star1Text").guiText.text);
		Assert.Equal("Clear In 4 Shots", Commands.Find("Star2Text").guiText.text);
		Run("click Let's Play");
		// Let's Play loads level 1 and stores level 4 to be loaded after it.
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("4", Pref("LevelToLoad"));
	}
}
