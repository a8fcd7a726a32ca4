/*
 * Each test starts a level with Play.Fresh, puts robots in range with OctopusWrapper.AddRobot,
 * drives the level with Play.Do commands (click, tap, wait) and then checks scene objects, sprite
 * and label text, the GUI controls drawn in the last frame, the connected device and the frames
 * the wrapper received. Waits are picked to land past each phase; for example, 2.3 s after opening
 * the list the searching animation is expected gone and the rows filled.
 */
using UnityEngine;
using Xunit;

// The Programming level's device list, the select menu's auto-connect and the connect test screen.
public class BluetoothTests
{
	/// <summary>
	/// The tests read true as the list being closed: false right after BTBtn opens it, true once it
	/// closes again.
	/// </summary>
	static bool ListHidden { get { return DeviceList.GetInstance().GetDevicListInfo(); } }
	static string Device { get { return OctopusWrapper.Instance.pCurrentDevice; } }

	[Fact]
	public void DeviceListScansConnectsTheClickedRobotAndHides()
	{
		Play.Fresh("Programming");
		OctopusWrapper.AddRobot("G4-1");
		OctopusWrapper.AddRobot("G4-2");
		// Sampling the button sprite every 0.1 s for 1.5 s collects its distinct names. With
		// nothing connected they are expected to be exactly these two, and the sorted set gives
		// them a fixed order to compare.
		var blink = new System.Collections.Generic.HashSet<string>();
		for (int i = 0; i < 15; i++)
		{
			Play.Do("wait 0.1");
			blink.Add(Play.Sprite("BTBtn"));
		}
		Assert.Equal(new[] { "program_BLE", "program_BLE_press" }, new System.Collections.Generic.SortedSet<string>(blink));

		Play.Do("click BTBtn");
		Assert.False(ListHidden);
		Assert.NotNull(GameObject.Find("searchingAnimationChildObj"));
		Play.Do("wait 2.3");
		Assert.Null(GameObject.Find("searchingAnimationChildObj"));
		Assert.Equal("G4-1", Play.Label("device0(Clone)/Label"));
		Assert.Equal("G4-2", Play.Label("device1(Clone)/Label"));

		// The short wait catches the connecting animation on the clicked row. Within 0.4 s more
		// the device is connected, and the row, title and button all show it.
		Play.Do("click device1(Clone)", "wait 0.1");
		Assert.NotNull(GameObject.Find("device1(Clone)/connectingAnimationObj/AnimationObj"));
		Play.Do("wait 0.4");
		Assert.Equal("G4-2", Device);
		Assert.Null(GameObject.Find("AnimationObj"));
		Assert.NotNull(GameObject.Find("device1(Clone)/checkedObj/checkedChildObj"));
		Assert.Equal("G4-2", Play.Label("TitleLabel"));
		Assert.Equal(Color.yellow, Play.Find<UILabel>("TitleLabel").color);
		Assert.Equal("program_BLE_connect", Play.Sprite("BTBtn"));

		Play.Do("wait 1.2");
		Assert.True(ListHidden);

		// A robot added after the first scan appears on the next one. Exactly three rows means the
		// rescan does not duplicate the earlier two.
		OctopusWrapper.AddRobot("G4-3");
		Play.Do("click BTBtn", "wait 2.3");
		Assert.Equal(3, GameObject.Find("SrollViewObj(Clone)").transform.childCount);
		Assert.Equal("G4-3", Play.Label("device2(Clone)/Label"));
	}

	[Fact]
	public void AnotherRobotsRowSwitchesOnlyAfterTheDisconnectAndTheConnectedRowChangesNothing()
	{
		Play.Fresh("Programming");
		Play.Connect("G4-1");
		OctopusWrapper.AddRobot("G4-2");
		// Row 0 is the robot that is already connected. Clicking it keeps the link and leaves the
		// scan stopped.
		Play.Do("click BTBtn", "wait 2.3", "click device0(Clone)", "wait 0.5");
		Assert.Equal("G4-1", Device);
		Assert.Equal((int)OctEvents.BT_SCAN_STOP, OctopusWrapper.Instance.GetBTState());

		// The switch to another row is not immediate: the device changes only within the following
		// second.
		Play.Do("click device1(Clone)");
		Assert.Equal("G4-1", Device);
		Play.Do("wait 1");
		Assert.Equal("G4-2", Device);
	}

	[Fact]
	public void NoRobotShowsTheNoDeviceLabelRefreshScansAgainAndTheIconHidesTheList()
	{
		Play.Fresh("Programming");
		Play.Do("click BTBtn", "wait 2.3");
		Assert.NotNull(GameObject.Find("BGLabel"));
		Assert.Null(GameObject.Find("device0(Clone)"));

		OctopusWrapper.AddRobot("G4-3");
		Play.Do("click RefreshObj");
		Assert.Null(GameObject.Find("BGLabel"));
		Play.Do("wait 2.3");
		Assert.Equal("G4-3", Play.Label("device0(Clone)/Label"));

		Play.Do("click BTBtn", "wait 0.5");
		Assert.True(ListHidden);
	}

	[Fact]
	public void AScanStartsOnlyFromAnIdleState()
	{
		Play.Fresh("Programming");
		// A scan started directly leaves the wrapper busy, so the button does not open the list.
		// After 1.2 s the same click does open it.
		OctopusWrapper.Instance.OctScan(1);
		Play.Do("click BTBtn");
		Assert.True(ListHidden);

		Play.Do("wait 1.2", "click BTBtn");
		Assert.False(ListHidden);
	}

	[Fact]
	public void SelectMenuButtonConnectsTheFirstRobotReconnectsAndTheLinkOutlivesTheLevel()
	{
		// This runs before Player.Start inside Play.Fresh, so the level sees gIsFirst as 0 from
		// its first frame.
		Play.Fresh("2_select", false, () => ApplicationData.gIsFirst = 0);
		OctopusWrapper.AddRobot("G4-1");
		Assert.True(Play.Shows("button", "skin mRedMenuBLEnoConnection"));
		// Taps are pixel positions on the 2048 by 1536 screen that Play.Fresh sets; this one is
		// the connect button, whose skin turns to the animation.
		Play.Do("tap 706 1316", "wait 0.1");
		Assert.True(Play.Shows("texture", "mRedMenuBLEAnimation[0]"));
		Play.Do("wait 1");
		Assert.Equal("G4-1", Device);
		Assert.Equal(new[] { 1, 8, 1, 24, 1, 8, 2 }, Play.LastFrame());
		Assert.True(Play.Shows("button", "skin mRedMenuButtonSkin[0]"));

		// A second tap disconnects, and with no further tap the button reconnects to the same
		// robot within 1.2 s; only two frames arrive in all.
		Play.Do("tap 706 1316", "wait 0.35");
		Assert.Null(Device);
		Play.Do("wait 1.2");
		Assert.Equal("G4-1", Device);
		Assert.Equal(2, OctopusWrapper.Instance.Received.Count);

		Play.Do("tap 348 356", "wait 0.1");
		Assert.Equal("RC_4Button", Player.loadedLevel);
		Assert.Equal("G4-1", Device);
	}

	[Fact]
	public void SelectMenuButtonGivesUpAfterTheScanWithNoRobot()
	{
		Play.Fresh("2_select", false, () => ApplicationData.gIsFirst = 0);
		// With no robot, the animation is still running at 2.5 s on any of its four frames. A
		// second later the button gives up.
		Play.Do("tap 706 1316", "wait 2.5");
		Assert.True(Play.Shows("texture", "mRedMenuBLEAnimation[0]") || Play.Shows("texture", "mRedMenuBLEAnimation[1]") || Play.Shows("texture", "mRedMenuBLEAnimation[2]") || Play.Shows("texture", "mRedMenuBLEAnimation[3]"));
		Play.Do("wait 1");
		Assert.Null(Device);
		Assert.True(Play.Shows("button", "skin mRedMenuBLEnoConnection"));
	}

	[Fact]
	public void ConnectScreenScansConnectsDisconnectsAndSwitchesToTheController()
	{
		Play.Fresh("Test_UIConnect");
		OctopusWrapper.AddRobot("G4-1");
		OctopusWrapper.AddRobot("G4-7");
		Play.Do("tap 300 1361", "wait 2.3");
		Assert.True(Play.Shows("button", "G4-1"));
		Assert.True(Play.Shows("button", "G4-7"));

		Play.Do("tap 1000 1161", "wait 0.5");
		Assert.Equal("G4-7", Device);
		Assert.True(Play.Shows("label", "G4-7"));
		Assert.False(Play.Shows("button", "G4-1"));

		Play.Do("tap 1500 1361", "wait 0.5");
		Assert.Null(Device);

		// The value shown on this button starts at 0.5, and six taps leave it at 0.3. The
		// controller shows the same value after the switch.
		Play.Do("tap 300 686", "wait 0.1");
		Assert.True(Play.Shows("button", "0.5"));
		for (int i = 0; i < 6; i++) Play.Do("tap 300 686");
		Play.Do("wait 0.1");
		Assert.True(Play.Shows("button", "0.3"));

		Play.Do("tap 1900 1361", "wait 0.1");
		Assert.Null(GameObject.Find("Test_UIConnect"));
		Assert.NotNull(GameObject.Find("Controller"));
		Assert.True(Play.Shows("button", "0.3"));
	}
}
