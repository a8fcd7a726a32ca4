/*
 * Toggles a left-turn direction on the programming blocks selected in the editor, and swaps the
 * button's pressed artwork. The game object's name picks the variant: "Rotate_left_1" applies
 * ProgrammingControl.Way.left1 and "Rotate_left_2" applies Way.left2. A click hides the matching
 * left button group, then reads ProgrammingBlockControl.iSelectedIndex and
 * DragFrameControl.iFrameGap to decide whether one block or a run of blocks changes. Clicks and
 * presses are ignored while a program plays, while editing, or while a user-consent prompt is
 * pending.
 */
using UnityEngine;
using System;

public class LeftMemberBtnControl : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		if (ProgrammingPlayControl.GetInstance().BIsPlaying 
			|| ProgrammingControl.GetInstance().GetIsEditing())
		{
			return;
		}
		
		if(ProgrammingControl.GetInstance().GetWaitUserConsent())
		{
			return;
		}

		// This runs for every click that passes the guards, before the object name is checked. For
		// a name other than the two variants, nothing else changes.
		ProgrammingPlayControl.GetInstance().FrameBoxFocusMove();
		int iSelectedIndex = ProgrammingBlockControl.iSelectedIndex;

		if(gameObject.name.Equals("Rotate_left_1")){

			DirectLeftBtnControl.GetInstance().HideLeftGroupBtns(1);

			// A gap of 1 means a single block, which toggles between left1 and display index 0.
			// For example, block 3 showing left1 goes to 0, and a second click restores left1.
			if(DragFrameControl.iFrameGap == 1){
				if(ProgrammingControl.GetInstance().GetDisplayIndex(iSelectedIndex,0) == (int)ProgrammingControl.Way.left1){
					ProgrammingControl.GetInstance().SetBlockSpritebyIndex(iSelectedIndex,0,0);
				} else {
					ProgrammingControl.GetInstance().SetBlockSpritebyIndex(iSelectedIndex,0,(int)ProgrammingControl.Way.left1);
				}
			}
			else{
				// With several blocks, the range runs from the selected index to index + gap - 1.
				// For example, index 3 and gap 4 pass 3 and 6.
				bool bIsSameSprite = ProgrammingControl.GetInstance().CheckBricksSameSpriteUnity(iSelectedIndex,iSelectedIndex + DragFrameControl.iFrameGap - 1,0);
				
				
				// When the check returns true, the whole range toggles together, based on its
				// first block's display index. A range that fails the check is always set to
				// left1.
				if(bIsSameSprite){
					int iDisplayIndex = ProgrammingControl.GetInstance().GetDisplayIndex(iSelectedIndex,0);
					if(iDisplayIndex != (int)ProgrammingControl.Way.left1){
						ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(iSelectedIndex,iSelectedIndex + DragFrameControl.iFrameGap - 1,0,(int)ProgrammingControl.Way.left1);
					} else {
						ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(iSelectedIndex,iSelectedIndex + DragFrameControl.iFrameGap - 1,0,0);
					}
				} else {
					ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(iSelectedIndex,iSelectedIndex + DragFrameControl.iFrameGap - 1,0,(int)ProgrammingControl.Way.left1);
				}

			}
		}
		// This uses the same toggling as above with Way.left2, and passes 2 instead of 1 to
		// HideLeftGroupBtns.
		if(gameObject.name.Equals("Rotate_left_2")){

			DirectLeftBtnControl.GetInstance().HideLeftGroupBtns(2);
			if(DragFrameControl.iFrameGap == 1){
				if(ProgrammingControl.GetInstance().GetDisplayIndex(iSelectedIndex,0) == (int)ProgrammingControl.Way.left2){
					ProgrammingControl.GetInstance().SetBlockSpritebyIndex(iSelectedIndex,0,0);
				} else {
					ProgrammingControl.GetInstance().SetBlockSpritebyIndex(iSelectedIndex,0,(int)ProgrammingControl.Way.left2);
				}
			}
			else{
				bool bIsSameSprite = ProgrammingControl.GetInstance().CheckBricksSameSpriteUnity(iSelectedIndex,iSelectedIndex + DragFrameControl.iFrameGap - 1,0);
				
				
				if(bIsSameSprite){
					int iDisplayIndex = ProgrammingControl.GetInstance().GetDisplayIndex(iSelectedIndex,0);
					if(iDisplayIndex != (int)ProgrammingControl.Way.left2){
						ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(iSelectedIndex,iSelectedIndex + DragFrameControl.iFrameGap - 1,0,(int)ProgrammingControl.Way.left2);
					} else {
						ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(iSelectedIndex,iSelectedIndex + DragFrameControl.iFrameGap - 1,0,0);
					}
				} else {
					ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(iSelectedIndex,iSelectedIndex + DragFrameControl.iFrameGap - 1,0,(int)ProgrammingControl.Way.left2);
				}
				
			}
		}
	}

	void OnPress(bool bIsPress){
		if(ProgrammingPlayControl.GetInstance().BIsPlaying
			|| ProgrammingControl.GetInstance().GetIsEditing())
		{
			return;
		}

		if(ProgrammingControl.GetInstance().GetWaitUserConsent())
		{
			return;
		}

		// The artwork only changes when the guards pass, so a press during playback leaves the
		// sprite as it was.
		UISprite btn = gameObject.GetComponent<UISprite>();
		if(gameObject.name.Equals("Rotate_left_1")){
			if(bIsPress){
				btn.spriteName = "program_left_press";
			} else {
				btn.spriteName = "program_left";
			}
		}
		if(gameObject.name.Equals("Rotate_left_2")){
			if(bIsPress){
				btn.spriteName = "program_left_rotate_press";
			} else {
				btn.spriteName = "program_left_rotate";
			}
		}
	}

}
