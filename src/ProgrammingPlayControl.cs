/*
 * Steps a block program forward one block per timed interval, moving the highlight frame or
 * scrolling the panel, and sends each block's PWM command as it is reached. Play works out the
 * starting scroll offset and the block at which scrolling begins, then tweens the slice into
 * place. The tween's completion callback, FrameReadyStartPlay, sends the first command and starts
 * the clock that Update polls. Each tick calls PlayMove, which advances the selection and calls
 * Stop once the last block is reached. All play state is static, so it is shared by every instance
 * and read by other controls through the singleton.
 */
using UnityEngine;

public class ProgrammingPlayControl : MonoBehaviour {
    /// <summary>
    /// Steps taken in this run; multiplied by fInterval to show the elapsed play time.
    /// </summary>
    private static int iRunCount = 0;
    private static bool bIsPlaying= false;
    /// <summary>
    /// Once true, each step scrolls the panel under the frame instead of moving the frame. It is
    /// set when the selection nears iStayBlockIndex and cleared when the last block already lies
    /// left of the right flag.
    /// </summary>
    private static bool bNeedScrollPanelMove= false;
	
    /// <summary>
    /// Seconds between steps: 1.0 divided by the menu speed, so speed 2 gives 0.5.
    /// </summary>
    private static float fInterval = 1.0f; 
    /// <summary>
    /// Time of the last step. A value of -1 means the clock is not running, which keeps Update from
    /// stepping during the start animation and after Stop.
    /// </summary>
    private static float fStartPlayTime = -1;
    /// <summary>
    /// Block index at which playback switches from moving the frame to scrolling the panel;
    /// InitFrameBox computes it.
    /// </summary>
    private static int iStayBlockIndex = 1;
    private static int iPlaySpd = 1;

    /// <summary>
    /// Local-space width of one block; the slice is shifted by this value times a block count.
    /// </summary>
    private static float fMoveX = 220.0f;
	public Transform mRightFlagTrans;
    public UISprite mFramePlayer;
    public UISprite mRunTimeSprite;
    public UILabel mRunTimeLabel;
    public GameObject mRightFlag;
    public GameObject mLeftFlag;
    public GameObject mRightFlagLine;
    public GameObject mLeftFlagLine;
    public GameObject mSliceObj;
    public UILabel mRightFlagLabel;
    public UILabel mLeftFlagLabel;
	
    static ProgrammingPlayControl sInstance= null;
	
    public static ProgrammingPlayControl GetInstance()
    {
    return sInstance;
    }
    void Awake () 
    {
        // Only the first instance to wake becomes the singleton; later instances are never
        // returned by GetInstance.
        if(null == sInstance)
        {
        sInstance = this;    
        }
    }

    // Use this for initialization
    void Start () {
	
        // Static state outlives any single instance, so it is reset here. The run-time label, its
        // sprite and the frame are made transparent at once with zero-duration tweens.
        bIsPlaying = false;
        bNeedScrollPanelMove= false;

        iStayBlockIndex = 1;
        iPlaySpd = 1;
        iRunCount = 0;
        fStartPlayTime = -1;
 
 
        TweenColor.Begin(mRunTimeLabel.gameObject,0f,new Color(0f,0f,0f,0.0f));
        TweenColor.Begin(mRunTimeSprite.gameObject,0f,new Color(1f,1f,1f,0.0f));
        TweenColor.Begin(mFramePlayer.gameObject,0f,new Color(1f,1f,1f,0.0f));
    }
	
    // Update is called once per frame
    void Update () {
        if(true == bIsPlaying)
        {
        float fTimeCurr = Time.time;
            if(-1 != fStartPlayTime)
            {
                // Steps at most once per frame. The clock restarts from the current time rather
                // than adding fInterval, so a late frame pushes later steps back instead of
                // catching up.
                if(fTimeCurr - fStartPlayTime >= fInterval)
                {
                fStartPlayTime = Time.time;
                    PlayMove(fInterval);
                }
            }
        }    
    }	
	
    public void Stop()
    {
    	Debug.Log("Stop");
        bIsPlaying= false;
        bNeedScrollPanelMove= false;
        iRunCount = 0;
        fStartPlayTime = -1;
        // Restores the system sleep setting that Play overrode to keep the screen awake.
        Screen.sleepTimeout = (int)SleepTimeout.SystemSetting;
		
        ProgrammingControl.GetInstance().SendPWMCmdbyIndex(-1);
		
        MenuEditConrol.GetInstance().SetSprite(false);
        MenuExitControl.GetInstance().SetSprite(false);
        MenuPlayControl.GetInstance().StopPlaying();
        MenuSpeedControl.GetInstance().SetSprite(false);
		
        // Fades the range flags back in over 0.5 s and fades the run-time display and frame out,
        // undoing what Play and InitFrameBox showed.
        TweenColor.Begin(mRightFlagLabel.gameObject,0.5f,new Color(0.0f,0.0f,0.0f,1.0f));
        TweenColor.Begin(mRightFlagLine.gameObject,0.5f,new Color(1.0f,1.0f,1.0f,1.0f));
        TweenColor.Begin(mRightFlag.gameObject,0.5f,new Color(1.0f,1.0f,1.0f,1.0f));
		
        TweenColor.Begin(mLeftFlagLabel.gameObject,0.5f,new Color(0.0f,0.0f,0.0f,1.0f));
        TweenColor.Begin(mLeftFlagLine.gameObject,0.5f,new Color(1.0f,1.0f,1.0f,1.0f));
        TweenColor.Begin(mLeftFlag.gameObject,0.5f,new Color(1.0f,1.0f,1.0f,1.0f));
		
        TweenColor.Begin(mRunTimeLabel.gameObject,0.5f,new Color(0.0f,0.0f,0.0f,0.0f));
        TweenColor.Begin(mRunTimeSprite.gameObject,0.5f,new Color(1.0f,1.0f,1.0f,0.0f));
        TweenColor.Begin(mFramePlayer.gameObject,0.5f,new Color(1.0f,1.0f,1.0f,0.0f));
        DragFrameControl.GetInstance().ResumeForStop();
    }
	
    public void Play()
    {
        bIsPlaying= true;
        // The interval is rebuilt from 1.0 on each call, so a repeated Play never divides an
        // already reduced value.
        fInterval = 1.0f;
        iRunCount = 0;
		
        MenuEditConrol.GetInstance().SetSprite(true);
        MenuExitControl.GetInstance().SetSprite(true);
        MenuSpeedControl.GetInstance().SetSprite(true);
        Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
        iPlaySpd = MenuSpeedControl.GetInstance().GetSpeed();
        // This is float division: speed 4 gives exactly 0.25 s, a value that PlayMove tests for.
        fInterval = fInterval / iPlaySpd;
        Debug.Log("Play interval= "+fInterval);
		
        // Shows 0.00 before the first step, because the count was just reset.
        UpdateRunTimeDisplay(iRunCount);
		
        InitFrameBox();
		
        // The flags fade out over 0.8 s while playback runs.
        TweenColor.Begin(mRightFlagLabel.gameObject,0.8f,new Color(0.0f,0.0f,0.0f,0.0f));
        TweenColor.Begin(mRightFlagLine.gameObject,0.8f,new Color(1.0f,1.0f,1.0f,0.0f));
        TweenColor.Begin(mRightFlag.gameObject,0.8f,new Color(1.0f,1.0f,1.0f,0.0f));
		
        TweenColor.Begin(mLeftFlagLabel.gameObject,0.8f,new Color(0.0f,0.0f,0.0f,0.0f));
        TweenColor.Begin(mLeftFlagLine.gameObject,0.8f,new Color(1.0f,1.0f,1.0f,0.0f));
        TweenColor.Begin(mLeftFlag.gameObject,0.8f,new Color(1.0f,1.0f,1.0f,0.0f));
    }
   
    public bool BIsPlaying
    {
        get{return bIsPlaying;}
    }
	
	
    /// <summary>
    /// Reads the two flag labels as the first and last visible block indexes. From them it works
    /// out how many blocks to shift the slice so the selection is in view with a two-block margin,
    /// and the stay index at which scrolling starts. Both labels must hold integers, or int.Parse
    /// throws before playback starts.
    /// </summary>
    private void InitFrameBox()
    {
        int iForwardBlockNum = 0;
        int iGapIndex = int.Parse(mLeftFlagLabel.text);
        int iEndIndex = int.Parse(mRightFlagLabel.text);
        int iCutIndex = iEndIndex - iGapIndex;
        int iFrameClear = 2;
		
        // By default scrolling starts two-thirds of the way into the visible range: flags 1 and 7
        // give 1 + 6*2/3 = 5.
        iStayBlockIndex = iGapIndex + iCutIndex*2/3;
		
        // Selection left of the window: shift by the gap plus a two-block margin, but never far
        // enough that the window starts before block 1. Gap 5 and selection 3 give 2, then 4
        // because 3 > 2. Gap 3 and selection 2 give 1, then gap - 1 = 2.
        if(ProgrammingBlockControl.iSelectedIndex < iGapIndex)
        {
        	iForwardBlockNum = iGapIndex - ProgrammingBlockControl.iSelectedIndex;
           	 if(iGapIndex - iForwardBlockNum > iFrameClear)
           	 {
             	iForwardBlockNum += iFrameClear;
             }
             else
             {
             	iForwardBlockNum = iForwardBlockNum + (iGapIndex - iForwardBlockNum) -1;
             }
             iStayBlockIndex = (iGapIndex - iForwardBlockNum) + (iCutIndex)*2/3;
        }
        else
        {
            // Selection right of the window: the count is negative, meaning a shift the other way.
            // It is extended by two more blocks, or by the number of blocks left after the
            // selection when fewer than three remain.
            if(ProgrammingBlockControl.iSelectedIndex > iEndIndex)
            {
                iForwardBlockNum = iEndIndex - ProgrammingBlockControl.iSelectedIndex;
                if(ProgrammingControl.GetInstance().GetTotalBlockNum() - ProgrammingBlockControl.iSelectedIndex > iFrameClear)
                {
                    iForwardBlockNum -= iFrameClear;
                }
                else
                {
                    iForwardBlockNum -= ProgrammingControl.GetInstance().GetTotalBlockNum() - ProgrammingBlockControl.iSelectedIndex;
                }
                iStayBlockIndex = (iGapIndex+ iForwardBlockNum)*1/3;
            }
            else
            {
                // Selection already in view: if it lies at or past the default stay index,
                // scrolling starts at the selection itself.
                if(iStayBlockIndex <= ProgrammingBlockControl.iSelectedIndex)
                {
                    iStayBlockIndex = ProgrammingBlockControl.iSelectedIndex;
                }
            }
        }
		
        Debug.Log("iStayBlockIndex=" + iStayBlockIndex);
        Debug.Log("iSelectedIndex=" + ProgrammingBlockControl.iSelectedIndex);
		
        // The order is align, prepare both controls for play, then tween the slice. The tween's
        // onComplete calls FrameReadyStartPlay on this object, and that call starts the step
        // clock.
        DragFrameControl.GetInstance().Align();
        ProgrammingBlockControl.GetInstance().InitForPlay();
        DragFrameControl.GetInstance().InitForPlay(iForwardBlockNum);
        if(null != mSliceObj)
        {
        Vector3 sliceMove = new Vector3(mSliceObj.transform.localPosition.x + fMoveX*iForwardBlockNum,mSliceObj.transform.localPosition.y);
        iTween.MoveTo(mSliceObj, iTween.Hash("time",0.5f,"islocal",true,"position",sliceMove,"onComplete","FrameReadyStartPlay","onCompleteTarget",gameObject));
        }
		
        // The frame jumps to the selected block's current world x, keeps its own height, and fades
        // in with the run-time display.
        GameObject selectedblock = ProgrammingControl.GetInstance().GetBLocksArraybyIndex(ProgrammingBlockControl.iSelectedIndex);
        float selectposition = selectedblock.transform.position.x;
        Vector3 finalvector = new Vector3(selectposition,mFramePlayer.gameObject.transform.position.y,0);
        
        mFramePlayer.gameObject.transform.position = finalvector;
		
        TweenColor.Begin(mRunTimeLabel.gameObject,0.5f,new Color(0.0f,0.0f,0.0f,1.0f));
        TweenColor.Begin(mRunTimeSprite.gameObject,0.5f,new Color(1.0f,1.0f,1.0f,1.0f));
        TweenColor.Begin(mFramePlayer.gameObject,0.5f,new Color(1f,1f,1f,1f));

    }
	void FrameReadyStartPlay()
	{
        Debug.Log("FrameReadytoPlay");
        // A Stop during the start animation has ended playback already.
        if(!bIsPlaying)
        {
            return;
        }
        ProgrammingControl.GetInstance().SendPWMCmdbyIndex(ProgrammingBlockControl.iSelectedIndex);
		// Update's first step comes one fInterval after this.
		fStartPlayTime = Time.time;
	}
	
    /// <summary>
    /// One step. It stops when the selection already equals the total block count, which is used as
    /// the last index. Otherwise it advances the selection by one with tweens lasting half the
    /// interval, sends the new block's PWM command and updates the run time.
    /// </summary>
    private void PlayMove(float finterval)
    {
        if(ProgrammingControl.GetInstance().GetTotalBlockNum() == ProgrammingBlockControl.iSelectedIndex)
        {
            Stop();
            return;
        }
            float lastblockx = ProgrammingControl.GetInstance().GetBLocksArraybyIndex(ProgrammingControl.GetInstance().GetTotalBlockNum()).transform.position.x;
            // If the last block already lies left of the right flag, there is nothing more to
            // scroll into view, so the frame moves instead.
            if(lastblockx < mRightFlagTrans.position.x)
            {
                bNeedScrollPanelMove= false;
            }
			 if(!bNeedScrollPanelMove)
            {
                ProgrammingBlockControl.GetInstance().MoveFrameBoxForPlay(1,finterval/2);
                Debug.Log("selectid="+ProgrammingBlockControl.iSelectedIndex);
                GameObject selectedblock = ProgrammingControl.GetInstance().GetBLocksArraybyIndex(ProgrammingBlockControl.iSelectedIndex);
                float selectposition = selectedblock.transform.position.x; 
                Vector3 finalvector = new Vector3(selectposition,mFramePlayer.gameObject.transform.position.y,0);
                Debug.Log("FinalVector1="+ finalvector);
                iTween.MoveTo(mFramePlayer.gameObject,finalvector,finterval/2);
            }
			else
			{
              // At speed 4 the interval is exactly 0.25, and fixed 0.1 s and 0.15 s tweens replace
              // the 0.125 s halves.
              if(0.25f != finterval)
              {
                    ProgrammingBlockControl.GetInstance().MoveFrameBoxForScrollPanelMove(1,finterval/2);
                    Debug.Log("selectid="+ProgrammingBlockControl.iSelectedIndex);
                    GameObject selectedblock = ProgrammingControl.GetInstance().GetBLocksArraybyIndex(ProgrammingBlockControl.iSelectedIndex - 1);
                    float selectposition = selectedblock.transform.position.x; 
                    Vector3 finalvector = new Vector3(selectposition,mFramePlayer.gameObject.transform.position.y,0);
                    Debug.Log("FinalVector2="+ finalvector);
                    iTween.MoveTo(mFramePlayer.gameObject,finalvector,finterval/2);
                    DragFrameControl.GetInstance().MoveScrollPanelforPlay(finterval/2, true);
              }
              else
              {
                    ProgrammingBlockControl.GetInstance().MoveFrameBoxForScrollPanelMove(1,finterval/2);
                    Debug.Log("selectid="+ProgrammingBlockControl.iSelectedIndex);
                    GameObject selectedblock = ProgrammingControl.GetInstance().GetBLocksArraybyIndex(ProgrammingBlockControl.iSelectedIndex - 1);
                    float selectposition = selectedblock.transform.position.x; 
                    Vector3 finalvector = new Vector3(selectposition,mFramePlayer.gameObject.transform.position.y,0);
                    Debug.Log("FinalVector3="+ finalvector);
                    iTween.MoveTo(mFramePlayer.gameObject,finalvector,0.1f);
                    DragFrameControl.GetInstance().MoveScrollPanelforPlay(0.15f, true);
              }
			}
				
        // Sent after the move call, so it carries the index that move left selected.
        ProgrammingControl.GetInstance().SendPWMCmdbyIndex(ProgrammingBlockControl.iSelectedIndex);
			
			
 
        //The last level play stay in the middle of the screen
        if(!bNeedScrollPanelMove && iStayBlockIndex <= ProgrammingBlockControl.iSelectedIndex+1)
        {
        // With a stay index of 5, this is set once the selection reaches 4, so the panel scrolls
        // from the next step on.
        bNeedScrollPanelMove= true;
        }
				
 
        // Pre-increment, so the first step already shows one interval of elapsed time.
        UpdateRunTimeDisplay(++iRunCount);
    }
    
    private void UpdateRunTimeDisplay(int iCount)
    {
    // Elapsed time is steps times interval: 6 steps at 0.5 s shows 3.00.
    float fPlaytime = iCount* fInterval;
	   mRunTimeLabel.text = fPlaytime.ToString("F2");
	}
    /// <summary>
    /// Editing-time counterpart of InitFrameBox. It uses the same shift rules with a three-block
    /// margin and treats the selection as past the window once it exceeds iEndIndex - 3. It moves
    /// the slice instantly instead of tweening, aligns, and sets no stay index.
    /// </summary>
    public void FrameBoxFocusMove()
    {
    int iForwardBlockNum = 0;
    int iGapIndex = int.Parse(mLeftFlagLabel.text);
    int iEndIndex = int.Parse(mRightFlagLabel.text);
    int iFrameClear = 3;
	
    if(ProgrammingBlockControl.iSelectedIndex < iGapIndex)
    {
    	iForwardBlockNum = iGapIndex - ProgrammingBlockControl.iSelectedIndex;
           	 if(iGapIndex - iForwardBlockNum > iFrameClear)
           	 {
             	iForwardBlockNum += iFrameClear;
             }
             else
             {
             	iForwardBlockNum = iForwardBlockNum + (iGapIndex - iForwardBlockNum) -1;
             }
    }
    else
    {
        if(ProgrammingBlockControl.iSelectedIndex > iEndIndex - 3)
        {
                iForwardBlockNum = iEndIndex - ProgrammingBlockControl.iSelectedIndex;
                if(ProgrammingControl.GetInstance().GetTotalBlockNum() - ProgrammingBlockControl.iSelectedIndex > iFrameClear)
                {
                    iForwardBlockNum -= iFrameClear;
                }
                else
                {
                    iForwardBlockNum -= ProgrammingControl.GetInstance().GetTotalBlockNum() - ProgrammingBlockControl.iSelectedIndex;
                }
        }
    }
	
    if(null != mSliceObj)
    {
        Vector3 sliceMove = new Vector3(mSliceObj.transform.localPosition.x + fMoveX*iForwardBlockNum,mSliceObj.transform.localPosition.y);
        mSliceObj.transform.localPosition = sliceMove;
    }
	
	DragFrameControl.GetInstance().Align();
	}
}
