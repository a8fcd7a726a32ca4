/*
 * Handles the two right-turn buttons, which are told apart by GameObject name. A click is ignored
 * while playing, editing or waiting for user consent. Otherwise it first brings the selection into
 * view with FrameBoxFocusMove, then toggles the matching turn on the selected block, or on all
 * iFrameGap blocks starting there when the frame spans several. OnPress, under the same guards,
 * swaps the button between its pressed and normal sprites.
 */
using UnityEngine;

public class RightMemberBtnControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
    void OnClick()
    {
        if(ProgrammingPlayControl.GetInstance().BIsPlaying || ProgrammingControl.GetInstance().GetIsEditing())
        {
            return;
        }
	    if(ProgrammingControl.GetInstance().GetWaitUserConsent())
        {
            return;
        }
	ProgrammingPlayControl.GetInstance().FrameBoxFocusMove();
	
	int iSelectedIndex = ProgrammingBlockControl.iSelectedIndex;
	// Only slot 0 of a block is read and written, since i stays 0.
	int i = 0;
	if(name.Equals("Rotate_right_1"))
	{
	    DirectRightBtnControl.GetInstance().HideRightGroupBtns(1);
	
	    // Single-block frame: pressing the direction already shown clears the slot to 0; any other
	    // value is replaced by right1.
	    if(DragFrameControl.iFrameGap == 1)
	    {	
		    if(ProgrammingControl.GetInstance().GetDisplayIndex(iSelectedIndex,i) == (int)ProgrammingControl.Way.right1)
		    {
		        ProgrammingControl.GetInstance().SetBlockSpritebyIndex(iSelectedIndex,i,0);
              }
		    else
		    {
		        ProgrammingControl.GetInstance().SetBlockSpritebyIndex(iSelectedIndex,i,(int)ProgrammingControl.Way.right1);
		    }
	    }
		else
		{
			// A multi-block frame covers iSelectedIndex through iSelectedIndex + iFrameGap - 1, so
			// gap 3 at block 4 spans blocks 4 to 6. If all of them match and already show right1,
			// all are cleared. If they match on something else, or differ, all are set to right1.
			bool bFrameSame = ProgrammingControl.GetInstance().CheckBricksSameSpriteUnity(iSelectedIndex,iSelectedIndex + DragFrameControl.iFrameGap -1, 0);
			if(bFrameSame)
			{
		    	int CurDirect = ProgrammingControl.GetInstance().GetDisplayIndex(iSelectedIndex,0);
		    	if(CurDirect != (int)ProgrammingControl.Way.right1)
			    {
			        ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(iSelectedIndex,iSelectedIndex + DragFrameControl.iFrameGap -1,0,(int)ProgrammingControl.Way.right1);
	        	}
            	else
            	{
                    ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(iSelectedIndex,iSelectedIndex + DragFrameControl.iFrameGap -1,0,0);
                }
			}
			else
			{	
				ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(iSelectedIndex,iSelectedIndex + DragFrameControl.iFrameGap -1, 0, (int)ProgrammingControl.Way.right1);
			}
		}
	  }
	// Same toggle logic as Rotate_right_1, using Way.right2.
	if(name.Equals("Rotate_right_2"))
	{
        DirectRightBtnControl.GetInstance().HideRightGroupBtns(2);
	    if(DragFrameControl.iFrameGap == 1)
	    {
		    if(ProgrammingControl.GetInstance().GetDisplayIndex(iSelectedIndex,i) == (int)ProgrammingControl.Way.right2)
		    {
		        ProgrammingControl.GetInstance().SetBlockSpritebyIndex(iSelectedIndex,i,0);
               }
		    else
		    {
		        ProgrammingControl.GetInstance().SetBlockSpritebyIndex(iSelectedIndex,i,(int)ProgrammingControl.Way.right2);
		    }
	    }
		else
		{
			bool bFrameSame = ProgrammingControl.GetInstance().CheckBricksSameSpriteUnity(iSelectedIndex,iSelectedIndex + DragFrameControl.iFrameGap -1, 0);
			if(bFrameSame)
			{
		    	int CurDirect = ProgrammingControl.GetInstance().GetDisplayIndex(iSelectedIndex,0);
		    	if(CurDirect != (int)ProgrammingControl.Way.right2)
			    {
			        ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(iSelectedIndex,iSelectedIndex + DragFrameControl.iFrameGap -1,0,(int)ProgrammingControl.Way.right2);
	        	}
            	else
            	{
                    ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(iSelectedIndex,iSelectedIndex + DragFrameControl.iFrameGap -1,0,0);
                }
			}
			else
			{	
				ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(iSelectedIndex,iSelectedIndex + DragFrameControl.iFrameGap -1, 0, (int)ProgrammingControl.Way.right2);
			}
		}
    	
	}
    }
    void OnPress(bool bIsPress) 
    {
        if(ProgrammingPlayControl.GetInstance().BIsPlaying || ProgrammingControl.GetInstance().GetIsEditing())
        {
            return;
        }
        if(ProgrammingControl.GetInstance().GetWaitUserConsent())
        {
            return;
        }
        // Both button names share this handler, so each name picks its own sprite pair; a release
        // restores the normal sprite.
        UISprite mySprite = gameObject.GetComponent<UISprite>();
        if(name.Equals("Rotate_right_1"))
        {
            if(bIsPress == true)
            {
                mySprite.spriteName = "program_right_press";
            }
            else
            {
                mySprite.spriteName = "program_right";	
            }
        }
        if(name.Equals("Rotate_right_2"))
        {
            if(bIsPress == true)
            {
                mySprite.spriteName = "program_right_rotate_press";
            }
            else
            {
                mySprite.spriteName = "program_right_rotate";
            }
        }
    }
}
