// The Programming level: the block strip under a UIRoot scaled 2/1536 (one local unit a screen
// pixel), the frame handles, the flags at the two ends of the visible strip, the edit, play and
// direction buttons, the dialogs and the Bluetooth device list.
using UnityEngine;

namespace Example
{
	public static partial class Levels
	{
		/// <summary>
		/// Adds a UISprite with the given sprite name and returns it, since the controls' UISprite
		/// fields take the component itself.
		/// </summary>
		static UISprite Sprite(GameObject go, string spriteName)
		{
			UISprite s = go.AddComponent<UISprite>();
			s.spriteName = spriteName;
			return s;
		}

		/// <summary>
		/// Does the same for a UILabel and its starting text.
		/// </summary>
		static UILabel Label(GameObject go, string text)
		{
			UILabel l = go.AddComponent<UILabel>();
			l.text = text;
			return l;
		}

		// A block: the way, ball and turbo bricks in the child order SetBlockSpritebyIndex reads
		// (ball, way, turbo).
		static GameObject BlockPrefab()
		{
			GameObject block = Obj("BlockItem", null);
			block.AddComponent<ProgrammingBlockControl>();
			// The bricks stack 60 apart in y: green brick0 at 0, blue brick1 at 60 and red brick2
			// at 120. brick1 is created first, so it is the first child.
			Sprite(Obj("brick1", block.transform, 0, 60, 0), "program_cube_blue");
			Sprite(Obj("brick0", block.transform, 0, 0, 0), "program_cube_green");
			Sprite(Obj("brick2", block.transform, 0, 120, 0), "program_cube_red");
			return Player.MakePrefab(block);
		}

		static GameObject DeviceRowPrefab()
		{
			GameObject row = Obj("deviceRow", null);
			// A row is itself a sprite button with a DeviceListBtnController, plus a Label child
			// whose text starts empty.
			Sprite(row, "list_press");
			row.AddComponent<DeviceListBtnController>();
			Label(Obj("Label", row.transform), "");
			// The list finds these holders by path to show them, and their children by name to hide
			// them; the children start hidden.
			GameObject connecting = Obj("connectingAnimationObj", row.transform);
			Sprite(Obj("AnimationObj", connecting.transform), "connecting").gameObject.SetActive(false);
			GameObject check = Obj("checkedObj", row.transform);
			Sprite(Obj("checkedChildObj", check.transform), "checked").gameObject.SetActive(false);
			return Player.MakePrefab(row);
		}

		/// <summary>
		/// Places a sprite at local (x, y, 0) under the parent; it gets no control of its own, so
		/// callers add the component that reacts to it.
		/// </summary>
		static GameObject Button(string name, Transform parent, float x, float y, string spriteName)
		{
			GameObject go = Obj(name, parent, x, y, 0);
			Sprite(go, spriteName);
			return go;
		}

		static void Programming()
		{
			GameObject root = Obj("UI Root", null);
			// With a scale of 2/1536, local 768 maps to world 1, so RightLimit at local 1000 lands
			// at about world 1.30.
			root.transform.localScale = new Vector3(2f / 1536, 2f / 1536, 2f / 1536);
			root.AddComponent<UIRoot>();
			Transform ui = root.transform;

			// The strip: panel > slice > grid of blocks, frame box and play frame.
			GameObject panel = Obj("ProgramScrollPanel", ui, 0, 100, 0);
			// The stub's UIDraggablePanel defaults to scale (1, 0, 0), so drags move the panel
			// along x only.
			UIDraggablePanel drag = panel.AddComponent<UIDraggablePanel>();
			// The slice starts at x -900 inside a panel at x 0, so grid cell 0 sits at ui x -900,
			// and the whole strip moves with panel drags.
			GameObject slice = Obj("ProgramSlice", panel.transform, -900, 0, 0);
			GameObject gridObj = Obj("ProgramGrid", slice.transform);
			UIGrid grid = gridObj.AddComponent<UIGrid>();
			// Once the grid is repositioned, block k sits at grid x 220k; block 7 then lands at ui
			// x -900 + 1540 = 640.
			grid.cellWidth = 220;

			// The frame box holds the left and right handles and the bar 120 above them; all three
			// labels start at 1.
			GameObject frameBox = Obj("FramBox", slice.transform);
			GameObject leftFrame = Obj("LeftFrameObj", frameBox.transform);
			UISprite leftFrameSprite = Sprite(leftFrame, "selector_left_up");
			UILabel leftFrameLabel = Label(Obj("LeftFrameLabel", leftFrame.transform, -40, 0, 0), "1");
			GameObject rightFrame = Obj("RightFrameObj", frameBox.transform);
			UISprite rightFrameSprite = Sprite(rightFrame, "selector_right_up");
			UILabel rightFrameLabel = Label(Obj("RightFrameLabel", rightFrame.transform, 40, 0, 0), "1");
			GameObject frameBar = Obj("FrameBar", frameBox.transform, 0, 120, 0);
			UISprite frameBarSprite = Sprite(frameBar, "seletor_up");
			UILabel frameBarLabel = Label(Obj("FrameBarLabel", frameBar.transform), "1");
			// FramePlayer is a child of the slice, 150 below the strip, so it moves with the
			// blocks.
			UISprite framePlayer = Sprite(Obj("FramePlayer", slice.transform, 0, -150, 0), "program_play_frame");

			// AlignPosX shares the slice's starting x of -900; the limits at -1000 and 1000 go
			// only to the frame handles' controls below.
			GameObject alignPos = Obj("AlignPosX", ui, -900, 100, 0);
			GameObject leftLimit = Obj("LeftLimit", ui, -1000, 100, 0);
			GameObject rightLimit = Obj("RightLimit", ui, 1000, 100, 0);

			// The flags stand at the first and the eighth block once the strip is aligned.
			GameObject leftFlag = Button("LeftFlag", ui, -803, -200, "screen_sec_flag");
			GameObject leftBtnFlag = Button("LeftBtnFlag", leftFlag.transform, 0, -60, "screen_sec_left");
			UISprite leftFlagLine = Sprite(Obj("LeftFlagLine", leftFlag.transform, 0, 200, 0), "screen_sec_line");
			GameObject leftFlagLabelObj = Obj("LeftFlagLabel", leftFlag.transform, 0, -120, 0);
			UILabel leftFlagLabel = Label(leftFlagLabelObj, "1");
			// 737 lies 1540 = 7 × 220 to the right of the left flag's -803, which matches the
			// labels 1 and 8.
			GameObject rightFlag = Button("RightFlag", ui, 737, -200, "screen_sec_flag");
			GameObject rightBtnFlag = Button("RightBtnFlag", rightFlag.transform, 0, -60, "screen_sec_right");
			UISprite rightFlagLine = Sprite(Obj("RightFlagLine", rightFlag.transform, 0, 200, 0), "screen_sec_line");
			GameObject rightFlagLabelObj = Obj("RightFlagLabel", rightFlag.transform, 0, -120, 0);
			UILabel rightFlagLabel = Label(rightFlagLabelObj, "8");
			foreach (GameObject flagBtn in new GameObject[] { leftBtnFlag, rightBtnFlag })
			{
				// Each flag button gets its own ChangeBlockBtnControl, wired to the same parts of
				// both flags, so either control reaches the other flag too.
				ChangeBlockBtnControl change = flagBtn.AddComponent<ChangeBlockBtnControl>();
				change.mLeftBtn = leftBtnFlag.GetComponent<UISprite>();
				change.mRightBtn = rightBtnFlag.GetComponent<UISprite>();
				change.mLeftFlagLine = leftFlagLine;
				change.mRightFlagLine = rightFlagLine;
				change.mLeftLabel = leftFlagLabel;
				change.mRightLabel = rightFlagLabel;
				change.mLeftLabelObj = leftFlagLabelObj;
				change.mRightLabelObj = rightFlagLabelObj;
			}

			GameObject savedChecked = Button("SavedCheckedIcon", ui, 0, 500, "program_saved");
			// ProgrammingControl sits on a root object outside UI Root, so the 2/1536 scale does
			// not apply to it.
			ProgrammingControl control = Obj("ProgrammingControl", null).AddComponent<ProgrammingControl>();
			// The block prefab is made once here and handed over together with the grid and its
			// object.
			control.mBlockPrefab = BlockPrefab();
			control.mGrid = grid;
			control.mGridObj = gridObj;
			control.mSavedCheckedObj = savedChecked;
			control.mLeftFlag = leftFlag;
			control.mRightFlag = rightFlag;
			control.mLeftFlagLabel = leftFlagLabel;
			control.mRightFlagLabel = rightFlagLabel;

			foreach (GameObject handle in new GameObject[] { rightFrame, leftFrame })
			{
				// Both handles carry a DragFrameControl with identical references; the right
				// handle's component is added first.
				DragFrameControl d = handle.AddComponent<DragFrameControl>();
				d.mRightFrameObj = rightFrame;
				d.mLeftFrameObj = leftFrame;
				d.mFrameBarObj = frameBar;
				d.mLeftLimitObj = leftLimit;
				d.mRightLimitObj = rightLimit;
				d.mProgramScrollPanel = panel;
				d.mDragPanel = drag;
				d.mRightLabel = rightFrameLabel;
				d.mLeftLabel = leftFrameLabel;
				d.mFrameBarLabel = frameBarLabel;
				d.mLeftFrameSprite = leftFrameSprite;
				d.mRightFrameSprite = rightFrameSprite;
				d.mFrameBarSprite = frameBarSprite;
				d.draggablePanelAlignPosXTransform = alignPos.transform;
				d.mSlicetransfer = slice.transform;
			}

			ProgrammingPlayControl play = Obj("ProgrammingPlayControl", null).AddComponent<ProgrammingPlayControl>();
			play.mRightFlagTrans = rightFlag.transform;
			play.mFramePlayer = framePlayer;
			// The run-time sprite and its label share local (0, 650), below local 768, which maps
			// to world 1.
			play.mRunTimeSprite = Sprite(Obj("RunTimeSprite", ui, 0, 650, 0), "program_time");
			play.mRunTimeLabel = Label(Obj("RunTimeLabel", ui, 0, 650, 0), "0.00");
			play.mRightFlag = rightFlag;
			play.mLeftFlag = leftFlag;
			play.mRightFlagLine = rightFlagLine.gameObject;
			play.mLeftFlagLine = leftFlagLine.gameObject;
			play.mSliceObj = slice;
			play.mRightFlagLabel = rightFlagLabel;
			play.mLeftFlagLabel = leftFlagLabel;

			// Direction and function buttons.
			Button("ForwardBtn", ui, -700, -500, "program_front").AddComponent<DirectForwardBtnControl>();
			Button("BackwardBtn", ui, -500, -500, "program_back").AddComponent<DirectBackwardBtnControl>();
			GameObject left = Button("LeftBtn", ui, -300, -500, "program_left");
			DirectLeftBtnControl leftCtl = left.AddComponent<DirectLeftBtnControl>();
			leftCtl.LeftBtn = left.GetComponent<UISprite>();
			leftCtl.LeftBtnTrans = left.transform;
			// Both rotate options start on the left button itself at (0, 0); Left_1_Trans and
			// Left_2_Trans mark spots 180 higher and 60 to each side, and both are handed to the
			// control.
			leftCtl.Left_1_Btn = Button("Rotate_left_1", left.transform, 0, 0, "program_left").GetComponent<UISprite>();
			leftCtl.Left_1_Btn.gameObject.AddComponent<LeftMemberBtnControl>();
			leftCtl.Left_2_Btn = Button("Rotate_left_2", left.transform, 0, 0, "program_left_rotate").GetComponent<UISprite>();
			leftCtl.Left_2_Btn.gameObject.AddComponent<LeftMemberBtnControl>();
			leftCtl.Left_1_Trans = Obj("Left_1_Trans", left.transform, -60, 180, 0).transform;
			leftCtl.Left_2_Trans = Obj("Left_2_Trans", left.transform, 60, 180, 0).transform;
			GameObject right = Button("RightBtn", ui, -100, -500, "program_right");
			DirectRightBtnControl rightCtl = right.AddComponent<DirectRightBtnControl>();
			rightCtl.RightBtn = right.GetComponent<UISprite>();
			rightCtl.RightBtnTrans = right.transform;
			// This mirrors the left button: the options start on the button, and the marks sit at
			// x -60 and 60, 180 higher.
			rightCtl.Right_1_Btn = Button("Rotate_right_1", right.transform, 0, 0, "program_right").GetComponent<UISprite>();
			rightCtl.Right_1_Btn.gameObject.AddComponent<RightMemberBtnControl>();
			rightCtl.Right_2_Btn = Button("Rotate_right_2", right.transform, 0, 0, "program_right_rotate").GetComponent<UISprite>();
			rightCtl.Right_2_Btn.gameObject.AddComponent<RightMemberBtnControl>();
			rightCtl.Right_1_Trans = Obj("Right_1_Trans", right.transform, -60, 180, 0).transform;
			rightCtl.Right_2_Trans = Obj("Right_2_Trans", right.transform, 60, 180, 0).transform;
			// The button row runs along y -500: forward at -700, back at -500, left at -300, right
			// at -100, then draw, shoot and turbo at 200, 400 and 600.
			Button("DrawBtn", ui, 200, -500, "program_inhale").AddComponent<FuncDrawBtnControl>();
			Button("ShootBtn", ui, 400, -500, "program_shoot").AddComponent<FuncShootBtnControl>();
			Button("TurboBtn", ui, 600, -500, "program_turbo").AddComponent<FuncTurboBtnControl>();

			// Edit group: the four buttons sit on the edit button until it pops them.
			GameObject edit = Button("EditBtn", ui, -900, 650, "program_edit");
			MenuEditConrol editCtl = edit.AddComponent<MenuEditConrol>();
			editCtl.mEditTrans = edit.transform;
			// The four edit targets line up at y 450, 200 apart from x -900 to -300, below the
			// edit button at (-900, 650).
			editCtl.mClearTrans = Obj("ClearTrans", ui, -900, 450, 0).transform;
			editCtl.mSaveTrans = Obj("SaveTrans", ui, -700, 450, 0).transform;
			editCtl.mDeleteTrans = Obj("DeleteTrans", ui, -500, 450, 0).transform;
			editCtl.mInsertTrans = Obj("InsertTrans", ui, -300, 450, 0).transform;
			editCtl.mClearSprite = Button("ClearBtn", edit.transform, 0, 0, "program_edit_clear").GetComponent<UISprite>();
			editCtl.mSaveSprite = Button("SaveBtn", edit.transform, 0, 0, "program_edit_save").GetComponent<UISprite>();
			editCtl.mDeleteSprite = Button("DeleteBtn", edit.transform, 0, 0, "program_edit_delete").GetComponent<UISprite>();
			editCtl.mInsertSprite = Button("InsertBtn", edit.transform, 0, 0, "program_edit_insert").GetComponent<UISprite>();
			// Each of the four edit buttons gets its own EditBtnsControl.
			foreach (UISprite s in new UISprite[] { editCtl.mClearSprite, editCtl.mSaveSprite, editCtl.mDeleteSprite, editCtl.mInsertSprite })
			{
				s.gameObject.AddComponent<EditBtnsControl>();
			}

			// Play, speed and exit.
			GameObject playBtn = Button("PlayBtn", ui, 900, 650, "program_play");
			// The play and speed controls each keep their button's own sprite, and SpeedBtn starts
			// on program_1x.
			playBtn.AddComponent<MenuPlayControl>().mPlaySprite = playBtn.GetComponent<UISprite>();
			GameObject speedBtn = Button("SpeedBtn", ui, 700, 650, "program_1x");
			speedBtn.AddComponent<MenuSpeedControl>().mSpeedSprite = speedBtn.GetComponent<UISprite>();
			Button("ExitBtn", ui, -700, 650, "program_cancel").AddComponent<MenuExitControl>();

			// Dialogs wait off screen; showing one moves it to the world origin.
			GameObject clearDlg = Obj("ClearDlg", ui, 0, 1500, 0);
			// At local y 1500, a dialog sits about 1.95 world units above the root, well past
			// local 768, which maps to world 1.
			clearDlg.AddComponent<ClearDlgControl>().mClearDlgTrans = clearDlg.transform;
			Button("ClearYes", clearDlg.transform, -150, -100, "bubble_button").AddComponent<ClearDlgBtnControl>();
			Button("ClearNo", clearDlg.transform, 150, -100, "bubble_button").AddComponent<ClearDlgBtnControl>();
			GameObject saveDlg = Obj("SaveDlg", ui, 0, 1500, 0);
			saveDlg.AddComponent<SaveDlgControl>().mDlgTrans = saveDlg.transform;
			Button("SaveYes", saveDlg.transform, -150, -100, "bubble_button").AddComponent<SaveDlgBtnControl>();
			Button("SaveNo", saveDlg.transform, 150, -100, "bubble_button").AddComponent<SaveDlgBtnControl>();
			GameObject exitDlg = Obj("ExitDlg", ui, 0, 1500, 0);
			exitDlg.AddComponent<ExitDlgControl>().mDlgTrans = exitDlg.transform;
			// The exit dialog has three buttons at x -250, 0 and 250, each with an
			// ExitDlgBtnControl; the clear and save dialogs have two buttons each, at -150 and
			// 150.
			Button("Save", exitDlg.transform, -250, -100, "bubble_button").AddComponent<ExitDlgBtnControl>();
			Button("Cancel", exitDlg.transform, 0, -100, "bubble_button").AddComponent<ExitDlgBtnControl>();
			Button("Donotsave", exitDlg.transform, 250, -100, "bubble_button").AddComponent<ExitDlgBtnControl>();

			// Bluetooth: the status icon and the device list that pops below the menu bar.
			GameObject bt = Button("BTBtn", ui, 500, 650, "program_BLE");
			// The status icon is the BT button's own sprite.
			bt.AddComponent<MenuBTController>().BTStatusIcon = bt.GetComponent<UISprite>();
			// The list waits at local y 1200, far above local 768; PopLocation at y 300 is the
			// spot handed to it for showing.
			GameObject listObj = Obj("DeviceList", ui, 500, 1200, 0);
			DeviceList list = listObj.AddComponent<DeviceList>();
			list.mDevicePrefab = DeviceRowPrefab();
			// The scroll view is a root object turned into a prefab; with the stub's UIGrid,
			// Reposition puts its active children 400 apart along x.
			GameObject scrollView = Obj("SrollView", null);
			scrollView.AddComponent<UIGrid>().cellWidth = 400;
			list.mScrollViewPrefab = Player.MakePrefab(scrollView);
			list.mPopLocation = Obj("PopLocation", ui, 500, 300, 0).transform;
			GameObject title = Obj("Title", listObj.transform, 0, 200, 0);
			Sprite(Obj("TitleCheckedIcon", title.transform), "checked");
			Label(Obj("TitleLabel", title.transform), "");
			Obj("scroll view", listObj.transform);
			list.ScrollBarObj = Button("ScrollBar", listObj.transform, 250, 0, "scroll_bar");
			GameObject searching = Obj("searchingAnimationObj", listObj.transform);
			Sprite(Obj("searchingAnimationChildObj", searching.transform), "searching");
			// GetChild(0) is searchingAnimationChildObj, the only child, so the searching
			// animation starts hidden while its holder stays active.
			searching.transform.GetChild(0).gameObject.SetActive(false);
			GameObject noDevice = Obj("DevBGLabelObj", listObj.transform);
			// The empty-list notice holds its text on a BGLabel child.
			Label(Obj("BGLabel", noDevice.transform), "No device found");
			// The refresh button uses the same DeviceListBtnController as the device rows.
			Button("RefreshObj", listObj.transform, 200, 200, "refresh").AddComponent<DeviceListBtnController>();
		}
	}
}
