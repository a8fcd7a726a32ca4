/*
 * Moves one selection frame, made of a box with left and right markers that carry number labels,
 * over a row of blocks that ProgrammingControl looks up by 1-based index. All state is static, so
 * every block instance shares one frame, one selected index and the object references found by
 * name in Start. A click on a block snaps the frame to that block, and other methods step it by an
 * offset, either at once or tweened over a set interval. The labels always show the first and the
 * last index of the window of DragFrameControl.iFrameGap blocks.
 */
using UnityEngine;

public class ProgrammingBlockControl : MonoBehaviour {

	public int Index{
		set{index=value;}
	}

	/// <summary>
	/// Stays -1 until the Index setter runs; OnClick treats it as this block's 1-based position.
	/// </summary>
	private int index=-1;
	/// <summary>
	/// Only the first instance to wake registers; later ones leave GetInstance unchanged.
	/// </summary>
	private static ProgrammingBlockControl sInstance = null;
	/// <summary>
	/// 1-based index of the leftmost block in the window; the right label shows
	/// iSelectedIndex+iFrameGap-1.
	/// </summary>
	public static int iSelectedIndex=1;
	private static bool bFrameboxNeedShift = false;
	/// <summary>
	/// Left marker's local x as captured in Start; a differing current x means the marker has
	/// moved, and this value is re-added to the box's local x after an offset placement.
	/// </summary>
	private static float fLeftFrameLocalXShift;
	private static GameObject mBlock,mFrameBox,mRightFrameObj,mLeftFrameObj;
	/// <summary>
	/// Local positions captured at the end of Start, which InitForPlay restores.
	/// </summary>
	private static Vector3 mInitFrameBoxTrans;
	private static Vector3 mInitLeftFrameTrans;
	private static Vector3 mInitRightframeTrans;
	private static Vector3 FinalVector=Vector3.zero;

	public static ProgrammingBlockControl GetInstance () {
		return sInstance;
	}
	
	void Awake () {
		if (null == sInstance) {
			sInstance = this;
		}
	}

	// Use this for initialization
	void Start () {
		// Statics outlive any single object, so Start resets the shared selection.
		iSelectedIndex =1;
		bFrameboxNeedShift = false;
		mFrameBox = GameObject.Find("FramBox");
		if (null != mFrameBox) {
			mRightFrameObj=GameObject.Find("RightFrameObj");
			if(null!=mRightFrameObj)
			{
				UILabel mLabel = mRightFrameObj.GetComponent<UILabel>();
				if(null!=mLabel) {
					mLabel.text=iSelectedIndex.ToString();
				}
			}
			mLeftFrameObj = GameObject.Find("LeftFrameObj");
			if(null!=mLeftFrameObj)
			{
				fLeftFrameLocalXShift=mLeftFrameObj.transform.localPosition.x;
				UILabel mLabel = mLeftFrameObj.GetComponent<UILabel>();
				if(null!=mLabel) {
					mLabel.text=iSelectedIndex.ToString();
				}
			}
		}
		UIGrid mBlockGrid=GameObject.Find("ProgramGrid").GetComponent<UIGrid>();
		if(null != mBlockGrid)
		{
			mBlockGrid.Reposition();		
		}
		else
		{
			Debug.Log("null= mBlockGrid");
		}
		// These three objects must exist by now, since they are used here without checks.
		mInitFrameBoxTrans=mFrameBox.transform.localPosition;
		mInitLeftFrameTrans=mLeftFrameObj.transform.localPosition;
		mInitRightframeTrans=mRightFrameObj.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnClick ()
	{
		// Clamps the window to the end. With 10 blocks and a gap of 4, clicking block 8 gives
		// 12>10, so the selection becomes 10-4+1=7, covering 7..10; clicking block 6 gives 10,
		// which is not greater, so the selection is 6, covering 6..9.
		if(index+DragFrameControl.iFrameGap>ProgrammingControl.GetInstance().GetTotalBlockNum()) 
		{
			ProgrammingBlockControl.iSelectedIndex=ProgrammingControl.GetInstance().GetTotalBlockNum()-DragFrameControl.iFrameGap+1;
			GameObject mBlock=ProgrammingControl.GetInstance().GetBLocksArraybyIndex(ProgrammingBlockControl.iSelectedIndex);
			float fTargetBlockPosX=mBlock.transform.position.x;
			float fFrameBoxPosX=mFrameBox.transform.position.x;
			float fLeftFrameObjPosX=mLeftFrameObj.transform.position.x;
			Vector3 vFinal;

			// When the left marker has moved, the box keeps its distance from the marker, so the
			// marker lands on the target block. Box x=2, marker x=1.5, target x=5 gives box x=5.5.
			if(fLeftFrameLocalXShift!=fLeftFrameObjPosX)
			{
				// Both branches compute target+(box-marker) and differ only in how the difference
				// is written.
				if(fFrameBoxPosX > fLeftFrameObjPosX)
				{
					vFinal = new Vector3(fTargetBlockPosX+(fFrameBoxPosX-fLeftFrameObjPosX), mFrameBox.transform.position.y, 0);
				}
				else
				{
					vFinal = new Vector3(fTargetBlockPosX-(fLeftFrameObjPosX-fFrameBoxPosX), mFrameBox.transform.position.y, 0);
				}	
			}
			else
			{
				vFinal = new Vector3(fTargetBlockPosX, mFrameBox.transform.position.y, 0);
			}
			mFrameBox.transform.position=vFinal;
			// Re-applies the marker's starting local offset to the box in local space.
			vFinal = new Vector3(mFrameBox.transform.localPosition.x+fLeftFrameLocalXShift, mFrameBox.transform.localPosition.y, 0);
			mFrameBox.transform.localPosition=vFinal;
		}
		else 
		{
			ProgrammingBlockControl.iSelectedIndex = index;
			GameObject mBlock=ProgrammingControl.GetInstance().GetBLocksArraybyIndex(ProgrammingBlockControl.iSelectedIndex);
			float fTargetBlockPosX=mBlock.transform.position.x;
			float fFrameBoxPosX=mFrameBox.transform.position.x;
			float fLeftFrameObjPosX=mLeftFrameObj.transform.position.x;
			Vector3 vFinal;
			if(fLeftFrameLocalXShift!=mLeftFrameObj.transform.localPosition.x)
			{
				if(fFrameBoxPosX > fLeftFrameObjPosX)
				{
					vFinal = new Vector3(fTargetBlockPosX+(fFrameBoxPosX-fLeftFrameObjPosX), mFrameBox.transform.position.y, 0);
				}
				else
				{
					vFinal = new Vector3(fTargetBlockPosX-(fLeftFrameObjPosX-fFrameBoxPosX), mFrameBox.transform.position.y, 0);
				}
				mFrameBox.transform.position = vFinal;
				vFinal = new Vector3(mFrameBox.transform.localPosition.x+fLeftFrameLocalXShift, mFrameBox.transform.localPosition.y, 0);
				mFrameBox.transform.localPosition=vFinal;
			}
			else
			{
				vFinal = new Vector3(fTargetBlockPosX, mFrameBox.transform.position.y, 0);
				// A zero-length iTween move, so the box centres on the block without animating.
				iTween.MoveTo(mFrameBox, vFinal, 0.0f);
			}
		}

		// The right label shows the last index of the window, e.g. selection 7 with gap 4 shows
		// 10.
		UILabel mLabel=mRightFrameObj.GetComponentInChildren<UILabel>();
		if(null!=mLabel) {
			mLabel.text=(ProgrammingBlockControl.iSelectedIndex+DragFrameControl.iFrameGap-1).ToString();
		} else {
			Debug.Log("null= mLabel");
		}
		
		mLabel=mLeftFrameObj.GetComponentInChildren<UILabel>();
		if(null!=mLabel) {
			mLabel.text=ProgrammingBlockControl.iSelectedIndex.ToString();
		} else {
			Debug.Log("null= mLabel");
		}
	}


	void OnPress(bool isPressed)
	{

	}
	
	/// <summary>
	/// Checks the target block before changing iSelectedIndex, so a step past either end leaves the
	/// selection, the labels and the frame as they were; the box moves at once.
	/// </summary>
	public void MoveFrameBox(int iFrame)
	{
		GameObject mNextBlock=ProgrammingControl.GetInstance().GetBLocksArraybyIndex(iSelectedIndex+iFrame);
		if(null == mNextBlock)
		{
			Debug.Log("Error null=mNextBlock");
			return;
		}
		iSelectedIndex+=iFrame;

		UILabel mLabel=mRightFrameObj.GetComponentInChildren<UILabel>();
		if(null!=mLabel) {
			mLabel.text=(ProgrammingBlockControl.iSelectedIndex+DragFrameControl.iFrameGap-1).ToString();
		} 
		
		mLabel=mLeftFrameObj.GetComponentInChildren<UILabel>();
		if(null!=mLabel) {
			mLabel.text=ProgrammingBlockControl.iSelectedIndex.ToString();
		}
		
		float fTargetBlockPosX=mNextBlock.transform.position.x;
		Vector3 vFinal;
		
		if(fLeftFrameLocalXShift!=mLeftFrameObj.transform.localPosition.x)
		{
		
			float fFrameBoxPosX=mFrameBox.transform.position.x;
			float fLeftFrameObjPosX=mLeftFrameObj.transform.position.x;

			if(fFrameBoxPosX > fLeftFrameObjPosX)
			{
				vFinal = new Vector3(fTargetBlockPosX+(fFrameBoxPosX-fLeftFrameObjPosX), mFrameBox.transform.position.y, 0);
			}
			else
			{
				vFinal = new Vector3(fTargetBlockPosX-(fLeftFrameObjPosX-fFrameBoxPosX), mFrameBox.transform.position.y, 0);
			}
			mFrameBox.transform.position=vFinal;	
			vFinal = new Vector3(mFrameBox.transform.localPosition.x+fLeftFrameLocalXShift, mFrameBox.transform.localPosition.y, 0);
			mFrameBox.transform.localPosition=vFinal;
		}
		else
		{
			vFinal = new Vector3(fTargetBlockPosX, mFrameBox.transform.position.y, 0);
			mFrameBox.transform.position=vFinal;
		}
	}	

	private void AdjustFrameBoxCBK()
	{
		Debug.Log("AdjustFrameBoxCBK");
		// Only sets the flag; nothing here reads it.
		bFrameboxNeedShift=true;
	}
	
	/// <summary>
	/// Snaps the box to the block whose world x matches the box's x once both are rounded to one
	/// decimal: 3.04 and 2.96 both give "3.0". The scan runs from index 1 and the first match wins.
	/// With no match the box stays put.
	/// </summary>
	private void AdjustFrameBoxPosition()
	{
		bFrameboxNeedShift=false;
		float fFrameBoxPosX=mFrameBox.transform.position.x;
		string strFrameBoxPosX=fFrameBoxPosX.ToString("F1");

		for(int i=1; i<=ProgrammingControl.GetInstance().GetTotalBlockNum(); i++)
		{
			GameObject mBlock=ProgrammingControl.GetInstance().GetBLocksArraybyIndex(i);	
			if(null!=mBlock)
			{
				float fBlockPosX=mBlock.transform.position.x;
				string strBlockPosX=fBlockPosX.ToString("F1");
				if(strBlockPosX==strFrameBoxPosX)
				{
					Vector3 vFinal = new Vector3(mBlock.transform.position.x, mFrameBox.transform.position.y, 0);
					iTween.MoveTo(mFrameBox, vFinal, 0.0f);

					break;
				}
			}
		}
	}

	/// <summary>
	/// Puts the box and markers back at their Start positions, then centres the box on the current
	/// selection.
	/// </summary>
	public void InitForPlay()
	{
		Debug.Log("ProgramBlockControl InitForPlay ");
		mFrameBox.transform.localPosition = mInitFrameBoxTrans;
		mLeftFrameObj.transform.localPosition = mInitLeftFrameTrans;
		mRightFrameObj.transform.localPosition = mInitRightframeTrans;

		GameObject mBlock=ProgrammingControl.GetInstance().GetBLocksArraybyIndex(ProgrammingBlockControl.iSelectedIndex);
		float fTargetBlockPosX = mBlock.transform.position.x;
		FinalVector = new Vector3(fTargetBlockPosX, mFrameBox.transform.position.y, 0);
		mFrameBox.transform.position=FinalVector;
	}


	/// <summary>
	/// Advances iSelectedIndex before the lookup, so a missing block leaves the index advanced
	/// while the labels and the box stay unchanged.
	/// </summary>
	public void MoveFrameBoxForPlay(int iFrame, float fInterval)
	{
		iSelectedIndex += iFrame;
		GameObject mNextBlock=ProgrammingControl.GetInstance().GetBLocksArraybyIndex(iSelectedIndex);
		if(null == mNextBlock)
		{
			Debug.Log("Error null=mNextBlock");
			return;
		}
		

		UILabel mLabel=mRightFrameObj.GetComponentInChildren<UILabel>();
		if(null!=mLabel) {
			mLabel.text=(ProgrammingBlockControl.iSelectedIndex+DragFrameControl.iFrameGap-1).ToString();
		} 
		
		mLabel=mLeftFrameObj.GetComponentInChildren<UILabel>();
		if(null!=mLabel) {
			mLabel.text=ProgrammingBlockControl.iSelectedIndex.ToString();
		}
		
		float fTargetBlockPosX=mNextBlock.transform.position.x;


		FinalVector = new Vector3(fTargetBlockPosX, mFrameBox.transform.position.y, 0);
		// Tweens over fInterval seconds instead of jumping.
		iTween.MoveTo(mFrameBox, FinalVector, fInterval);
	}	

	/// <summary>
	/// Updates the index and the labels first, even when the later lookup fails.
	/// </summary>
	public void MoveFrameBoxForScrollPanelMove(int iFrame, float fInterval)
	{
		iSelectedIndex += iFrame;
		UILabel mLabel=mRightFrameObj.GetComponentInChildren<UILabel>();
		if(null!=mLabel) {
			mLabel.text=(ProgrammingBlockControl.iSelectedIndex+DragFrameControl.iFrameGap-1).ToString();
		} 
		
		mLabel=mLeftFrameObj.GetComponentInChildren<UILabel>();
		if(null!=mLabel) {
			mLabel.text=ProgrammingBlockControl.iSelectedIndex.ToString();
		}

		// Targets the block before the new selection. From selection 3 with iFrame 1, the index
		// becomes 4 and the box tweens to block 3.
		GameObject mPreBlock=ProgrammingControl.GetInstance().GetBLocksArraybyIndex(iSelectedIndex-1);
		if(null == mPreBlock)
		{
			Debug.Log("Error null=PreObj");
			return;
		}
		float fTargetBlockPosX=mPreBlock.transform.position.x;
		FinalVector = new Vector3(fTargetBlockPosX, mFrameBox.transform.position.y, 0);
		iTween.MoveTo(mFrameBox, FinalVector, fInterval);
	}
}
