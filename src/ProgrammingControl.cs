/*
 * Keeps a 180-slot block program, where each slot holds three small integer codes for movement,
 * ball action and turbo, and keeps those codes in step with the sprites in an NGUI grid. The codes
 * live in static arrays: SetBlockSpritebyIndex writes both a code and its sprite, and
 * SendPWMCmdbyIndex turns one slot's codes into motor speeds sent through OctopusWrapper. Delete
 * and insert shift the codes at once, fade the affected blocks out and start a one-second thread
 * timer. The timer only raises a flag, and Update then redraws and fades the blocks back in on the
 * main thread. The program is saved to and loaded from PlayerPrefs as one '*'-separated string,
 * under a key built from the selected plane and character.
 */
using UnityEngine;

public class ProgrammingControl : MonoBehaviour {
	public GameObject mBlockPrefab;
    public UIGrid mGrid;
    public GameObject mSavedCheckedObj;
    public GameObject mLeftFlag;
    public GameObject mRightFlag;
    public GameObject mGridObj;
    private static GameObject mBlockItem;

	public UILabel mLeftFlagLabel;
	public UILabel mRightFlagLabel;

    /// <summary>
    /// Its values index the second dimension of iBricksArray and mBricksArray: 0 is the movement
    /// brick, 1 the ball brick and 2 the turbo brick.
    /// </summary>
    public enum Action    //行為陣列判斷的Index (Code不可變動)
    {
        way = 0,
        ball,
        turbo
    }
    /// <summary>
    /// These are the codes stored in slot 0 of a block. SetBlockSpritebyIndex and
    /// SetPWMSpeedControl both switch on them, so a new value needs a case in each.
    /// </summary>
    public enum Way  //前進方向
    {
        none = 0,  //不動
        forward,  //前進
        backward,//後退
        left1,  //向左轉 單輪漸轉
        left2,  //向左轉 單輪快轉
        right1,//向右轉 單輪漸轉
        right2  //向右轉 單輪快轉
    }
    public enum Ball  //發射動作
    {
        none = 0, //不發射
        draw,  //發射緩慢
        shoot //發射快速
    }
    public enum Turbo  //加速功能
    {
        none = 0,  //正常
        enable  //加速
    }

    /// <summary>
    /// These are static, so a way or ball code that matches no case keeps the speed sent for the
    /// previous command.
    /// </summary>
    private static int iM1Speed = 0;
    private static int iM2Speed = 0;
    private static int iM3Speed = 0;   //馬達、泡泡機速度
	private int iWheelTurbo = 15; //左右輪加速旋轉
	/// <summary>
	/// This is read once, when the component is created. A later change to
	/// ApplicationData.gProgrammingNormalSpeed does not reach this instance.
	/// </summary>
	private int iWheelNormal = ApplicationData.gProgrammingNormalSpeed;	//左右輪正常速度
	private int iWheelTurboTurn = 13;//左右輪加速轉彎
	private int iWheelTurn = 6;//左右輪正常轉彎
	private int iWheelRound = 4;//左右輪原地旋轉
    /// <summary>
    /// This sizes the three static arrays during static initialization, and it sets the 540 values
    /// (180 × 3) that a save writes and a load expects.
    /// </summary>
    private static int iTotalBlockNum = 180; //全部Block數量不能超過18的平方
    /// <summary>
    /// Static fields are initialized before any instance exists, so this copies 16 even though
    /// iPWMLevel is declared further down.
    /// </summary>
    private int iTrackTurbo = iPWMLevel;
    private int iTrackNormal = 14;
    private int iTrackTurn = 12;
    private int iTrackRound = 9;
    private static ProgrammingControl sInstance = null;
    /// <summary>
    /// The row count is iTotalBlockNum + 1, so block numbers can run 1..180 directly. Row 0 is
    /// never filled.
    /// </summary>
    private static int[,] iBricksArray = new int[iTotalBlockNum + 1, 3];
    private static GameObject[,] mBricksArray = new GameObject[iTotalBlockNum + 1, 3];      //Index為0的par不使用
    private static GameObject[] mBlocksArray = new GameObject[iTotalBlockNum + 1];	//Index為0的par不使用
    /// <summary>
    /// SetPWMSpeedControl adds this to a speed for backward movement, and it also sets the two ball
    /// speeds (×2 for draw, ×1 for shoot).
    /// </summary>
    private static int iPWMLevel = 16;
    /// <summary>
    /// BrightBlocksAnimation creates this as a one-shot timer, and EditAnimationTimeOutCBK disposes
    /// it. bEditAnimationTimeout is how the callback's thread hands off to Update.
    /// </summary>
    private static System.Threading.Timer EditAnimationTimer = null;
    private static bool bEditAnimationTimeout = false;
    private static bool IsEditing = false;
	/// <summary>
	/// SaveBricksData builds its string in this field, clearing it before each save.
	/// </summary>
	private static string sSaveTemp = string.Empty;	
    private static bool bWaitUserConsent = false;
	private static int iSelectPlane = 0;
	private static int iSelectCharacter = 0;

    /// <summary>
    /// This returns the first instance that ran Awake, or null before any Awake.
    /// </summary>
    public static ProgrammingControl GetInstance()
    {
        return sInstance;
    }

	// Use this for initialization
	void Awake () {
        // Only the first instance becomes sInstance, but every instance still runs CreateBlocks,
        // and each one overwrites the shared static block arrays.
        if (null == sInstance)
        {
            sInstance = this;
        }

        // The blocks are built in Awake so that the arrays are filled before Start tries to load
        // saved data into them.
        CreateBlocks();
	}

    void Start()
    {
        Debug.Log("ProgrammingControl Start");
        // The static flags outlive the scene, so they are reset here. Otherwise an edit or consent
        // state left from an earlier run would carry over.
        bEditAnimationTimeout = false;
        IsEditing = false;
        bWaitUserConsent = false;
        //Load SavedCheckedObj
        TweenColor.Begin(mSavedCheckedObj, 0, new Color(1, 1, 1, 0));

		iSelectPlane = ApplicationData.gSelectPlane;
		iSelectCharacter = ApplicationData.gSelectCharacter;

		// The key is "Footbot" followed by the plane and character numbers, so plane 1 with
		// character 2 gives "Footbot12". SaveBricksData builds the same key.
		string sLoadBricksKey = "Footbot" + iSelectPlane.ToString() + iSelectCharacter.ToString();
		string tempPlayBricks = PlayerPrefs.GetString (sLoadBricksKey);
        // When no save exists, GetString returns an empty string, and the blocks keep the zero
        // codes set by CreateBlocks.
        if (string.Empty != tempPlayBricks)
        {
            LoadBricksData(sLoadBricksKey);
        }
    }

    void Update()
    {
        CheckFlagValue();
        // The timer callback runs on a thread-pool thread and cannot touch Unity objects. It only
        // sets this flag, and the redraw happens here on the main thread.
        if (bEditAnimationTimeout)
        {
            RecoverBlocks();
        }
    }

    /// <summary>
    /// Each pass instantiates the prefab, clones it under mGridObj with NGUITools.AddChild, and
    /// then destroys the first copy, so only the grid child remains. After a failed AddChild the
    /// loop moves on and leaves that slot null.
    /// </summary>
    private void CreateBlocks()
    {
        Debug.Log("ProgrammingControl CreateBlocks");
        for (int Index = 1; Index <= iTotalBlockNum; Index++)
        {
            GameObject mBtnPre = (GameObject)Instantiate(mBlockPrefab);
            // Indexes up to 100 are padded to three digits, and 101..180 already have three, so
            // every name runs from "BlockItem001" to "BlockItem180" and sorts in index order.
            if (Index > 100)
            {
                mBtnPre.name = "BlockItem" + Index.ToString();
            }
            else
            {
                mBtnPre.name = "BlockItem" + Index.ToString().PadLeft(3, '0');
            }

            // AddChild gives the new object a name of its own, which is why the prefab's name is
            // saved first and assigned again after the temporary copy is destroyed.
            GameObject mBtnObj = NGUITools.AddChild(mGridObj, mBtnPre);
            if (null == mBtnObj)
            {
                Debug.Log("null=mBtnObj");
                continue;
            }

            string sBtnName = mBtnPre.name;
            Destroy(mBtnPre);
            mBtnObj.name = sBtnName;
            mBtnObj.layer = 5; // UI Layer
            mBlocksArray[Index] = mBtnObj;

            ProgrammingBlockControl BlockBtn = mBtnObj.GetComponentInChildren<ProgrammingBlockControl>();
            if (null == BlockBtn)
            {
                Debug.Log("null=BlockBtn");
            }
            else
            {
                BlockBtn.Index = Index;
            }
            //Add bricks
            for (int i = 0; i < 3; i++)
            {
				// The bricks are found by the child names "brick0".."brick2". A missing child
				// leaves a null entry, and GetBricksArraybyIndex reports that as null.
				Transform mBrick = mBtnObj.transform.Find("brick" + i.ToString());
				if (null == mBrick)
				{
					Debug.Log("null=mBrick");
					continue;
				}
				mBricksArray[Index, i] = mBrick.gameObject;
                iBricksArray[Index, i] = 0;
            }
        }
        // Repositioning once after all 180 children are added lays out the grid a single time.
        mGrid.repositionNow = true;
        mGrid.Reposition();
    }

    /// <summary>
    /// Block indexes must be 1..180, and anything else gives null. iBrickIndex is not checked, so a
    /// value outside 0..2 throws IndexOutOfRangeException.
    /// </summary>
    public GameObject GetBricksArraybyIndex(int iBlockIndex, int iBrickIndex)
    {
        if (0 >= iBlockIndex || iBlockIndex > iTotalBlockNum)
        {
            Debug.Log("iBlockIndex is out of range !");
            return null;
        }

        // Null comes back both for a bad index and for a brick child that CreateBlocks could not
        // find.
        if (null == mBricksArray[iBlockIndex, iBrickIndex])
        {
			Debug.Log("null mBricksArray");
            return null;
        }else

            return mBricksArray[iBlockIndex, iBrickIndex];
    }

    /// <summary>
    /// Block indexes must be 1..180. Outside that range, or when the slot was never filled, this
    /// logs and returns null.
    /// </summary>
    public GameObject GetBLocksArraybyIndex(int iBlockIndex)
    {
        if (0 >= iBlockIndex || iBlockIndex > iTotalBlockNum)
        {
            Debug.Log("GetBLocksArraybyIndex iBlockIndex is out of range !");
            return null;
        }

        if (null == mBlocksArray[iBlockIndex])
        {
			Debug.Log("null mBlocksArray");
			return null;
        }else

            return mBlocksArray[iBlockIndex];
    }

    /// <summary>
    /// This sets one brick's sprite and stored code together, choosing the brick's child by
    /// position rather than by name. A display code with no case in its brick's switch changes
    /// neither the sprite nor the array. The result is always true, because bReturnValue is never
    /// set to false.
    /// </summary>
    public bool SetBlockSpritebyIndex(int iBlockItemIndex, int iBrickIndex, int iDisplayIndex)
    {
        //return value true為成功  false為失敗
        bool bReturnValue = true;
        GameObject mBlockItem;
        GameObject mBrickBtn = null;
		// The hierarchy order differs from the code order. Brick 0 is child 1, brick 1 is child 0,
		// and any other brick index is child 2.
		if (null != GetBLocksArraybyIndex(iBlockItemIndex))
        {
            mBlockItem = GetBLocksArraybyIndex(iBlockItemIndex);
            if (0 == iBrickIndex)
            {
				//前(綠) index=0  Unity階層順序為(bot,mid,top)
                mBrickBtn = mBlockItem.gameObject.transform.GetChild(1).gameObject;
            }
            else if (1 == iBrickIndex)
            {
				//中(藍) index=1
                mBrickBtn = mBlockItem.gameObject.transform.GetChild(0).gameObject;
            }
            else
            {
				//後(紅) index=2
                mBrickBtn = mBlockItem.gameObject.transform.GetChild(2).gameObject;
            }
        }

        if (null != mBrickBtn)
        {
            UISprite mSprite = mBrickBtn.GetComponent<UISprite>();
            if (null != mSprite)
            {

                //前 Action index=0  Unity階層順序為(bot,mid,top)
                //中 Effect index=1
                //後 Turbo index=2
                switch (iBrickIndex)
                {
                    case (int)Action.way:
                        switch (iDisplayIndex)
                        {
                            case (int)Way.none: //不動
                                mSprite.spriteName = "program_cube_green";
                                iBricksArray[iBlockItemIndex, iBrickIndex] = (int)Way.none;
                                break;
                            case (int)Way.forward: //前進
                                mSprite.spriteName = "program_cube_fornt";
                                iBricksArray[iBlockItemIndex, iBrickIndex] = (int)Way.forward;
                                break;
                            case (int)Way.backward: //後退
                                mSprite.spriteName = "program_cube_back";
                                iBricksArray[iBlockItemIndex, iBrickIndex] = (int)Way.backward;
                                break;
                            case (int)Way.left1:  //向左轉 單輪漸轉
                                mSprite.spriteName = "program_cube_left";
                                iBricksArray[iBlockItemIndex, iBrickIndex] = (int)Way.left1;
                                break;
                            case (int)Way.left2:  //向左轉 單輪快轉
                                mSprite.spriteName = "program_cube_leftrotate";
                                iBricksArray[iBlockItemIndex, iBrickIndex] = (int)Way.left2;
                                break;
                            case (int)Way.right1://向右轉 單輪漸轉
                                mSprite.spriteName = "program_cube_right";
                                iBricksArray[iBlockItemIndex, iBrickIndex] = (int)Way.right1;
                                break;
                            case (int)Way.right2://向右轉 單輪快轉
                                mSprite.spriteName = "program_cube_righttrotate";
                                iBricksArray[iBlockItemIndex, iBrickIndex] = (int)Way.right2;
                                break;
                            // Unknown way codes fall through here, leaving both the old sprite and
                            // the old stored code.
                            default:
                                break;
                        }
                        break;
                    case (int)Action.ball:
                        switch (iDisplayIndex)
                        {
                            case (int)Ball.none:  //不發射
                                mSprite.spriteName = "program_cube_blue";
                                iBricksArray[iBlockItemIndex, iBrickIndex] = (int)Ball.none;
                                break;
                            case (int)Ball.draw:  //發射緩慢
                                mSprite.spriteName = "program_cube_inhale";
                                iBricksArray[iBlockItemIndex, iBrickIndex] = (int)Ball.draw;
                                break;
                            case (int)Ball.shoot: //發射快速
                                mSprite.spriteName = "program_cube_shoot";
                                iBricksArray[iBlockItemIndex, iBrickIndex] = (int)Ball.shoot;
                                break;
                            default:
                                break;
                        }
                        break;
                    case (int)Action.turbo:
                        switch (iDisplayIndex)
                        {
                            case (int)Turbo.none:  //不加速
                                mSprite.spriteName = "program_cube_red";
                                iBricksArray[iBlockItemIndex, iBrickIndex] = (int)Turbo.none;
                                break;
                            case (int)Turbo.enable:  //加速
                                mSprite.spriteName = "program_cube_turbo";
                                iBricksArray[iBlockItemIndex, iBrickIndex] = (int)Turbo.enable;
                                break;
                            default:
                                break;
                        }
                        break;
                    default:
                        break;
                }

            }
            else
            {
                Debug.Log("null = mSprite");
            }
        }
        else
        {
            Debug.Log("null = mBrick");
        }
        // A missing block or sprite is only logged, and the caller still gets true.
        return bReturnValue;
    }

    /// <summary>
    /// The range is inclusive. For example, 5..7 sets blocks 5, 6 and 7, and iStart &gt; iEnd does
    /// nothing.
    /// </summary>
    public void SetBricksSameSpriteUnity(int iStart, int iEnd, int iBrickIndex, int iDisplayVal)
    {
        for (int i = iStart; i <= iEnd; i++)
        {
            SetBlockSpritebyIndex(i, iBrickIndex, iDisplayVal);
        }

        return;
    }

    /// <summary>
    /// Every block in the inclusive range is compared with the code of block iStart, and the loop
    /// stops at the first mismatch. Codes 1, 1, 2 give false on the third block. An empty range
    /// returns true, but block iStart is still read.
    /// </summary>
    public bool CheckBricksSameSpriteUnity(int iStart, int iEnd, int iBrickIndex)
    {
        int iTempSprite = 0;
        int iCompareSprite = GetDisplayIndex(iStart, iBrickIndex);
        bool bReturnVal = true;

        for (int i = iStart; i <= iEnd; i++)
        {
            iTempSprite = GetDisplayIndex(i, iBrickIndex);
            if (iTempSprite != iCompareSprite)
            {
                bReturnVal = false;
                break;
            }
        }
        return bReturnVal;
    }

    /// <summary>
    /// This is a direct array read with no range check, and a row or column outside the array
    /// throws.
    /// </summary>
    public int GetDisplayIndex(int iBlock, int iBrick)
    {
        return iBricksArray[iBlock, iBrick];
    }

    public int GetTotalBlockNum()
    {
        return iTotalBlockNum;
    }

    /// <summary>
    /// For each flag, this finds the block whose world x position is closest and shows that block's
    /// number in the flag's label. It runs every frame from Update.
    /// </summary>
    private void CheckFlagValue()
    {
        float fMinDiff1 = float.MaxValue;
        float fMinDiff2 = float.MaxValue;
        int iLeftIndex = 0;
        int iRightIndex = 0;

        for (int i = 1; i <= iTotalBlockNum; i++)
        {
            Transform BlockTransform = GetBLocksArraybyIndex(i).transform;

            //abs Value
            float Diff1 = Mathf.Abs(mLeftFlag.transform.position.x - BlockTransform.position.x);
            float Diff2 = Mathf.Abs(mRightFlag.transform.position.x - BlockTransform.position.x);
            
            // The strict < means that when two blocks are equally close, the lower block index is
            // kept.
            if(Diff1 < fMinDiff1)
            {
                fMinDiff1 = Diff1;
                iLeftIndex = i;
            }
            if(Diff2 < fMinDiff2)
            {
                fMinDiff2 = Diff2;
                iRightIndex = i;
            }
        }
		mLeftFlagLabel.text = iLeftIndex.ToString ();
		mRightFlagLabel.text = iRightIndex.ToString ();
    }

    /// <summary>
    /// An index of -1 stops both wheels and the ball motor. Any other index must be a valid row of
    /// iBricksArray.
    /// </summary>
    public void SendPWMCmdbyIndex(int index)
    {
        if (-1 == index) //清空不動
        {
            SetPWMSpeedControl(0, 0, 0);
            return;
        }

        // The codes are read by brick role and passed on in the order (way, ball, turbo) that
        // SetPWMSpeedControl expects.
        short iWay = (short)GetDisplayIndex(index, (int)Action.way);
        short iTurbo = (short)GetDisplayIndex(index, (int)Action.turbo);
        short iBall = (short)GetDisplayIndex(index, (int)Action.ball);
        
        SetPWMSpeedControl(iWay, iBall, iTurbo);
    }

    //設定馬達與泡泡機轉速
    //iWayValue是行動params, iBallValue是發射方式params iTurboValue加速params
    private void SetPWMSpeedControl(short iWayValue, short iBallValue, short iTurboValue)
    {
		// When there is no connected device, nothing is computed or sent, and the static speeds
		// keep their last values.
		if (null == OctopusWrapper.Instance.pCurrentDevice) {
			return;
		}

        // The same direction value is sent with every command.
        int iDir = 15; //前進方向

        //Control左右輪速度
        if (0 == iTurboValue)
        {
            // Turbo code 0 picks the normal speeds, and every other turbo value picks the turbo
            // speeds.
            switch (iWayValue)
            {
                case (int)Way.none: //不動
                    iM1Speed = 0;
                    iM2Speed = 0;
                    break;
                case (int)Way.forward: //前進
                    iM1Speed = iWheelNormal;
                    iM2Speed = iWheelNormal;
                    break;
                case (int)Way.backward: //後退
                    // Backward is encoded as iPWMLevel plus the forward speed. With turbo off it
                    // is 16 plus iWheelNormal, and with turbo on it is 16 + 15 = 31 for each
                    // wheel.
                    iM1Speed = iPWMLevel + iWheelNormal;
                    iM2Speed = iPWMLevel + iWheelNormal;
                    break;
                case (int)Way.left1:  //向左轉 單輪減慢
                    iM1Speed = iWheelTurn;
                    iM2Speed = iWheelNormal;
                    break;
                case (int)Way.left2:  //向左轉 單輪反向
                    iM1Speed = iWheelRound;
                    iM2Speed = iWheelNormal;
                    break;
                case (int)Way.right1://向右轉 單輪減慢
                    iM1Speed = iWheelNormal;
                    iM2Speed = iWheelTurn;
                    break;
                case (int)Way.right2://向右轉 單輪反向
                    iM1Speed = iWheelNormal;
                    iM2Speed = iWheelRound;
                    break;
                // An unknown way code leaves iM1Speed and iM2Speed as they were from the last
                // call.
                default:
                    break;
            }
           
        }
        else
        {
            // In turbo mode, a left1 turn gives M1 13 and M2 15. Left2 and right2 keep iWheelRound
            // (4) on the slower wheel in both modes.
            switch (iWayValue)
            {
                case (int)Way.none: //不動
                    iM1Speed = 0;
                    iM2Speed = 0;
                    break;
                case (int)Way.forward: //前進
                    iM1Speed = iWheelTurbo;
                    iM2Speed = iWheelTurbo;
                    break;
                case (int)Way.backward: //後退
                    iM1Speed = iPWMLevel + iWheelTurbo;
                    iM2Speed = iPWMLevel + iWheelTurbo;
                    break;
                case (int)Way.left1:  //向左轉 單輪減慢
                    // The slower wheel sets the turn direction: M1 slower turns left, and M2
                    // slower turns right.
                    iM1Speed = iWheelTurboTurn;
                    iM2Speed = iWheelTurbo;
                    break;
                case (int)Way.left2:  //向左轉 單輪反向
                    iM1Speed = iWheelRound;
                    iM2Speed = iWheelTurbo;
                    break;
                case (int)Way.right1://向右轉 單輪減慢
                    iM1Speed = iWheelTurbo;
                    iM2Speed = iWheelTurboTurn;
                    break;
                case (int)Way.right2://向右轉 單輪反向
                    iM1Speed = iWheelTurbo;
                    iM2Speed = iWheelRound;
                    break;
                default:
                    break;
            }
        }
        
        //Control泡泡機速度
        switch (iBallValue)
        {
            case (int)Ball.none:  //不發射
                iM3Speed = 0;
                break;
            case (int)Ball.draw:  //發射緩慢
                // Draw sends 16 × 2 = 32, and shoot sends 16. An unknown ball code keeps the
                // previous iM3Speed.
                iM3Speed = iPWMLevel * 2;
                break;
            case (int)Ball.shoot: //發射快速
                iM3Speed = iPWMLevel;
                break;
            default:
                break;
        }

        // All three motors are sent in one call, together with the shared direction value.
        OctopusWrapper.Instance.OctSendPWM(1, iM1Speed, 1, iM2Speed, 1, iM3Speed, iDir);
    }


    /// <summary>
    /// Every block is reset to code 0 with its default colored sprite, using the same child mapping
    /// as SetBlockSpritebyIndex. A null block from GetBLocksArraybyIndex would throw here.
    /// </summary>
    public void OnClearAllBlocks()
    {
        GameObject mBlockItem;
        GameObject mBrickBtn = null;
        for (int Index = 1; Index <= iTotalBlockNum; Index++)
        {
            mBlockItem = GetBLocksArraybyIndex(Index);
            for (int i = 0; i < 3; i++)
            {
                // The code is reset before the sprite lookup, so the data is cleared even when a
                // child has no UISprite.
                iBricksArray[Index, i] = 0;
                if (0 == i)
                {
                    mBrickBtn = mBlockItem.gameObject.transform.GetChild(1).gameObject;
                }
                else if (1 == i)
                {
                    mBrickBtn = mBlockItem.gameObject.transform.GetChild(0).gameObject;
                }
                else
                {
                    mBrickBtn = mBlockItem.gameObject.transform.GetChild(2).gameObject;
                }

                UISprite mSprite = mBrickBtn.GetComponent<UISprite>();
                if (null != mSprite)
                {
                    switch (i)
                    {
                        case 0:
                            mSprite.spriteName = "program_cube_green";
                            break;
                        case 1:
                            mSprite.spriteName = "program_cube_blue";
                            break;
                        case 2:
                            mSprite.spriteName = "program_cube_red";
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// This fades all three bricks of every block, from the selected index to the end, to alpha 0,
    /// and then arms the timeout that leads to RecoverBlocks. The sprites still show the old codes
    /// while they fade.
    /// </summary>
    private void BrightBlocksAnimation()
    {
        //change alpha to 0
        GameObject mBlockItem;
        GameObject mBrickBtn = null;
        // The start comes from ProgrammingBlockControl.iSelectedIndex and must be 1..180, because
        // GetBLocksArraybyIndex returns null outside that range.
        for (int Index = ProgrammingBlockControl.iSelectedIndex; Index <= iTotalBlockNum; Index++)
        {
            mBlockItem = GetBLocksArraybyIndex(Index);
            for (int i = 0; i < 3; i++)
            {
                if (0 == i)
                {
                    mBrickBtn = mBlockItem.gameObject.transform.GetChild(2).gameObject;
                }
                else if (1 == i)
                {
                    mBrickBtn = mBlockItem.gameObject.transform.GetChild(1).gameObject;
                }
                else
                {
                    mBrickBtn = mBlockItem.gameObject.transform.GetChild(0).gameObject;
                }

                // The 0.8 s fade ends before the 1 s timeout, so the new sprites are applied only
                // once the blocks are invisible.
                TweenColor.Begin(mBrickBtn.gameObject, 0.8f, new Color(1, 1, 1, 0));
            }
        }

        //Timeout 1 sec
        float fTimeout = 1.0f;
        bEditAnimationTimeout = false;
        // The cast binds before the multiply, so (int)1.0f × 1000 = 1000 ms, and a value such as
        // 1.5 would also become 1000. A period of 0 makes the timer fire once.
        EditAnimationTimer = new System.Threading.Timer(new System.Threading.TimerCallback(EditAnimationTimeOutCBK), this, (int)fTimeout*1000, 0);
    }

    //刪除、插入
    public void OnDeleteBlocks() //左刪除
    {
        // IsEditing stays true until RecoverBlocks finishes redrawing.
        IsEditing = true;
        // iEditRange counts the blocks from the selection to the end. A selection of 10 gives 180
        // − 10 + 1 = 171.
        int iEditRange = iTotalBlockNum - ProgrammingBlockControl.iSelectedIndex + 1;
        int[,] iTempBricksArray = new int[iEditRange, 3];

        Debug.Log("iEditRange=" + iEditRange);
        for (int i = 0; i < iEditRange; i++)
        {
            for (int n = 0; n < 3; n++)
            {
                iTempBricksArray[i, n] = 0;
            }
        }

        for (int i = 0; i < iEditRange; i++)
        {
            // Codes are copied from iFrameGap blocks further on. With a selection of 10 and a gap
            // of 3, blocks 13..180 go to temp slots 0..167, and slots 168..170 stay 0.
            if ((ProgrammingBlockControl.iSelectedIndex + DragFrameControl.iFrameGap + i) <= iTotalBlockNum)
            {
                for (int n = 0; n < 3; n++)
                {
                    iTempBricksArray[i, n] = iBricksArray[ProgrammingBlockControl.iSelectedIndex + DragFrameControl.iFrameGap + i, n];
                }
            }
            else
            {
                break;
            }
        }

        // Writing temp back over blocks selection..180 removes the gap. Blocks 10..12 disappear,
        // old block 13 becomes 10, and the last 3 blocks become empty.
        for (int i = 0; i < iEditRange; i++)
        {
            for (int n = 0; n < 3; n++)
            {
                iBricksArray[ProgrammingBlockControl.iSelectedIndex + i, n] = iTempBricksArray[i, n];
            }

        }

        // Only the data has changed at this point. The sprites catch up in RecoverBlocks after the
        // fade and timeout.
        BrightBlocksAnimation();
    }

    /// <summary>
    /// This runs on a thread-pool thread, so it only disposes the one-shot timer and raises the
    /// flag that Update polls.
    /// </summary>
    private static void EditAnimationTimeOutCBK(System.Object obj)
    {
        Debug.Log("EditAnimationTimeOutCBK");
        //Stop Timer
        EditAnimationTimer.Dispose();
        // Setting this flag is the only thing that makes Update call RecoverBlocks.
        bEditAnimationTimeout = true;
    }

    /// <summary>
    /// This redraws every block from the selection to the end from iBricksArray and fades all its
    /// bricks back to opaque. The range uses iSelectedIndex as it is now, when recovery runs.
    /// </summary>
    private void RecoverBlocks()
    {
        // The flag is cleared first, so recovery runs only once for each timeout.
        bEditAnimationTimeout = false;
        GameObject mBlockItem;
        GameObject mBrickBtn = null;

        for (int Index = ProgrammingBlockControl.iSelectedIndex; Index <= iTotalBlockNum; Index++ )
        {
			mBlockItem = GetBLocksArraybyIndex(Index);
			for (int i = 0; i < 3; i++)
			{
				//前(綠) index=0  Unity階層順序為(bot,mid,top)
				if (0 == i)
				{
					mBrickBtn = mBlockItem.gameObject.transform.GetChild(2).gameObject;
				}
					//中(藍) index=1
				else if (1 == i)
				{
					mBrickBtn = mBlockItem.gameObject.transform.GetChild(1).gameObject;
				}
					//後(紅) index=2
				else
				{
					mBrickBtn = mBlockItem.gameObject.transform.GetChild(0).gameObject;
				}

				//更新圖片
				SetBlockSpritebyIndex(Index, i, iBricksArray[Index, i]);
                // All three children of each block are faded back in, so the order they are
                // visited in does not matter.
                TweenColor.Begin(mBrickBtn.gameObject, 0.8f, new Color(1, 1, 1, 1));
			}
        }

        // This ends the edit window that OnDeleteBlocks and OnInsertBlocks opened.
        IsEditing = false;
    }

    /// <summary>
    /// This is true from the start of a delete or insert until RecoverBlocks has redrawn the
    /// blocks.
    /// </summary>
    public bool GetIsEditing()
    {
        return IsEditing;
    }

    /// <summary>
    /// This shifts codes toward the end by iFrameGap and leaves empty blocks at the selection.
    /// Codes pushed past block 180 are lost.
    /// </summary>
    public void OnInsertBlocks() //右插入
    {
        IsEditing = true;
        int iEditRange = iTotalBlockNum - ProgrammingBlockControl.iSelectedIndex + 1;
        int[,] iTempBricksArray = new int[iEditRange, 3];

        Debug.Log("iEditRange=" + iEditRange);
        for (int i = 0; i < iEditRange; i++)
        {
            for (int n = 0; n < 3; n++)
            {
                iTempBricksArray[i, n] = 0;
            }
        }
        // With a selection of 10 and a gap of 3, blocks 10..177 go to temp slots 3..170, and slots
        // 0..2 stay 0. A gap larger than iEditRange skips this loop, so the whole range is
        // cleared.
        for (int i = 0; i < (iEditRange - DragFrameControl.iFrameGap); i++)
        {
            for (int n = 0; n < 3; n++)
            {
                iTempBricksArray[(DragFrameControl.iFrameGap + i), n] = iBricksArray[ProgrammingBlockControl.iSelectedIndex + i, n];
            }
        }

        // After the write-back, blocks 10..12 are empty, old block 10 is at 13, and old blocks
        // 178..180 are dropped.
        for (int i = 0; i < iEditRange; i++)
        {
            for (int n = 0; n < 3; n++)
            {
                iBricksArray[ProgrammingBlockControl.iSelectedIndex + i, n] = iTempBricksArray[i, n];
            }
        }

        BrightBlocksAnimation();
    }

    //儲存積木
	public void SaveBricksData()
    {
        Debug.Log("SaveBricksData");
		sSaveTemp = string.Empty;
		// Blocks go in order 1..180, with bricks 0..2 inside each, so the value for block i, brick
		// n sits at position (i − 1) × 3 + n. LoadBricksData reads it from there.
		for (int i = 1; i <= iTotalBlockNum; i++)
        {
            for (int n = 0; n < 3; n++)
            {
                // Only the very last value has no '*' after it, which gives 540 numbers joined as
                // "0*1*0*...*0".
                if (iTotalBlockNum == i && 2 == n)
                {
					sSaveTemp += iBricksArray[i,n].ToString();
                }
                else
                {
					sSaveTemp += (iBricksArray[i, n].ToString() + "*");
                }
            }
        }

		string sSaveBricksKey = "Footbot" + iSelectPlane.ToString () + iSelectCharacter.ToString ();
		// This uses the same key that Start checks and loads from.
		PlayerPrefs.SetString (sSaveBricksKey, sSaveTemp);

        //sSavedTime
        string year = System.DateTime.Now.Year.ToString();
        string month = System.DateTime.Now.Month.ToString();
        string day = System.DateTime.Now.Day.ToString();
        string hour = string.Format("{0:00}", System.DateTime.Now.Hour);
        string minute = string.Format("{0:00}", System.DateTime.Now.Minute);
        string second = string.Format("{0:00}", System.DateTime.Now.Second);

        // The year, month and day are not padded, while the hour, minute and second always have
        // two digits and are joined by dots, for example "14.05.09".
        string sSavedTimeFormat = year + "-" + month + "-" + day + " " + 
            hour + "." + minute + "." + second;
        Debug.Log("sSavedTimeFormat= " + sSavedTimeFormat);

		string sSavedTimeKey = "Footbot" + iSelectPlane.ToString () + iSelectCharacter.ToString () + "SavedTime";
		PlayerPrefs.SetString(sSavedTimeKey, sSavedTimeFormat);
    }

    //save完成後顯示圖案動畫
    //1秒內不透明度提高至1.0,並回復為0
    public void PopCheckedIcon()
    {
        Debug.Log("PopCheckedIcon");
        // The fade-in takes 0.7 s with ease-in-out, and on finishing, NGUI calls
        // PopCheckedIconComplete by name on this gameObject. Renaming that method would stop the
        // fade-out.
        TweenColor checkColor = TweenColor.Begin(mSavedCheckedObj, 0.7f, new Color(1, 1, 1, 1));
        checkColor.method = UITweener.Method.EaseInOut;
        checkColor.callWhenFinished = "PopCheckedIconComplete";
        checkColor.eventReceiver = gameObject;
    }

    /// <summary>
    /// This is called only by the tween set up in PopCheckedIcon, and it fades the icon back to
    /// transparent over 1 s.
    /// </summary>
    private void PopCheckedIconComplete()
    {
        Debug.Log("PopCheckedIconComplete");
        TweenColor.Begin(mSavedCheckedObj, 1.0f, new Color(1, 1, 1, 0));
    }
    

	//讀取積木
	public void LoadBricksData(string sProfile)
    {
		
		// The key is passed in, so Start uses the plane-and-character key, but any PlayerPrefs key
		// holding the same format can be loaded.
		string tempBricks = PlayerPrefs.GetString(sProfile);
		string[] str_array = tempBricks.Split("*".ToCharArray());
        Debug.Log("tempArray.Length= " + str_array.Length);

        for (int i = 1; i <= iTotalBlockNum; i++)
        {
            for (int n = 0; n < 3; n++)
            {
                // Block 2, brick 1 reads entry (2 − 1) × 3 + 1 = 4. A string with fewer than 540
                // entries throws IndexOutOfRangeException, and a non-numeric entry throws
                // FormatException.
                int iTempBrickDisplay = System.Convert.ToInt32(str_array[((i-1)*3+n)]);
                iBricksArray[i, n] = iTempBrickDisplay;
                SetBlockSpritebyIndex(i, n, iTempBrickDisplay);
            }
        }
    }

    /// <summary>
    /// This value is only stored here, for other code to read back. Start resets it to false.
    /// </summary>
    public void SetWaitUserConsent(bool bWaitUser)
    {
        bWaitUserConsent = bWaitUser;
    }

    public bool GetWaitUserConsent()
    {
        return bWaitUserConsent;
    }
}
