/*
 * Each test enters the Programming level with Play.Fresh and drives it with Play.Do commands. It
 * then checks block values read through ProgrammingControl, sprites, labels, positions and
 * PlayerPrefs, and, with a robot from Play.Connect, the motor frames received. Blocks run from
 * BlockItem001 to BlockItem180, and a fresh level has block 1 selected in a one-block frame.
 */
using UnityEngine;
using Xunit;

// The Programming level: setting blocks, moving the selection, the edit group, play and exit.
public class ProgrammingTests
{
	static ProgrammingControl Control { get { return ProgrammingControl.GetInstance(); } }

	/// <summary>
	/// Columns 0, 1 and 2 of a block hold its way, ball and turbo values, in the same order that
	/// the save string and the motor table use.
	/// </summary>
	static int Way(int block) { return Control.GetDisplayIndex(block, 0); }
	static int Ball(int block) { return Control.GetDisplayIndex(block, 1); }

	[Fact]
	public void ForwardClickTogglesTheSelectedBlockAndItsBrick()
	{
		Play.Fresh("Programming");
		Play.Do("click ForwardBtn");
		Assert.Equal(1, Way(1));
		Assert.Equal("program_cube_fornt", Play.Sprite("BlockItem001/brick0"));

		Play.Do("click ForwardBtn");
		Assert.Equal(0, Way(1));
		Assert.Equal("program_cube_green", Play.Sprite("BlockItem001/brick0"));
	}

	[Fact]
	public void ARangeIsSetWhenMixedAndToggledWhenUniform()
	{
		Play.Fresh("Programming");
		// Block 2 gets shoot first. Then the frame on block 1 is dragged 440 to cover blocks 1 to
		// 3, and iFrameGap counts those three blocks.
		Play.Do("click BlockItem002", "click ShootBtn", "click BlockItem001", "drag RightFrameObj 440 0");
		Assert.Equal(3, DragFrameControl.iFrameGap);

		// The range is mixed, so shoot sets all three blocks to 2 and leaves block 4, which is
		// outside, alone. A second click on the now uniform range clears them.
		Play.Do("click ShootBtn");
		Assert.Equal(new[] { 2, 2, 2, 0 }, new[] { Ball(1), Ball(2), Ball(3), Ball(4) });

		Play.Do("click ShootBtn");
		Assert.Equal(new[] { 0, 0, 0 }, new[] { Ball(1), Ball(2), Ball(3) });
	}

	[Fact]
	public void LeftGroupPopsThenItsChoiceSetsTheTurnAndAHoldPopsItAgain()
	{
		Play.Fresh("Programming");
		// A click pops the left group without changing the block. The chosen turn then sets way 4
		// and both sprites, and hides the group.
		Play.Do("click LeftBtn", "wait 0.4");
		Assert.True(DirectLeftBtnControl.GetInstance().IsDirectGroupShowed());
		Assert.Equal(0, Way(1));

		Play.Do("click Rotate_left_2", "wait 0.4");
		Assert.Equal(4, Way(1));
		Assert.Equal("program_cube_leftrotate", Play.Sprite("BlockItem001/brick0"));
		Assert.Equal("program_left_rotate", Play.Sprite("LeftBtn"));
		Assert.False(DirectLeftBtnControl.GetInstance().IsDirectGroupShowed());

		// With the group hidden, a click toggles the block's turn off instead of popping the
		// group. Holding the button for 1.2 s pops it.
		Play.Do("click LeftBtn");
		Assert.Equal(0, Way(1));

		Play.Do("press LeftBtn", "wait 1.2");
		Assert.True(DirectLeftBtnControl.GetInstance().IsDirectGroupShowed());
	}

	[Fact]
	public void RightGroupChoicesSetTheTwoRightTurns()
	{
		Play.Fresh("Programming");
		Play.Do("click RightBtn", "wait 0.4", "click Rotate_right_1", "wait 0.4");
		Assert.Equal((int)ProgrammingControl.Way.right1, Way(1));
		Assert.Equal("program_cube_right", Play.Sprite("BlockItem001/brick0"));

		Play.Do("click RightBtn", "press RightBtn", "wait 1.2", "release RightBtn", "click Rotate_right_2", "wait 0.4");
		Assert.Equal((int)ProgrammingControl.Way.right2, Way(1));
		Assert.Equal("program_right_rotate", Play.Sprite("RightBtn"));
	}

	[Fact]
	public void ArrowsMoveTheFrameOneBlockAndStopAtBothEnds()
	{
		Play.Fresh("Programming");
		// The frame starts on block 1, so moving left stays there. At block 180, moving right
		// stays there too.
		Play.Do("click LeftBtnFlag");
		Assert.Equal(1, ProgrammingBlockControl.iSelectedIndex);

		Play.Do("click RightBtnFlag", "click RightBtnFlag");
		Assert.Equal(3, ProgrammingBlockControl.iSelectedIndex);
		Assert.Equal("3", Play.Label("LeftFrameLabel"));
		// The three-argument Assert.Equal compares the x positions after rounding them to 3
		// decimal places.
		Assert.Equal(Play.X("BlockItem003"), Play.X("FramBox"), 3);

		Play.Do("click BlockItem180", "click RightBtnFlag");
		Assert.Equal(180, ProgrammingBlockControl.iSelectedIndex);
	}

	[Fact]
	public void DraggingTheHandlesSelectsARangeAndABlockNearTheEndPullsItBack()
	{
		Play.Fresh("Programming");
		// Each 220 of drag moves a handle one block: 660 takes the right end from 1 to 4. Then 220
		// takes the left end from 1 to 2, which leaves a three-block frame.
		Play.Do("drag RightFrameObj 660 0");
		Assert.Equal("4", Play.Label("RightFrameLabel"));
		Assert.Equal("4", Play.Label("FrameBarLabel"));

		Play.Do("drag LeftFrameObj 220 0");
		Assert.Equal("2", Play.Label("LeftFrameLabel"));
		Assert.Equal(2, ProgrammingBlockControl.iSelectedIndex);
		Assert.Equal(3, DragFrameControl.iFrameGap);

		// Selecting block 179 with a three-block frame would run past 180, so the frame is
		// expected on blocks 178 to 180.
		Play.Do("click BlockItem179");
		Assert.Equal(178, ProgrammingBlockControl.iSelectedIndex);
		Assert.Equal("180", Play.Label("RightFrameLabel"));
	}

	[Fact]
	public void DraggingTheStripScrollsItAndAlignsABlockToTheLeftFlag()
	{
		Play.Fresh("Programming");
		Assert.Equal("1", Play.Label("LeftFlagLabel"));
		Assert.Equal("8", Play.Label("RightFlagLabel"));

		// A drag of 700 is about 3.2 blocks. The strip settles three blocks on, with block 4 on
		// the left flag and the eight visible blocks now 4 to 11.
		Play.Do("drag ProgramScrollPanel -700 0", "wait 0.1");
		Assert.Equal("4", Play.Label("LeftFlagLabel"));
		Assert.Equal("11", Play.Label("RightFlagLabel"));
		Assert.Equal(Play.X("LeftFlag"), Play.X("BlockItem004"), 3);
	}

	[Fact]
	public void EditButtonPopsTheGroupAndHidesItAgain()
	{
		Play.Fresh("Programming");
		Play.Do("click EditBtn", "wait 0.8");
		Assert.True(MenuEditConrol.GetInstance().GetEditGroupShowed());
		Assert.Equal(Play.X("InsertTrans"), Play.X("InsertBtn"), 3);

		Play.Do("click EditBtn", "wait 1");
		Assert.False(MenuEditConrol.GetInstance().GetEditGroupShowed());
		Assert.Equal(Play.X("EditBtn"), Play.X("InsertBtn"), 3);
	}

	[Fact]
	public void InsertShiftsBlocksRightByTheFrameWidthAndDeleteShiftsThemBack()
	{
		Play.Fresh("Programming");
		Control.SetBlockSpritebyIndex(1, 0, 1);
		Control.SetBlockSpritebyIndex(2, 0, 2);
		Control.SetBlockSpritebyIndex(180, 0, 3);
		// A 220 drag makes the frame blocks 1 and 2, so insert pushes everything two blocks right.
		// Blocks 1 and 2 become 0, their ways move to 3 and 4, and block 180's way drops off the
		// end.
		Play.Do("drag RightFrameObj 220 0", "click InsertBtn");
		Assert.Equal(new[] { 0, 0, 1, 2, 0 }, new[] { Way(1), Way(2), Way(3), Way(4), Way(180) });
		Assert.Equal("program_cube_green", Play.Sprite("BlockItem003/brick0"));

		// The values move at once, but the brick sprites catch up only after the wait.
		Play.Do("wait 1.2");
		Assert.Equal("program_cube_fornt", Play.Sprite("BlockItem003/brick0"));

		Control.SetBlockSpritebyIndex(180, 0, 3);
		// Delete removes the same two-block frame and shifts back, so ways 1 and 2 return to
		// blocks 1 and 2 and the last two blocks become 0.
		Play.Do("click DeleteBtn", "wait 1.2");
		Assert.Equal(new[] { 1, 2, 0, 0, 0 }, new[] { Way(1), Way(2), Way(3), Way(179), Way(180) });
		Assert.Equal("program_cube_back", Play.Sprite("BlockItem002/brick0"));
	}

	[Fact]
	public void ClearAsksAndOnlyYesEmptiesTheBlocks()
	{
		Play.Fresh("Programming");
		// Clear waits for consent. No keeps the forward block; Yes empties it.
		Play.Do("click ForwardBtn", "click EditBtn", "wait 0.8", "click ClearBtn");
		Assert.True(Control.GetWaitUserConsent());

		Play.Do("click ClearNo", "wait 1");
		Assert.False(Control.GetWaitUserConsent());
		Assert.Equal(1, Way(1));

		Play.Do("click EditBtn", "wait 0.8", "click ClearBtn", "click ClearYes");
		Assert.Equal(0, Way(1));
		Assert.Equal("program_cube_green", Play.Sprite("BlockItem001/brick0"));
	}

	[Fact]
	public void SaveYesWritesTheBlocksAndEnteringAgainLoadsThem()
	{
		Play.Fresh("Programming", false, () => { ApplicationData.gSelectPlane = 1; ApplicationData.gSelectCharacter = 2; });
		Play.Do("click TurboBtn", "click EditBtn", "wait 0.8", "click SaveBtn", "click SaveYes", "wait 0.5");
		// The key joins plane and character: Footbot12 here, Footbot00 for the defaults. The 540
		// fields are 180 blocks of way, ball and turbo, so 0*0*1 is block 1 with turbo set.
		string saved = PlayerPrefs.GetString("Footbot12");
		Assert.Equal(540, saved.Split('*').Length);
		Assert.StartsWith("0*0*1*0*", saved);
		Assert.NotEqual("", PlayerPrefs.GetString("Footbot12SavedTime"));
		Assert.True(Play.Find<UISprite>("SavedCheckedIcon").color.a > 0.5f);

		Play.Fresh("Programming", true, () => { ApplicationData.gSelectPlane = 1; ApplicationData.gSelectCharacter = 2; });
		Assert.Equal(1, Control.GetDisplayIndex(1, 2));
		Assert.Equal("program_cube_turbo", Play.Sprite("BlockItem001/brick2"));
	}

	[Fact]
	public void SaveNoWritesNothing()
	{
		Play.Fresh("Programming");
		Play.Do("click TurboBtn", "click EditBtn", "wait 0.8", "click SaveBtn", "click SaveNo");
		Assert.False(Control.GetWaitUserConsent());
		// Fresh deleted the prefs file, so an empty string means No wrote nothing.
		Assert.Equal("", PlayerPrefs.GetString("Footbot00"));
	}

	[Fact]
	public void PlaySendsEachBlockFromTheSelectedOneOnceAnIntervalUntilStop()
	{
		Play.Fresh("Programming");
		// The script puts forward on block 2, and backward, turbo and shoot on block 3. It then
		// selects block 2, takes one speed step and plays.
		Play.Connect("G4-1");
		Play.Do("click BlockItem002", "click ForwardBtn", "click RightBtnFlag", "click BackwardBtn", "click TurboBtn", "click ShootBtn",
			"click BlockItem002", "click SpeedBtn", "click PlayBtn", "wait 1.8");
		var frames = OctopusWrapper.Instance.Received;
		Assert.True(frames.Count >= 3);
		// Block 2's forward gives motors 10, 10, 0. Block 3 gives 31, 31 from the table's turbo
		// backward row, plus 16 for shoot. The empty block 4 gives zeros.
		Assert.Equal(new[] { 1, 10, 1, 10, 1, 0, 15 }, frames[0]);
		Assert.Equal(new[] { 1, 31, 1, 31, 1, 16, 15 }, frames[1]);
		Assert.Equal(new[] { 1, 0, 1, 0, 1, 0, 15 }, frames[2]);
		Assert.NotEqual("0.00", Play.Label("RunTimeLabel"));

		// Stopping sends a final all-zero motor frame and restores the play sprite.
		Play.Do("click PlayBtn");
		Assert.False(ProgrammingPlayControl.GetInstance().BIsPlaying);
		Assert.Equal(new[] { 1, 0, 1, 0, 1, 0, 15 }, Play.LastFrame());
		Assert.Equal("program_play", Play.Sprite("PlayBtn"));

		Play.Do("click PlayBtn", "click PlayBtn");
		int sent = frames.Count;
		Play.Do("wait 0.8");
		Assert.Equal(sent, frames.Count);
	}

	[Fact]
	public void EachWayBallAndTurboHasItsMotorLevels()
	{
		Play.Fresh("Programming");
		Play.Connect("G4-1");
		int[,] expected = {
			// way, ball, turbo -> m1, m2, m3
			{ 0, 0, 0, 0, 0, 0 }, { 1, 0, 0, 10, 10, 0 }, { 2, 0, 0, 26, 26, 0 }, { 3, 1, 0, 6, 10, 32 },
			{ 4, 2, 0, 4, 10, 16 }, { 5, 0, 0, 10, 6, 0 }, { 6, 0, 0, 10, 4, 0 },
			{ 1, 0, 1, 15, 15, 0 }, { 2, 0, 1, 31, 31, 0 }, { 3, 0, 1, 13, 15, 0 }, { 6, 0, 1, 15, 4, 0 } };
		for (int i = 0; i < expected.GetLength(0); i++)
		{
			// Each row is written into its own block, and that block is then sent. The frame
			// carries m1, m2 and m3 at positions 1, 3 and 5.
			for (int n = 0; n < 3; n++) Control.SetBlockSpritebyIndex(i + 1, n, expected[i, n]);
			Control.SendPWMCmdbyIndex(i + 1);
			Assert.Equal(new[] { 1, expected[i, 3], 1, expected[i, 4], 1, expected[i, 5], 15 }, Play.LastFrame());
		}
	}

	[Fact]
	public void SpeedCyclesAndTheLastBlockStopsPlay()
	{
		Play.Fresh("Programming");
		Play.Connect("G4-1");
		// Two clicks reach speed 4, and a third wraps back to 1.
		Play.Do("click SpeedBtn", "click SpeedBtn");
		Assert.Equal(4, MenuSpeedControl.GetInstance().GetSpeed());
		Assert.Equal("program_4x", Play.Sprite("SpeedBtn"));
		Play.Do("click SpeedBtn");
		Assert.Equal(1, MenuSpeedControl.GetInstance().GetSpeed());

		Play.Do("click BlockItem180", "click ForwardBtn", "click PlayBtn", "wait 2");
		Assert.False(ProgrammingPlayControl.GetInstance().BIsPlaying);
		var frames = OctopusWrapper.Instance.Received;
		Assert.Equal(new[] { 1, 10, 1, 10, 1, 0, 15 }, frames[frames.Count - 2]);
		Assert.Equal(new[] { 1, 0, 1, 0, 1, 0, 15 }, frames[frames.Count - 1]);
	}

	[Fact]
	public void TheStripScrollsOncePlayPassesTheStayBlock()
	{
		Play.Fresh("Programming");
		// At speed 4 with no robot connected, play still moves past block 5 and scrolls the strip,
		// yet no frame is received.
		Play.Do("click SpeedBtn", "click SpeedBtn", "click PlayBtn", "wait 2.5");
		Assert.True(ProgrammingBlockControl.iSelectedIndex > 5);
		Assert.NotEqual("1", Play.Label("LeftFlagLabel"));
		Assert.Empty(OctopusWrapper.Instance.Received);
	}

	[Fact]
	public void ButtonsChangeNothingWhilePlayingOrWhileADialogWaits()
	{
		Play.Fresh("Programming");
		Play.Do("click PlayBtn", "click ForwardBtn", "click EditBtn", "click RightBtnFlag", "wait 0.8");
		Assert.Equal(0, Way(1));
		Assert.False(MenuEditConrol.GetInstance().GetEditGroupShowed());

		// Play stops first. Then, with the exit dialog waiting, neither forward nor play has any
		// effect.
		Play.Do("click PlayBtn", "click ExitBtn", "click ForwardBtn", "click PlayBtn");
		Assert.Equal(0, Way(ProgrammingBlockControl.iSelectedIndex));
		Assert.False(ProgrammingPlayControl.GetInstance().BIsPlaying);
	}

	[Fact]
	public void ExitAsksThenCancelStaysDonotsaveLeavesAndSaveSaves()
	{
		Play.Fresh("Programming");
		Play.Do("click ForwardBtn", "click ExitBtn", "click Cancel", "wait 0.1");
		Assert.Equal("Programming", Player.loadedLevel);

		// Donotsave leaves for 2_select with nothing stored. Save stores the forward block first,
		// as 1*0*0*.
		Play.Do("click ExitBtn", "click Donotsave", "wait 0.1");
		Assert.Equal("2_select", Player.loadedLevel);
		Assert.Equal("", PlayerPrefs.GetString("Footbot00"));

		Play.Fresh("Programming");
		Play.Do("click ForwardBtn", "click ExitBtn", "click Save", "wait 0.1");
		Assert.Equal("2_select", Player.loadedLevel);
		Assert.StartsWith("1*0*0*", PlayerPrefs.GetString("Footbot00"));
	}
}
