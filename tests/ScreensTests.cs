/*
 * Tests for the non-remote screens, each starting from Play.Fresh and driven by scripted taps and
 * waits. They check the loaded level name, which GameObjects are active, the GUI controls drawn in
 * the last frame, the "sound:" lines in Play.Log and the ApplicationData settings. Some tests
 * replace fields on scene objects, such as the opening's timePeriod, before waiting.
 */
using UnityEngine;
using Xunit;

// Splash, opening, select screen, settings, music and the spinning planets.
public class ScreensTests
{
	/// <summary>
	/// GameObject.Find returns only active objects, so this is false both for a missing object and
	/// for an inactive one.
	/// </summary>
	static bool Active(string name) { return GameObject.Find(name) != null; }

	[Theory]
	[InlineData("0_splash")]
	[InlineData("1_opening")]
	[InlineData("2_select")]
	[InlineData("Programming")]
	[InlineData("FootbotsSM")]
	[InlineData("RC_4Button")]
	[InlineData("Test_UIConnect")]
	public void EveryLevelBuildsAndRuns(string level)
	{
		Play.Fresh(level);
		// 0.3 s is well inside the splash's five seconds, so even 0_splash is still the loaded
		// level when the check runs.
		Play.Do("wait 0.3");
		Assert.Equal(level, Player.loadedLevel);
	}

	[Fact]
	public void SplashLoadsTheOpeningAfterFiveSeconds()
	{
		Play.Fresh("0_splash");
		// The checks at 4.6 s and 5.2 s bracket the five-second switch.
		Play.Do("wait 4.6");
		Assert.Equal("0_splash", Player.loadedLevel);
		Play.Do("wait 0.6");
		Assert.Equal("1_opening", Player.loadedLevel);
	}

	[Fact]
	public void OpeningPlaysEachSoundOnceAtItsStateAndPullsTheExplodedPartsBack()
	{
		Play.Fresh("1_opening", false, null);
		opening o = (opening)Object.FindObjectsOfType(typeof(opening))[0];
		// The 19 replacement periods add up to 16 s, less than the two 10 s waits that follow.
		o.timePeriod = new float[] { 0.2f, 0.2f, 0.2f, 3.1f, 0.7f, 0.2f, 0.2f, 2.1f, 0.2f, 0.2f, 1, 1, 3.6f, 0.2f, 0.2f, 0.2f, 0.2f, 2.1f, 0.2f };
		Play.Do("wait 10");
		Assert.False(Active("smallRobot"));
		Transform head = o.robotExpoPoint.GetChild(0);
		Assert.NotEmpty(head.rigidbody.forces);
		Assert.NotEqual(new Vector3(-0.5f, 0, 0), head.localPosition);

		Play.Do("wait 10");
		// Compared as strings, so the check works at the precision Vector3.ToString prints instead
		// of needing an exact float match.
		Assert.Equal(new Vector3(-0.5f, 0, 0).ToString(), head.localPosition.ToString());
		Assert.False(Active("elephant"));
		// The exact five-element match in order means each of these sounds is logged once and no
		// other sound line appears.
		string[] sounds = System.Array.FindAll(Play.Log.ToString().Split('\n'), l => l.StartsWith("sound:"));
		Assert.Equal(new[] { "sound: resBGM.MAIN plays (loop)", "sound: resSE.TANK_LAUNCH plays", "sound: resSE.EXPLOSION plays",
			"sound: resSE.PYO plays", "sound: resSE.ASSEMBLE plays" }, sounds);
	}

	[Fact]
	public void ATapFadesTheOpeningIntoTheSelectScreenWithTheSameMusic()
	{
		Play.Fresh("1_opening");
		Play.Do("tap 1000 700", "wait 1.6");
		Assert.Equal("1_opening", Player.loadedLevel);
		Play.Do("wait 0.6");
		Assert.Equal("2_select", Player.loadedLevel);
		Object[] music = Object.FindObjectsOfType(typeof(MusicControl));
		Assert.Single(music);
		// Only one MusicControl exists after the level change, and its background music is still
		// playing.
		Assert.True(((MusicControl)music[0]).sourceBGM.isPlaying);

		Play.Do("tap 625 768", "wait 2", "tap 1828 74", "wait 0.1", "tap 348 356", "wait 0.1", "tap 200 1462", "wait 0.1");
		Assert.Equal("2_select", Player.loadedLevel);
		// The same MusicControl instance is still the only one after visiting other pages and
		// coming back.
		Assert.Equal(music, Object.FindObjectsOfType(typeof(MusicControl)));
	}

	[Fact]
	public void APlanetTapFliesInToItsFirstBotAndPrevNextAndBackWork()
	{
		Play.Fresh("2_select");
		Play.Do("tap 1000 100", "wait 2");
		// A tap at 1000,100 draws no GUI at all after two seconds.
		Assert.Empty(GUI.lastFrame);

		Play.Do("tap 1423 768", "wait 2", "show Main Camera");
		Assert.Equal(GameObject.Find("mTech").transform.position, GameObject.Find("Main Camera").transform.position);
		// "show Main Camera" writes the camera's state into Play.Log, and the line must carry
		// mTech's position.
		Assert.Contains("Main Camera: active, position " + GameObject.Find("mTech").transform.position, Play.Log.ToString());
		Assert.True(Active("bot1_0") && Active("mTechBG"));
		Assert.True(Play.Shows("texture", "mBlueInfoTexture[0]"));

		Play.Do("tap 1980 734");
		Assert.True(Active("bot1_1") && !Active("bot1_0"));
		// Two taps at 965,734 starting from bot1_1 land on bot1_2.
		Play.Do("tap 965 734", "tap 965 734");
		Assert.True(Active("bot1_2") && !Active("bot1_1"));

		Play.Do("tap 1828 1462", "wait 2");
		Assert.False(Active("bot1_2") || Active("mTechBG"));
		Assert.Equal(GameObject.Find("mOrg").transform.position, GameObject.Find("Main Camera").transform.position);
	}

	[Fact]
	public void AMenuButtonStopsTheMusicKeepsTheChoiceAndComingBackOpensTheMenu()
	{
		Play.Fresh("2_select");
		MusicControl music = (MusicControl)Object.FindObjectsOfType(typeof(MusicControl))[0];
		music.playBGM(MusicControl.eBGM.MAIN, true);
		Play.Do("tap 625 768", "wait 2", "tap 1980 734", "tap 1828 74", "wait 0.1");
		Assert.True(Play.Shows("texture", "mRedMenuTexture[0]"));

		Play.Do("tap 508 748");
		Assert.Equal("FootbotsSM", Player.loadedLevel);
		Assert.False(music.sourceBGM.isPlaying);
		// The selection sound replaces the music and is the clip left on sourceSE.
		Assert.Equal("resSE.SELECT", music.sourceSE.clip.name);
		Assert.Equal(0, ApplicationData.gSelectPlane);
		Assert.Equal(1, ApplicationData.gSelectCharacter);

		// Coming back from FootbotsSM reopens the menu of the bot chosen before, bot0_1.
		Play.Do("tap 200 1480", "wait 0.1");
		Assert.True(Play.Shows("texture", "mRedMenuTexture[0]"));
		Assert.True(Active("bot0_1"));
	}

	[Fact]
	public void SettingsPageChoosesSnapsTheSpeedAndBackSavesThemForTheNextStart()
	{
		Play.Fresh("2_select", false, () => ApplicationData.gIsFirst = 0);
		Play.Do("tap 780 206", "wait 0.1");
		Assert.True(Play.Shows("texture", "mSettingAutoOptionOn[0]"));
		Assert.False(Play.Shows("button", "skin mSettingAutoOptionSkin[0]"));

		// The three taps set gAutoMode to 10, turn off the static pad and pick the 0.55 speed.
		Play.Do("tap 1673 1040", "tap 1578 377", "tap 1310 700");
		Assert.Equal(10, ApplicationData.gAutoMode);
		Assert.Equal(0, ApplicationData.gIsPadStatic);
		Assert.Equal(0.55f, ApplicationData.gSpeed);
		Play.Do("tap 1716 700");
		Assert.Equal(0.85f, ApplicationData.gSpeed);
		// Taps at x 1005, 1310, 1513 and 1716 give 0.4, 0.55, 0.7 and 0.85, so speed rises from
		// left to right.
		Play.Do("tap 1005 700");
		Assert.Equal(0.4f, ApplicationData.gSpeed);
		Play.Do("tap 1513 700");
		Assert.Equal(0.7f, ApplicationData.gSpeed);

		Play.Do("tap 1828 1462");
		// After this reload the three settings still hold the values chosen before Back.
		Play.Fresh("1_opening", true, null);
		Assert.Equal(10, ApplicationData.gAutoMode);
		Assert.Equal(0.7f, ApplicationData.gSpeed);
		Assert.Equal(0, ApplicationData.gIsPadStatic);
	}

	[Fact]
	public void OnANarrowerScreenTheRightSideButtonsKeepTheirDistanceFromTheEdge()
	{
		Play.Fresh("2_select", false, () => { Screen.width = 960; Screen.height = 640; });
		Play.Do("tap 260 320", "wait 2");
		GUI.Control next = GUI.lastFrame.Find(c => c.text == "skin mInfoButtonSkin[1]");
		// 2195 * 960 / 2304 is about 914.58, so the button's x is compared to two decimal places.
		Assert.Equal(2195 * 960 / 2304f, next.rect.x, 2);

		Play.Do("tap 940 320");
		Assert.True(Active("bot0_1"));
	}

	[Fact]
	public void PlanetsSpinAboutTheUpAxisAtOneRadianASecond()
	{
		Play.Fresh("2_select");
		Transform planet = GameObject.Find("planet_tech").transform;
		Quaternion before = planet.rotation;
		float start = Time.time;
		Play.Do("wait 1");
		// Angle of the relative rotation is 2 acos(|w|); Min clamps rounding above 1, which would
		// make Acos return NaN.
		float angle = 2 * (float)System.Math.Acos(System.Math.Min(1, System.Math.Abs((Quaternion.Inverse(before) * planet.rotation).w)));
		Assert.Equal(Time.time - start, angle, 1);
		// A near-zero x part of the relative rotation means the turn has no x-axis component.
		Assert.Equal(0, (Quaternion.Inverse(before) * planet.rotation).x, 3);
	}
}
