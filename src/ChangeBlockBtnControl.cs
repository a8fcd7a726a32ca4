/*
 * Handles the left and right arrow buttons that move the block selection frame one place at a
 * time, telling the two apart by the game object's name, LeftBtnFlag or RightBtnFlag. Clicks and
 * presses are ignored while a program plays, while editing, or while user consent is awaited.
 * Otherwise a click calls FrameBoxFocusMove and then MoveFrameBox, and a press swaps the button
 * sprite and nudges its label.
 */
using UnityEngine;

public class ChangeBlockBtnControl : MonoBehaviour {
	
	public UISprite mLeftBtn;
	public UISprite mRightBtn;
	public UISprite mLeftFlagLine;
	public UISprite mRightFlagLine;
	public UILabel mLeftLabel;
	public UILabel mRightLabel;
	public GameObject mLeftLabelObj;
	public GameObject mRightLabelObj;

	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnClick()
	{
		if( ProgrammingPlayControl.GetInstance().BIsPlaying || ProgrammingControl.GetInstance().GetIsEditing())
		{//if is editing or playing, do nothing.
			return;
		}
		
		
		if(ProgrammingControl.GetInstance().GetWaitUserConsent())
		{//if is waiting user delect return by pass 
	
			return ;
		}
		
		ProgrammingPlayControl.GetInstance().FrameBoxFocusMove();
		if(gameObject.name.Equals("LeftBtnFlag"))
		{
			
			int iBlockCurIndex = ProgrammingBlockControl.iSelectedIndex;
			// Index 1 is the first block, so at 1 or below the left button does nothing.
			if(iBlockCurIndex > 1) // 1 : being of the list.
			{
				ProgrammingBlockControl.GetInstance().MoveFrameBox(-1);
			}
			
		}
		if(gameObject.name.Equals("RightBtnFlag"))
		{
			
			int iBlockCurIndex = ProgrammingBlockControl.iSelectedIndex;
			// Moves right only while the frame's last slot, iSelectedIndex + iFrameGap - 1, is
			// below the block total; with a gap of 4 and 8 blocks, index 4 gives 7 < 8 and moves,
			// while index 5 gives 8 and stops.
			if(iBlockCurIndex + DragFrameControl.iFrameGap - 1 < ProgrammingControl.GetInstance().GetTotalBlockNum())//end of the list
			{
				ProgrammingBlockControl.GetInstance().MoveFrameBox(1);
			}
			
		}
		
	}
	/// <summary>
	/// Label offset in local units: a press moves the left label left and the right label right,
	/// and the release undoes it, so the shift only cancels out when each press is followed by its
	/// release.
	/// </summary>
	private static float fShift  = 50.0f;
	private void OnPress (bool bIsPress)
	{
				if(ProgrammingPlayControl.GetInstance().BIsPlaying || ProgrammingControl.GetInstance().GetIsEditing())
				{//if is editing or playing, do nothing.
			return;
		}
		
		
		if(ProgrammingControl.GetInstance().GetWaitUserConsent())
		{//if is waiting user delect return by pass 
	
			return ;
		}
		
		if(gameObject.name.Equals("LeftBtnFlag"))
		{
			if (bIsPress) 
			{
				mLeftBtn.spriteName = "screen_sec_left_press";
				// The two-argument Vector3 sets z to 0.
				mLeftLabelObj.transform.localPosition  = new Vector3(mLeftLabelObj.transform.localPosition.x-fShift,mLeftLabelObj.transform.localPosition.y
				);
				
			} 
			else 
			{
					mLeftBtn.spriteName = "screen_sec_left";
				mLeftLabelObj.transform.localPosition  = new Vector3(mLeftLabelObj.transform.localPosition.x+fShift,mLeftLabelObj.transform.localPosition.y
				);
			}	
		}
		if(gameObject.name.Equals("RightBtnFlag"))
		{
			if (bIsPress) 
			{
				mRightBtn.spriteName = "screen_sec_right_press";
				mRightLabelObj.transform.localPosition  = new Vector3(mRightLabelObj.transform.localPosition.x+fShift,mRightLabelObj.transform.localPosition.y
				);
			} 
			else 
			{
				mRightBtn.spriteName = "screen_sec_right";
				mRightLabelObj.transform.localPosition  = new Vector3(mRightLabelObj.transform.localPosition.x-fShift,mRightLabelObj.transform.localPosition.y
				);
			}
			
		}
	}
}
