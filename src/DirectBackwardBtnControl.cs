/*
 * Toggles the backward direction on the selected program bricks when the button is clicked, and
 * shows a pressed sprite while the button is held. Both handlers return early while a program is
 * playing, being edited or waiting for user consent. Pressing also closes any open left or right
 * direction group.
 */
using UnityEngine;

public class DirectBackwardBtnControl : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnClick()
	{
		if(ProgrammingPlayControl.GetInstance().BIsPlaying || ProgrammingControl.GetInstance().GetIsEditing() )
		{
			return;
		}
		
		if(ProgrammingControl.GetInstance().GetWaitUserConsent()){
			return;
		}
		
		ProgrammingPlayControl.GetInstance().FrameBoxFocusMove();
		// The selection covers DragFrameControl.iFrameGap frames starting at iSelectedIndex, and
		// every write goes to the way slot of each brick in it.
		int logic_code_index =ProgrammingBlockControl.iSelectedIndex;
		int iBrickIndex = (int)ProgrammingControl.Action.way;
		
		
		// With one frame, backward toggles to 0 and any other value becomes backward.
		if(DragFrameControl.iFrameGap== 1)
		{
			if(ProgrammingControl.GetInstance().GetDisplayIndex(logic_code_index,iBrickIndex)==(int)ProgrammingControl.Way.backward)
			{
				ProgrammingControl.GetInstance().SetBlockSpritebyIndex(logic_code_index,iBrickIndex,0);
			}
			else
			{
				ProgrammingControl.GetInstance().SetBlockSpritebyIndex(logic_code_index,iBrickIndex,(int)ProgrammingControl.Way.backward);
			}
		}
		else
		{
			// With several frames, for example index 3 and gap 4, the range is 3 to 6. If all of
			// them share one value and that value is backward, all are reset to 0; in every other
			// case all become backward.
			bool bIsAllSame = ProgrammingControl.GetInstance().CheckBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex);
			if(bIsAllSame)
			{
				int iDirectIndex = ProgrammingControl.GetInstance().GetDisplayIndex(logic_code_index,iBrickIndex);
				if(iDirectIndex!=(int)ProgrammingControl.Way.backward)
				{
					ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex,(int)ProgrammingControl.Way.backward);
				}
				else
				{
					ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex,0);
				}
			}
			else
			{
				ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex,(int)ProgrammingControl.Way.backward);
			}
		}
	}
	
	private void OnPress(bool bIsPress)
	{
		if(ProgrammingPlayControl.GetInstance().BIsPlaying || ProgrammingControl.GetInstance().GetIsEditing() )
		{
			return;
		}
		
		if(ProgrammingControl.GetInstance().GetWaitUserConsent()){
			return;
		}
		
		UISprite btn =  this.gameObject.GetComponent<UISprite>();
		if(bIsPress)
		{
			// Passing -1 hides the other group without changing its stored state.
			if(DirectLeftBtnControl.GetInstance().IsDirectGroupShowed())
				DirectLeftBtnControl.GetInstance().HideLeftGroupBtns(-1);
			if(DirectRightBtnControl.GetInstance().IsDirectGroupShowed())
				DirectRightBtnControl.GetInstance().HideRightGroupBtns(-1);
			btn.spriteName = "program_back_press";
		}
		else
		{
			btn.spriteName = "program_back";
		}
	}
}
