/*
 * Lets the user drag a left and a right handle over a row of program blocks to choose a block
 * range, and shifts a slice transform by its offset to the nearest block. OnPress tells the
 * handles apart by the name of the GameObject it runs on. All drag flags and chosen indices are
 * static, so every instance shares them. OnDrag moves the pressed handle within limits and raises
 * bIsDragging. Update then calls UpdateFrameBox, which matches handle x to block x, rewrites the
 * index labels and recomputes the gap bar. Releasing a dragged handle snaps it onto its block
 * through AdjustFrame.
 */
using UnityEngine;
using System;

public class DragFrameControl : MonoBehaviour {
	// object container
	public GameObject mRightFrameObj; //  Connect with RightFrameObj.draggable panel sprite
	public GameObject mLeftFrameObj;  // Connect with LeftFrameObj.draggable panel sprite
	public GameObject mFrameBarObj; //Inside position display on the top.
	public GameObject mLeftLimitObj; //  Connect with LeftLimit
	public GameObject mRightLimitObj; //  Connect with RightLimit
	public GameObject mProgramScrollPanel;//  Connect with ProgramScrollPanel
	public UIDraggablePanel mDragPanel;
	
	//label
	public UILabel mRightLabel; //  Connect with RightFrameLabel
	public UILabel mLeftLabel;  //  Connect with LeftFrameLabel
	public UILabel mFrameBarLabel;//Inside position/gap display
	
	//state var
	private static bool bIsRightFrameDrag;
	/// <summary>
	/// Set while the left or right handle is held down in OnPress and cleared on release; Update
	/// refreshes the labels only while one of them is set.
	/// </summary>
	private static bool bIsLeftFrameDrag;
	private static bool bNeedFrameAdjust; // need adjust Left to same position

	/// <summary>
	/// Raised by every OnDrag that gets past the guards, even when that step is then rejected by
	/// the limits, and cleared on release. While it is set, Update refreshes the frame box and
	/// freezes horizontal panel scrolling.
	/// </summary>
	private static bool bIsDragging;
	
	/// <summary>
	/// Its pixelSizeAdjustment scales each drag delta before it is applied to a handle.
	/// </summary>
	private static UIRoot mRoot;

    public UISprite mLeftFrameSprite;
    public UISprite mRightFrameSprite;
    public UISprite mFrameBarSprite;

	//var
	private static int iRVal = 1;
	/// <summary>
	/// One-based block indices under the left and right handles. Both are re-read from the label
	/// texts on each drag frame, so the labels hold the lasting copy.
	/// </summary>
	private static int iLVal = 1;
	/// <summary>
	/// Number of blocks in the range, iRVal - iLVal + 1. The function buttons combine it with
	/// ProgrammingBlockControl.iSelectedIndex to size the range they edit.
	/// </summary>
	public static int iFrameGap = 1;

	//draggable
	private static float fRightLimit;
	/// <summary>
	/// World x of the left limit object, taken once in Start. OnDrag rejects any left-handle step
	/// that would go below it.
	/// </summary>
	private static float fLeftLimit;
	/// <summary>
	/// Raised by Update before UpdateFrameBox and lowered at the end of ShowFrameGap; other code
	/// reads it through GetIsUpdatingFrame.
	/// </summary>
	public static bool bIsUpdatingFrame;
    /// <summary>
    /// Reference point whose world x Align compares against each block.
    /// </summary>
    public Transform draggablePanelAlignPosXTransform;
	public Transform mSlicetransfer; // 角色框的移动trans，用来触发角色框的播放
	
	// backup
	private static Vector3 mInitSliceTrans;
	
	private static Vector3 mInitProgramScrollPanelTrans;

	//instance
	private static DragFrameControl sInstance;
	public static DragFrameControl GetInstance()
	{
		return sInstance;
	}
	/// <summary>
	/// Keeps the first instance to wake as sInstance and later instances do not replace it, so
	/// GetInstance returns null until one has woken.
	/// </summary>
	void Awake()
	{
		if(null == sInstance)
		{
			sInstance = this;
		}
	}
	/// <summary>
	/// Statics outlive a scene, so they are reset here. Align runs before mInitSliceTrans is read,
	/// so the stored slice position is the already aligned one.
	/// </summary>
	void Start () {
		Debug.Log("DragFrameControl Start");
		bIsRightFrameDrag = false;
		bIsLeftFrameDrag = false;
		bIsDragging = false;
		bNeedFrameAdjust = false;
		bIsUpdatingFrame = false;

		iFrameGap = 1;

		fLeftLimit = mLeftLimitObj.transform.position.x;//width

		mRoot = NGUITools.FindInParents<UIRoot>(gameObject);

		mInitProgramScrollPanelTrans = mProgramScrollPanel.transform.localPosition;
	    Align();

		// Each time the user stops dragging the block panel, OnDragFinished runs Align again.
		mDragPanel.onDragFinished = OnDragFinished;

		mInitSliceTrans = mSlicetransfer.localPosition;
	}

	//初始化的时候，block都隐藏在滑动面板左侧，拉过来显示，所以需进行一次初始化校准。
	void AlignForInit()
	{
	    // Same nearest-block search as Align. With no blocks the loop never runs and index 0 is
	    // looked up.
	    float fMinDis = float.MaxValue;
	    int iIndex = 0;
	    for( int i = 1;i <= ProgrammingControl.GetInstance().GetTotalBlockNum(); i ++ )
	    {
	        Transform eachBlockTrans = ProgrammingControl.GetInstance().GetBLocksArraybyIndex(i).transform;
	        float curDis = Mathf.Abs(draggablePanelAlignPosXTransform.position.x - eachBlockTrans.position.x);
	        if (curDis < fMinDis) {
	            fMinDis = curDis;
                iIndex = i;
	        }
	    }
	    float xOffset = draggablePanelAlignPosXTransform.position.x -
	        ProgrammingControl.GetInstance().GetBLocksArraybyIndex(iIndex).transform.position.x;
	    // 校准角色框的位置，事实上就是移动多少个block
	    mSlicetransfer.position = new Vector3(mSlicetransfer.position.x + xOffset,mSlicetransfer.position.y);


	    // 还得移动半个block的大小，因为对齐的点在block对应光标左侧还是右侧，这里采取的对齐规则是对光标左侧对齐。
	    int iBlockWidth = 194;
	    // Integer division gives 194 / 2 = 97 local units. Example: with the align point at world
	    // x 0 and the nearest block at -30, xOffset is 30, and then 97 more is added in local
	    // space.
	    mSlicetransfer.transform.localPosition = new Vector3(mSlicetransfer.transform.localPosition.x + iBlockWidth / 2 , mSlicetransfer.transform.localPosition.y);
	    Debug.Log("mSlicetransfer.localPosition " + mSlicetransfer.localPosition);
	}
	
	/// <summary>
	/// Each frame, refreshes the labels and gap while a handle is dragged, then sets the panel's
	/// horizontal drag scale.
	/// </summary>
	void Update () {
		bool bIsUpdateingProgramScroll = true; //是否需要把scroll panel从最左边移动出来。
		
		if(bIsDragging)
		{
			if (bIsLeftFrameDrag || bIsRightFrameDrag)
			{
				bIsUpdatingFrame = true;
				UpdateFrameBox(); //拖动重新刷新block显示
			}
		}
		if(bIsDragging)
		{
			bIsUpdateingProgramScroll = false;
		}

        // 滚动面板第一列显示bug。当block移动到光标左侧的时候，如果继续向左滑动，编辑部分拉出来的光标和block会分离。大的解决办法就是没有最左侧（向左滑动的时候不支持）
		if (bIsUpdateingProgramScroll)
		{
			// NGUI multiplies the panel's drag delta by scale, so an x of 0 stops horizontal
			// scrolling during a handle drag and 1 restores it once the drag ends.
			mDragPanel.scale.x = 1f;
		}
		else
		{
			mDragPanel.scale.x = 0f;
		}
	}

	/// <summary>
	/// Ignored while playing, editing or awaiting consent, so a release in those states leaves the
	/// drag flag set. A press swaps the sprites to show which handle is active. A release restores
	/// them and, only if OnDrag ran in between, snaps that handle through AdjustFrame.
	/// </summary>
	void OnPress(bool isPressed)
	{
		if ( ProgrammingPlayControl.GetInstance().BIsPlaying) //is playing
		{
			return;
		}
		// 点击光标的时候，防止程序以及保存的弹窗重叠显示。
		if (ProgrammingControl.GetInstance().GetIsEditing()) {
			return ;
		}
		// 当弹窗显示的时候，不允许更新光标，防止程序以及保存的弹窗重叠显示。
		if (ProgrammingControl.GetInstance().GetWaitUserConsent()) {
			return;
		}
		// 显示编辑栏的时候，更新光标会出现布局错乱，把编辑栏hide掉。
		if (MenuEditConrol.GetInstance().GetEditGroupShowed()) {
			MenuEditConrol.GetInstance().HideEditGroupBtns();
		}

	    // 光标分左右两个 - 右光标
		if (gameObject.name.Equals("RightFrameObj")) // other btn call backs
		{
				if(isPressed)
				{
					bIsRightFrameDrag = true;
				    mRightFrameSprite.spriteName = "selector_right_up_press";
					mFrameBarSprite.spriteName = "seletor_up_press";
					mLeftFrameSprite.spriteName = "selector_left_up_no_press";
				}
				else
				{
					bIsRightFrameDrag = false;
				    mRightFrameSprite.spriteName = "selector_right_up";
					mFrameBarSprite.spriteName = "seletor_up";
					mLeftFrameSprite.spriteName = "selector_left_up";
					if(bIsDragging)
					{
						bIsDragging = false;
						AdjustFrame (true);
					}
				}
		}
		// 光标分左右两个 - 左光标
		if (gameObject.name.Equals("LeftFrameObj")) // other btn call backs
		{
				if(isPressed)
				{
					bIsLeftFrameDrag = true;
				    mLeftFrameSprite.spriteName = "selector_left_up_press";
					mFrameBarSprite.spriteName = "seletor_up_press";
					mRightFrameSprite.spriteName = "selector_right_up_no_press";
				}
				else
				{
                   bIsLeftFrameDrag = false;
				    mLeftFrameSprite.spriteName = "selector_left_up";
					mFrameBarSprite.spriteName = "seletor_up";
					mRightFrameSprite.spriteName = "selector_right_up";
					if(bIsDragging)
					{
						bIsDragging = false;
						AdjustFrame (false);
					}
				}
		}
	}

	// 方便在光标移动的时候动态拉伸光标长度使得光标总长是坐标块整数倍，对应了同时运行的布尔表达式数量
	void AdjustFrame(bool bIsRightFrame)
	{
		// Moves the released handle's world x onto the block at its index, iRVal for the right
		// handle and iLVal for the left, keeping its y, then re-centres and resizes the bar.
		if (null == mRightFrameObj ||
			null == mLeftFrameObj ||
			null == mLeftLabel ||
			null == mRightLabel || 
			null == mFrameBarObj ||
			null == mFrameBarLabel)
		{
			Debug.Log("AdjustFrame null error ");
			return;
		}
				
		int iRightIndex = -1;
		if (bIsRightFrame)
		{
 			iRightIndex = iRVal;
		}
		else
		{
			iRightIndex = iLVal;
		}

		// 光标固定在blocks右侧
		GameObject rightSideBlock = ProgrammingControl.GetInstance().GetBLocksArraybyIndex(iRightIndex);
		// A null block leaves the handle where it is, but the bar is still re-centred below.
		if (null != rightSideBlock)
		{
			// With iPadding 0 both TransformPoint calls return the block's pivot, so either handle
			// lands exactly on it.
			int iPadding = 0; //we need fill the gap not completely.
			Vector3 nextGlobalPosVectLeft = rightSideBlock.transform.TransformPoint(iPadding, 0f, 0f);//in
			Vector3 nextGlobalPosVectRight = rightSideBlock.transform.TransformPoint(-iPadding, 0f, 0f);//in
			Vector3 nextGlobalPosVect;
			if (bIsRightFrame)
			{
				nextGlobalPosVect = new Vector3(nextGlobalPosVectLeft.x,gameObject.transform.position.y);	
			}
			else
			{
				nextGlobalPosVect = new Vector3(nextGlobalPosVectRight.x,gameObject.transform.position.y);	
			}
			
			gameObject.transform.position = nextGlobalPosVect;
		}

		FinalFrameBoxAdjust();
	}
	
	// nothing
	void MoveComplete()
	{
		return;
	}
	
	// 拖动的时候在编辑光标左右两侧显示所选的点是 某个/某些 blocks的???
	void UpdateFrameBox()
	{
		if (null == mRightFrameObj ||
			null == mLeftFrameObj ||
			null == mLeftLabel ||
			null == mRightLabel)
		{
			Debug.Log("UpdateFrameBox null error ");
			return ;
		}
		//has the frame box pos exchange?
		iLVal = int.Parse(mLeftLabel.text);
		iRVal = int.Parse(mRightLabel.text);

		if(bIsRightFrameDrag)
		{
			UpdateRightFrameLabel();
		}
		if(bIsLeftFrameDrag)
		{
			UpdateLeftFrameLabel();
		}

		UpdateAndMoveFrameGap();
	}

	//更新左右框json文本数值，需与Block的TAG对应，不一定重叠但要相近，局限性！
	void UpdateRightFrameLabel()
	{
		// 当前右光标的位置
	   	float fbPos = mRightFrameObj.transform.position.x;
		// Positions are compared as one-decimal strings. A handle at 3.04 gives "3.0" and matches
		// a block at 2.96 ("3.0"), but not one at 3.06 ("3.1").
		System.String strRFramePos = fbPos.ToString("F1");
        
		iRVal = int.Parse(mRightLabel.text);
        // 循环遍历光标右侧每个block是否与光标重合
		for(int i=1; i <= ProgrammingControl.GetInstance().GetTotalBlockNum(); i ++) 
		{
			// The first matching block wins. If none matches, the label and iRVal keep their old
			// value.
			GameObject eachObj = ProgrammingControl.GetInstance().GetBLocksArraybyIndex(i);
			if(null != eachObj)
			{
			
				float fblockPos = eachObj.transform.position.x; //From zero.
				System.String strblockPos = fblockPos.ToString("F1");
				if(strblockPos == strRFramePos) // 说明右光标重合上了右光标右侧 i 位置的block
				{
					// If the stored right index is already below the left one, the label takes the
					// left index instead of the matched block, so the range never inverts.
					if(iRVal < iLVal)
					{
						i = iLVal;
					}
					mRightLabel.text = i.ToString(); //记录光标终点，逻辑上的序号即可
					iRVal = i;
					return;
				}
			}
		}

	}

	//更新左右框json文本数值，需与Block的TAG对应，不一定重叠但要相近，局限性！
	void UpdateLeftFrameLabel()
	{
		float fLPos = mLeftFrameObj.transform.position.x;
		System.String strLFramePos = fLPos.ToString("F1");

		// Mirror of UpdateRightFrameLabel for the left handle, with the same one-decimal matching.
		iLVal = int.Parse(mLeftLabel.text);
        // 循环遍历左光标左侧每个block是否与光标重合，效率低下啊有木有，很容易只具备可读性不具备高效率，
		for(int i=1; i <= ProgrammingControl.GetInstance().GetTotalBlockNum(); i ++) 
		{
			GameObject eachObj = ProgrammingControl.GetInstance().GetBLocksArraybyIndex(i);
			if(null != eachObj)
			{
				float fblockPos = eachObj.transform.position.x; //From zero.
                // F1 的时候会四舍五入，F0 的时候会向上取整
				System.String strblockPos = fblockPos.ToString("F1");
				if(strblockPos == strLFramePos) // 说明左光标重合上了左光标左侧 i 位置的block
				{
					// Clamps the left index to the stored right index.
					if(iLVal > iRVal)
					{
						i = iRVal;
					}
					mLeftLabel.text = i.ToString();
					// The left index is also published as the start of the range the function
					// buttons edit.
					ProgrammingBlockControl.iSelectedIndex = i;
					iLVal = i;
					return;
				}
			}
		}
		
	}

	void UpdateAndMoveFrameGap()
	{
		// Example: left 3 and right 5 give a gap of 3; equal indices give 1.
		iFrameGap = iRVal -iLVal + 1;
		mFrameBarLabel.text = iFrameGap.ToString (); //中间的标尺那里显示block长度
		
		//update the tag box position
		float fmidpos = (mRightFrameObj.transform.position.x + mLeftFrameObj.transform.position.x) / 2;
		Vector3 nextGlobalPosVect = new Vector3(fmidpos,mFrameBarObj.transform.position.y, 0);
		mFrameBarObj.transform.position = nextGlobalPosVect;

		//update stretch
		ShowFrameGap();
	}

    // 拖拉光标移动的时候调用，不影响光标长度，光标移动的时候，光标两侧的分界面板会拉伸，改善在mFrameBarObj.GetComponent<UISprite>();上显示的效果
	void FinalFrameBoxAdjust()
	{
		Debug.Log("FinalFrameBoxAdjust ");
		// Re-centres the bar between the handles and stretches it to span them.
		bNeedFrameAdjust = false;

		//update the tag box position
		float fmidpos = (mRightFrameObj.transform.position.x + mLeftFrameObj.transform.position.x) / 2;
		Vector3 nextGlobalPosVect = new Vector3(fmidpos,mFrameBarObj.transform.position.y, 0);
		mFrameBarObj.transform.position = nextGlobalPosVect;
		//update stretch
		UISprite curSprite = mFrameBarObj.GetComponent<UISprite>();
		int iLineWidthShrikeRatio = 6;
		// Width is the handles' local x distance plus 6, truncated to int. A right handle at 300
		// and a left at 100 give 206.
		curSprite.width =  (int)(mRightFrameObj.transform.localPosition.x -
		                                        mLeftFrameObj.transform.localPosition.x) + iLineWidthShrikeRatio;
	}
	
	
	void ShowFrameGap()
	{
		// Same width rule as FinalFrameBoxAdjust; it also ends the update cycle by lowering
		// bIsUpdatingFrame.
		UISprite curSprite = mFrameBarObj.GetComponent<UISprite>();
		int iLineWidthShrikeRatio = 6;
		curSprite.width =  (int)(mRightFrameObj.transform.localPosition.x - 
		                                         mLeftFrameObj.transform.localPosition.x) + iLineWidthShrikeRatio;
		bIsUpdatingFrame = false;
	}


	/// <summary>
	/// Same guards as OnPress. Each step is tested by predicting the handle's world x after the
	/// move. A step that crosses a limit is dropped whole rather than clamped, so a fast drag can
	/// stop short of the limit.
	/// </summary>
	void OnDrag(Vector2 delta)
	{
		if (ProgrammingPlayControl.GetInstance().BIsPlaying) //is playing
		{
			return;
		}
		// 点击光标的时候，防止程序以及保存的弹窗重叠显示。
		if (ProgrammingControl.GetInstance().GetIsEditing()) {
			return ;
		}
		// 当弹窗显示的时候，不允许更新光标，防止程序以及保存的弹窗重叠显示。
		if (ProgrammingControl.GetInstance().GetWaitUserConsent()) {
			return;
		}
		
		// 显示编辑栏的时候，更新光标会出现布局错乱，把编辑栏hide掉。
		if (MenuEditConrol.GetInstance().GetEditGroupShowed()) {
			MenuEditConrol.GetInstance().HideEditGroupBtns();
		}
		
		Vector2 newDelta = delta;
		// Handles move only horizontally.
		newDelta.y = 0f;
		
		bIsDragging = true;
		if (bIsRightFrameDrag)  // 右光标拖动 update
		{
			Vector3 nextGlobalPosVect = mRightFrameObj.transform.TransformPoint(new Vector3 (newDelta.x * mRoot.pixelSizeAdjustment,0f)); // mRightFrameObj 只有可能是右光标
			// The right handle may not pass the world x of the last block, nor reach the left
			// handle.
			fRightLimit = 
				ProgrammingControl.GetInstance().GetBLocksArraybyIndex(
					ProgrammingControl.GetInstance().GetTotalBlockNum()).transform.position.x; // 右边界，这里的意思就是右光标不能超出最后一个block，不是浮动界限，右侧的外边界
			// 拖动超过最大或者，超过最小值忽略这个拖动控制。
			if (nextGlobalPosVect.x > fRightLimit || nextGlobalPosVect.x <= mLeftFrameObj.transform.position.x)
			{
				return;
			}
			
			mRightFrameObj.transform.localPosition += (Vector3)newDelta * mRoot.pixelSizeAdjustment;
		}
		if (bIsLeftFrameDrag) // 左光标拖动 update
		{
			Vector3 nextGlobalPosVect = mLeftFrameObj.transform.TransformPoint(new Vector3 (newDelta.x * mRoot.pixelSizeAdjustment,0f));
			Debug.Log("fLeftLimit= " + fLeftLimit);
			Debug.Log("nextglobalVect.x= " + nextGlobalPosVect.x);
			// The left handle must stay at or right of fLeftLimit and strictly left of the right
			// handle.
			if (nextGlobalPosVect.x < fLeftLimit || nextGlobalPosVect.x >= mRightFrameObj.transform.position.x)
			{
			    // 当左光标拖到最左边或最右边，忽略拖动光标的操作
				 Debug.Log("ignore leftframe drag1");
				return;
			}
			mLeftFrameObj.transform.localPosition += (Vector3)newDelta * mRoot.pixelSizeAdjustment;
		}
	}
	

	public bool GetIsUpdatingFrame()
	{
		return bIsUpdatingFrame;
	}

	/// <summary>
	/// Hooked to the block panel in Start. After the guards, it shifts the slice to the nearest
	/// block.
	/// </summary>
	void OnDragFinished()
	{
		if (ProgrammingPlayControl.GetInstance().BIsPlaying) //is playing
		{
			return;
		}
		// 点击光标的时候，防止程序以及保存的弹窗重叠显示。
		if (ProgrammingControl.GetInstance().GetIsEditing()) {
			return ;
		}
		// 当弹窗显示的时候，不允许更新光标，防止程序以及保存的弹窗重叠显示。
		if (ProgrammingControl.GetInstance().GetWaitUserConsent()) {
			return;
		}
		
		// 显示编辑栏的时候，更新光标会出现布局错乱，把编辑栏hide掉。
		if (MenuEditConrol.GetInstance().GetEditGroupShowed()) {
			MenuEditConrol.GetInstance().HideEditGroupBtns();
		}
		
		Align();
	}
	
	//地图中背景块对齐
	public void Align()
	{
		// 找到离draggablePanelAlignPosXTransform(滑动面版x=0)最近的block
	    float fMinDis = float.MaxValue;
	    // Strict less-than keeps the lower index when two blocks are equally close.
	    int iIndex = 0;
	    for( int i = 1;i <= ProgrammingControl.GetInstance().GetTotalBlockNum(); i ++ )
	    {
	        Transform eachBlockTrans = ProgrammingControl.GetInstance().GetBLocksArraybyIndex(i).transform;
            // 取了绝对值找出距离最近的一个
	        float curDis = Mathf.Abs(draggablePanelAlignPosXTransform.position.x - eachBlockTrans.position.x);
	        if (curDis < fMinDis) {
	            fMinDis = curDis;
	            iIndex = i;
	        }
	    }
		// 当前面板移动位置与离面板最近的block 的x轴偏移量
	    float xOffset = draggablePanelAlignPosXTransform.position.x -
	        ProgrammingControl.GetInstance().GetBLocksArraybyIndex(iIndex).transform.position.x;
		// 加上角色框原本所在位置，使得光标和角色框一起移动
	    mSlicetransfer.position = new Vector3(mSlicetransfer.position.x + xOffset ,mSlicetransfer.position.y);

        // 得移动半个block的大小，因为对齐的点在block对应光标左侧还是右侧，这里采取的对齐规则是对光标左侧对齐。
	    int iBlockWidth = 194;
	    // After the world-space offset, shifts the slice a further 97 local units, which is 194 /
	    // 2 with integer division.
	    mSlicetransfer.transform.localPosition = new Vector3(mSlicetransfer.transform.localPosition.x + iBlockWidth / 2 , mSlicetransfer.transform.localPosition.y);
	}

	//Control ui to play
	public void InitForPlay(int iShift)
	{
		// iShift is only logged. Both labels show the selected index while iLVal and iRVal drop to
		// 1, so the gap becomes 1. The bar is re-centred and sized to the current handle spacing,
		// then everything fades to transparent over one second.
		Debug.Log ("DragFrameBoxControl InitForPlay "+iShift);

		iFrameGap = 1;
		mLeftLabel.text = ProgrammingBlockControl.iSelectedIndex.ToString();
		mRightLabel.text = ProgrammingBlockControl.iSelectedIndex.ToString();
		iLVal = 1;
		iRVal = 1;
		UpdateAndMoveFrameGap();

		TweenColor.Begin (mLeftLabel.gameObject, 1, Color.clear);
		TweenColor.Begin (mLeftFrameObj.gameObject, 1, new Color(1f, 1f, 1f, 0f));

		TweenColor.Begin (mRightLabel.gameObject, 1, Color.clear);
		TweenColor.Begin (mRightFrameObj.gameObject, 1, new Color(1f, 1f, 1f, 0f));

		TweenColor.Begin (mFrameBarLabel.gameObject, 1, new Color(1f, 1f, 1f, 0f));
		TweenColor.Begin (mFrameBarObj.gameObject, 1, new Color(1f, 1f, 1f, 0f));
	}

	public void ResumeForStop()
	{
		// Fades the handles, bar and labels back in over half a second. The side labels return to
		// black and the bar label to white.
		TweenColor.Begin (mLeftLabel.gameObject, 0.5f, Color.black);
		TweenColor.Begin (mLeftFrameObj.gameObject, 0.5f, Color.white);
		
		TweenColor.Begin (mRightLabel.gameObject, 0.5f, Color.black);
		TweenColor.Begin (mRightFrameObj.gameObject, 0.5f, Color.white);
		
		TweenColor.Begin (mFrameBarLabel.gameObject, 0.5f, Color.white);
		TweenColor.Begin (mFrameBarObj.gameObject, 0.5f, Color.white);
	}

    /// <summary>
    /// Local distance the slice moves left on each play step.
    /// </summary>
    static float fMoveX = 220f; // for panel ok
	public void MoveScrollPanelforPlay(float fTimeVal , bool bUseTween) // 播放的时候，滑动面版跟着渐变
	{
		// 暂时先用地图角色框代表滑动面板做一次移动
		Vector3 nextPosVect = new Vector3(mSlicetransfer.localPosition.x- fMoveX,
											mSlicetransfer.localPosition.y);
		Debug.Log("NextMove="+nextPosVect);
		// With a tween the slice eases to the target over fTimeVal seconds in local space;
		// otherwise it jumps there. The target comes from the current local position, so a call
		// made during a running tween starts from the partly moved point.
		if(bUseTween)
		{
			iTween.MoveTo(mSlicetransfer.gameObject, iTween.Hash("time",fTimeVal,"islocal",true ,"position", nextPosVect));
		}
		else //for fast forward
		{
		  mSlicetransfer.gameObject.transform.localPosition = nextPosVect;
		}

	}
	
}
