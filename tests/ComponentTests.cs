/*
 * These tests check single game components that are attached to bare GameObjects through Attach
 * and driven with the frame and pointer commands that Game's Run passes to Commands. Each
 * assertion checks a result the component leaves behind: a transform, a camera rect or flag, a
 * stored preference, an item kept in Host.Drawn or a field. Every test starts from the fresh Host
 * state, fixed 1024x768 screen and private preferences file that Game's constructor sets up. The
 * asserted numbers follow from the stub's fixed 0.02 s frame and its tenth-of-a-pixel mouse axis.
 */
using UnityEngine;
using Xunit;

// Components that no menu or table job reaches, each where it is attached.
public class ComponentTests : Game
{
	static T Attach<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

	[Fact]
	public void TheViewportKeepsItsRatioAgainOnAResize()
	{
		Start(0);
		Camera camera = Commands.Find("userCamera").camera;
		// The asserted values match a centred 4:3 viewport: at 1920x1080 the width is 0.75 × 1920
		// = 1440 = 1080 × 4/3, leaving 240 px, or 0.125, on each side.
		Run("resize 1920 1080", "frames 2");
		Assert.Equal(0.125f, camera.rect.x, 3);
		Assert.Equal(0.75f, camera.rect.width, 3);
		// On a square 800x800 screen the bars move to the top and bottom instead: a height of 0.75
		// × 800 = 600 = 800 × 3/4, with 100 px, or 0.125, above and below.
		Run("resize 800 800", "frames 1");
		Assert.Equal(0.125f, camera.rect.y, 3);
		Assert.Equal(0.75f, camera.rect.height, 3);
	}

	static SliderManager Slider(string name)
	{
		SliderManager slider = Attach<SliderManager>(name);
		slider._sliderBG = Scenes.Image(null, name + "BG", 0.5f, 0.5f, 0.6f, 0.05f);
		slider._sliderTab = Scenes.Image(null, name + "Tab", 0.5f, 0.5f, 0.02f, 0.05f);
		slider._filledBar = Scenes.Image(null, name + "Filled", 0.5f, 0.5f, 0f, 0.05f);
		slider._tabMinimumPosition = 0.2f;
		slider._tabMaximumPosition = 0.8f;
		slider._key = "Sensitivity";
		return slider;
	}

	[Fact]
	public void TheSliderTabFollowsADragAndStoresItsValue()
	{
		SliderManager slider = Slider("Slider");
		Run("frames 1");
		// The first value, 0.78 of the tab's range 0.2 to 0.8.
		Assert.Equal(0.668f, slider._sliderTab.transform.position.x, 3);
		Run("down 512 384", "drag 1000 384");
		// 1000/1024 is about 0.98 of the screen, past the tab's maximum, so the tab stops at 0.8.
		Assert.Equal(0.8f, slider._sliderTab.transform.position.x, 3);
		// Released at 0.65 of the screen, the tab's range 0.2 to 0.8 stores 0.75, and the tab stays there.
		Run("drag 665.6 384", "up +0 +0", "frames 1");
		Assert.Equal(0.75f, PlayerPrefs.GetFloat("Sensitivity"), 3);
		Assert.Equal(0.65f, slider._sliderTab.transform.position.x, 3);
		// A slider started again keeps the stored value.
		SliderManager again = Slider("Again");
		Run("frames 1");
		Assert.Equal(0.75f, PlayerPrefs.GetFloat("Sensitivity"), 3);
		Assert.Equal(0.65f, again._sliderTab.transform.position.x, 3);
	}

	[Fact]
	public void TheGuiSliderTakesItsValueFromThePointer()
	{
		SliderTest slider = Attach<SliderTest>("SliderTest");
		// With the 768 px high screen, a pointer at y 728 lies 768 − 728 = 40 px from the top in
		// GUI coordinates, because GUI.Mouse flips y.
		Run("down 75 728", "frames 1");
		Assert.Equal(5f, slider.hSliderValue, 3);
	}

	[Fact]
	public void TheCameraTurnsWithTheTouchOrTheMouse()
	{
		CameraRotate rotate = Attach<CameraRotate>("Stadium");
		Run("frames 1", "down 500 300", "drag +30 +0");
		Assert.Equal(30f, rotate.transform.eulerAngles.y, 2);
		// Application.platform is a static field that Game's constructor does not set, so it is
		// restored below before the asserts can fail.
		Application.platform = RuntimePlatform.OSXEditor;
		CameraRotate desktop = Attach<CameraRotate>("DesktopStadium");
		Run("frames 1", "drag +30 +0");
		Application.platform = RuntimePlatform.IPhonePlayer;
		// Mouse X is a tenth of the pointer's move.
		Assert.Equal(3f, desktop.transform.eulerAngles.y, 2);
		Assert.Equal(30f, rotate.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void TheCarsCircleWhileTheTopCameraIsOff()
	{
		Testscript cars = Attach<Testscript>("Track");
		cars.car1 = new GameObject("Car1");
		cars.car2 = new GameObject("Car2");
		cars.car1.transform.position = new Vector3(10, 0, 0);
		cars.topCamera = Attach<Camera>("Top");
		cars.stadiumCamera = Attach<Camera>("StadiumCamera");
		cars.topCamera.enabled = false;
		cars.stadiumCamera.enabled = false;
		// Ten frames of 0.02 s give 0.2 s, and 0.2 s at 100 degrees a second gives 20 degrees.
		Run("frames 10");
		// 100 degrees a second, negated: car 1 turns 20 degrees from x toward z in ten frames.
		Assert.Equal(10f * Mathf.Cos(20f * Mathf.Deg2Rad), cars.car1.transform.position.x, 3);
		Assert.Equal(10f * Mathf.Sin(20f * Mathf.Deg2Rad), cars.car1.transform.position.z, 3);
		// With the top camera off, the stadium camera is switched on; turning the top camera on
		// switches it off again within one frame.
		Assert.True(cars.stadiumCamera.enabled);
		cars.topCamera.enabled = true;
		Run("frames 1");
		Assert.False(cars.stadiumCamera.enabled);
	}

	[Fact]
	public void TheSwitchButtonFlipsTheBackground()
	{
		shadowfollow background = Attach<shadowfollow>("Background");
		background.bgTexture = new Texture[] { Scenes.Blank("day"), Scenes.Blank("night") };
		Run("frames 1");
		Assert.Contains(Host.Drawn, d => d.texture == background.bgTexture[0]);
		// A GUI y of 50 is 768 − 718 from the bottom; one click moves index from 0 to 1 and
		// changes the drawn background.
		Run("click 50 718");
		Assert.Equal(1, background.index);
		Assert.Contains(Host.Drawn, d => d.texture == background.bgTexture[1]);
	}

	[Fact]
	public void ShotTestDrivesTheCueBallForward()
	{
		ShotTest shot = Attach<ShotTest>("ShotTest");
		shot.allballs = new GameObject[16];
		shot.allballs[15] = new GameObject("whiteball");
		Run("frames 10");
		// Ten frames of 0.02 s at 50 units a second move the cue ball 10 units along z.
		Assert.Equal(50 * 0.02f * 10, shot.allballs[15].transform.position.z, 3);
	}

	[Fact]
	public void TheCuePositionIsStoredIntoTheChosenLevel()
	{
		Edit_CuePosition edit = Attach<Edit_CuePosition>("EditCue");
		edit._levelManager = Attach<LevelManager>("Levels");
		edit._levelManager.enabled = false;
		edit._levelManager._level = new LevelInfo[] { new LevelInfo(), new LevelInfo() };
		edit._cueBall = new GameObject("Cue").transform;
		edit._cueBall.position = new Vector3(1, 2, 3);
		edit._saveAtIndex = 1;
		edit._saveCuePosition = true;
		Run("frames 1");
		Assert.Equal(new Vector3(1, 2, 3), edit._levelManager._level[1]._cuePosition);
		// After one frame the flag is cleared, so the position is copied into the level only once.
		Assert.False(edit._saveCuePosition);
	}
}
