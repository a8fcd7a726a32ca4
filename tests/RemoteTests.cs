/*
 * Tests for the two remote-control levels (RC_4Button and FootbotsSM) that feed scripted touches,
 * taps and waits through Play. Each test then checks the seven-int frames that
 * OctopusWrapper.Instance collects in Received, either the last one or how many arrive during a
 * wait. Remote loads the level, connects a robot and empties that list, so a test sees only the
 * frames its own input caused. Setup lambdas change Screen or ApplicationData values before the
 * level starts.
 */
using UnityEngine;
using Xunit;

// The two remote controls drive the connected robot.
public class RemoteTests
{
	/// <summary>
	/// Returns the wrapper's own list rather than a copy, so clearing or counting Frames acts on
	/// the list the wrapper appends to.
	/// </summary>
	static System.Collections.Generic.List<int[]> Frames { get { return OctopusWrapper.Instance.Received; } }

	// The remote's level with a robot connected and the frames of its start left out.
	static void Remote(string level, System.Action setup)
	{
		Play.Fresh(level, false, setup);
		Play.Connect("G4-1");
		// Emptied after Connect so that frames sent while connecting don't count; Assert.Empty and
		// the InRange counts below depend on this.
		Frames.Clear();
	}

	[Fact]
	public void StaticPadDrivesTheWheelsAtMostEveryThirdOfASecondAndTheReleaseStops()
	{
		Remote("RC_4Button", null);
		Play.Do("touch 0 Began 438 697", "wait 1");
		// A steady press over one second gives 3 or 4 frames at a third-of-a-second pace,
		// depending on where the first send falls, e.g. at 0, 0.33, 0.67 and 1.0 s.
		Assert.InRange(Frames.Count, 3, 4);
		Assert.All(Frames, f => Assert.Equal(new[] { 1, 6, 1, 6, 0, 0, 100 }, f));

		Play.Do("touch 0 Ended 438 697");
		// Lifting the finger sends one more frame that keeps the first and third entries but
		// zeroes the second and fourth.
		Assert.Equal(new[] { 1, 0, 1, 0, 0, 0, 100 }, Play.LastFrame());
	}

	/// <summary>
	/// Points around the pad centre at 438,697: 638 and 238 at y 497 give mirrored 6/3 and 3/6
	/// pairs, the two y 297 rows give 22/22 despite a 10 px x shift, and 418,447 or 440,497 give
	/// zeros.
	/// </summary>
	[Theory]
	[InlineData(638, 497, 1, 6, 1, 3)]
	[InlineData(238, 497, 1, 3, 1, 6)]
	[InlineData(428, 297, 1, 22, 1, 22)]
	[InlineData(438, 297, 1, 22, 1, 22)]
	[InlineData(288, 447, 1, 0, 1, 5)]
	[InlineData(418, 447, 1, 0, 1, 0)]
	[InlineData(440, 497, 1, 0, 1, 0)]
	public void EachQuadrantDeadZoneAndPullBackHasItsLevels(float x, float y, int e1, int m1, int e2, int m2)
	{
		Remote("RC_4Button", null);
		// Waiting 0.4 s is longer than the one-third-second interval, so at least one frame has
		// been sent before LastFrame is read.
		Play.Do("touch 0 Began " + x + " " + y, "wait 0.4");
		Assert.Equal(new[] { e1, m1, e2, m2, 0, 0, 100 }, Play.LastFrame());
	}

	[Fact]
	public void OnA768PixelHighScreenATouchHitsTheButtonWhereItIsDrawn()
	{
		Remote("RC_4Button", () => { Screen.width = 1024; Screen.height = 768; });
		Play.Do("tap 900 631");
		// Gives the same frame as the tap at 1724,1262 on the default screen in the button test
		// below.
		Assert.Equal(new[] { 0, 0, 0, 0, 1, 29, 255 }, Play.LastFrame());
	}

	[Fact]
	public void SpeedSettingScalesTheLevels()
	{
		Remote("RC_4Button", () => ApplicationData.gSpeed = 0.85f);
		// The same press that gives 6/6 at the default speed gives 10/10 with gSpeed at 0.85.
		Play.Do("touch 0 Began 438 697", "wait 0.4");
		Assert.Equal(new[] { 1, 10, 1, 10, 0, 0, 100 }, Play.LastFrame());
	}

	[Fact]
	public void FloatingPadAppearsWhereALeftTouchBeginsAndNotForARightOne()
	{
		Remote("RC_4Button", () => ApplicationData.gIsPadStatic = 0);
		// With gIsPadStatic at 0, a touch at x 1500 sends nothing, so no pad appears there.
		Play.Do("touch 1 Began 1500 700", "wait 0.1");
		Assert.Empty(Frames);

		Play.Do("touch 1 Ended 1500 700", "touch 0 Began 300 500", "touch 0 Moved 300 700", "wait 0.4");
		// The pad base is drawn offset from the point where the touch began: 300 - 338.5 puts its
		// rect at x -38.5.
		Assert.True(GUI.lastFrame.Exists(c => c.text == "stick_base" && c.rect.x == 300 - 338.5f));
		Assert.Equal(new[] { 1, 6, 1, 6, 0, 0, 100 }, Play.LastFrame());
	}

	[Fact]
	public void CatchKickAndSpinButtonsSendTheirFramesAndReleases()
	{
		Remote("RC_4Button", null);
		Play.Do("tap 1724 1262");
		Assert.Equal(new[] { 0, 0, 0, 0, 1, 29, 255 }, Play.LastFrame());
		// Waiting 0.4 s after the tap produces a follow-up frame in which the 29 becomes 0.
		Play.Do("wait 0.4");
		Assert.Equal(new[] { 0, 0, 0, 0, 1, 0, 255 }, Play.LastFrame());

		Play.Do("tap 1724 662");
		Assert.Equal(new[] { 0, 0, 0, 0, 1, 16, 255 }, Play.LastFrame());

		// The tap at 1224,768 sends a frame with 8/24 and a last entry of 20, not 100.
		Play.Do("wait 0.4", "tap 1224 768");
		Assert.Equal(new[] { 1, 8, 1, 24, 0, 0, 20 }, Play.LastFrame());
	}

	[Fact]
	public void FullEnergyEnablesUnscaledTurboForFiveSeconds()
	{
		Remote("RC_4Button", null);
		Play.Do("tap 1228 275");
		// Right after the level starts, the button is still grey; the 10.5 s wait lets it turn
		// golden.
		Assert.True(Play.Shows("texture", "grey_button_turbo"));
		Play.Do("wait 10.5", "tap 1228 275", "touch 0 Began 438 697", "wait 0.2");
		Assert.True(Play.Shows("texture", "golden_button_turbo"));
		// While active, the pad gives 12/12 instead of 6/6; after 5.5 s more it is grey again and
		// the values go back to 6/6.
		Assert.Equal(new[] { 1, 12, 1, 12, 0, 0, 100 }, Play.LastFrame());

		Play.Do("wait 5.5");
		Assert.True(Play.Shows("texture", "grey_button_turbo"));
		Assert.Equal(new[] { 1, 6, 1, 6, 0, 0, 100 }, Play.LastFrame());
	}

	[Fact]
	public void InAutoModeAHeldCatchTurnsIntoAKickWithACountDown()
	{
		Remote("RC_4Button", () => ApplicationData.gAutoMode = 5);
		// The label starts at 5, the gAutoMode value, while touch 2 is held on the button.
		Play.Do("touch 2 Began 1724 1262", "wait 0.1");
		Assert.True(Play.Shows("label", "5"));
		Play.Do("wait 4.5");
		Assert.Equal(new[] { 0, 0, 0, 0, 1, 29, 255 }, Play.LastFrame());
		Play.Do("wait 0.8");
		// About 5.4 s into the hold, the 29 frame has been followed by a 16 frame, and no "0"
		// label is showing by the end.
		Assert.Equal(new[] { 0, 0, 0, 0, 1, 16, 255 }, Play.LastFrame());
		Assert.False(Play.Shows("label", "0"));
	}

	[Fact]
	public void SpeedButtonStepsAndWrapsAndBackStopsTheRobot()
	{
		Remote("RC_4Button", null);
		// The first tap on the button at 1948,50 shows "0.5".
		Play.Do("tap 1948 50", "wait 0.1");
		Assert.True(Play.Shows("button", "0.5"));
		((RC_4Button)Object.FindObjectsOfType(typeof(RC_4Button))[0]).motorFactor = 0.95f;
		// With motorFactor forced to 0.95, the next step shows "0.3" instead of going higher.
		Play.Do("tap 1948 50", "wait 0.1");
		Assert.True(Play.Shows("button", "0.3"));

		Play.Do("tap 200 1462");
		// Back sends 1,0,1,0,1,0,1 and loads 2_select.
		Assert.Equal(new[] { 1, 0, 1, 0, 1, 0, 1 }, Play.LastFrame());
		Assert.Equal("2_select", Player.loadedLevel);
	}

	[Fact]
	public void SoloPadDrivesEveryFifthOfASecondWithTheCharactersFactor()
	{
		Remote("FootbotsSM", () => ApplicationData.gSelectCharacter = 1);
		// With gSelectCharacter 1, a 200 px downward drag gives 10 here, not 6, and 4 to 6 such
		// frames over a second fit a fifth-of-a-second pace.
		Play.Do("touch 0 Began 300 500", "touch 0 Moved 300 700", "wait 1");
		Assert.InRange(Frames.FindAll(f => f[1] == 10).Count, 4, 6);
		Assert.Equal(new[] { 1, 10, 1, 10, 0, 0, 255 }, Play.LastFrame());

		Play.Do("touch 0 Ended 300 700");
		Assert.Equal(new[] { 1, 0, 1, 0, 0, 0, 255 }, Play.LastFrame());

		Play.Do("touch 0 Began 300 700", "touch 0 Moved 300 500", "wait 0.3");
		// Dragging upward instead gives 26/26, and a move down-left gives 0 for the second entry
		// and 9 for the fourth.
		Assert.Equal(new[] { 1, 26, 1, 26, 0, 0, 255 }, Play.LastFrame());

		Play.Do("touch 0 Moved 150 650", "wait 0.3");
		Assert.Equal(new[] { 1, 0, 1, 9, 0, 0, 255 }, Play.LastFrame());
	}

	[Fact]
	public void SoloKickCyclesSpinsTurboAndBack()
	{
		Remote("FootbotsSM", null);
		int[] kicks = new int[3];
		// Entry 5 reads 32, then 16, then 0 over three taps on the same button.
		for (int i = 0; i < 3; i++)
		{
			Play.Do("tap 1341 1312");
			kicks[i] = Play.LastFrame()[5];
		}
		Assert.Equal(new[] { 32, 16, 0 }, kicks);

		Play.Do("tap 1574 768");
		Assert.Equal(new[] { 1, 11, 1, 27, 0, 0, 30 }, Play.LastFrame());

		// The character is left at its default here, yet the turbo frame matches the 12/12 of
		// RC_4Button.
		Play.Do("wait 10.5", "tap 1327 275", "touch 0 Began 300 500", "touch 0 Moved 300 700", "wait 0.3");
		Assert.Equal(new[] { 1, 12, 1, 12, 0, 0, 255 }, Play.LastFrame());

		Play.Do("tap 200 1480");
		Assert.Equal("2_select", Player.loadedLevel);
	}
}
