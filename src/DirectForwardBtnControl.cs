/*
 * Toggles the forward direction on the selected program bricks when the button is clicked, and
 * shows a pressed sprite while the button is held. Both handlers return early while a program is
 * playing, being edited or waiting for user consent. Pressing also closes any open left or right
 * direction group.
 */
using UnityEngine;

public class DirectForwardBtnControl : MonoBehaviour {
	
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
		
		// With one frame, forward toggles to 0 and any other value becomes forward.
		if(DragFrameControl.iFrameGap== 1)
		{
			if(ProgrammingControl.GetInstance().GetDisplayIndex(logic_code_index,iBrickIndex)==(int)ProgrammingControl.Way.forward)
			{
				ProgrammingControl.GetInstance().SetBlockSpritebyIndex(logic_code_index,iBrickIndex,0);
			}
			else
			{
				ProgrammingControl.GetInstance().SetBlockSpritebyIndex(logic_code_index,iBrickIndex,(int)ProgrammingControl.Way.forward);
			}
		}
		else
		{
			// With several frames, for example index 2 and gap 3, the range is 2 to 4. If all of
			// them match and the shared value is forward, all are reset to 0; otherwise all become
			// forward.
			bool bIsAllSame = ProgrammingControl.GetInstance().CheckBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex);
			if(bIsAllSame)
			{
				int iDirectIndex = ProgrammingControl.GetInstance().GetDisplayIndex(logic_code_index,iBrickIndex);
				if(iDirectIndex!=(int)ProgrammingControl.Way.forward)
				{
					ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex,(int)ProgrammingControl.Way.forward);
				}
				else
				{
					ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex,0);
				}
			}
			else
			{
				ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex,(int)ProgrammingControl.Way.forward);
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
			btn.spriteName = "program_front_press";
		}
		else
		{
			btn.spriteName = "program_front";
		}
	}
}
