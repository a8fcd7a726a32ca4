/*
 * Toggles turbo on the selected block, or on the iFrameGap blocks starting at
 * ProgrammingBlockControl.iSelectedIndex, using the Action.turbo slot and the Turbo.enable value.
 * Clicks are ignored while playing, editing or awaiting consent, and FrameBoxFocusMove runs before
 * the change. OnPress swaps the button sprite under the same guards.
 */
using UnityEngine;

public class FuncTurboBtnControl : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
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
		ProgrammingPlayControl.GetInstance().FrameBoxFocusMove();
		int iSelectedIndex = ProgrammingBlockControl.iSelectedIndex;
		int iIndex = (int)ProgrammingControl.Action.turbo;
		// Single block: an enabled block is turned off to 0, and any other value is turned on.
		if(DragFrameControl.iFrameGap == 1)
		{
			if(ProgrammingControl.GetInstance().GetDisplayIndex(iSelectedIndex,iIndex) == (int)ProgrammingControl.Turbo.enable)
			{//恢复原始state
				ProgrammingControl.GetInstance().SetBlockSpritebyIndex(iSelectedIndex,iIndex,0);
			}
			else
			{//执行turbo
				ProgrammingControl.GetInstance().SetBlockSpritebyIndex(iSelectedIndex,iIndex,(int)ProgrammingControl.Turbo.enable);
			}
		}
		else
		{
			// For a range the last block is iSelectedIndex + iFrameGap - 1, so three blocks from
			// block 2 end at 2 + 3 - 1 = 4. A range that is uniformly enabled is cleared; every
			// other range is enabled.
			bool isAllthesame = ProgrammingControl.GetInstance().CheckBricksSameSpriteUnity (iSelectedIndex,
			                                                     iSelectedIndex + DragFrameControl.iFrameGap - 1, iIndex);
			if(isAllthesame)
			{
				int iState = ProgrammingControl.GetInstance().GetDisplayIndex(iSelectedIndex,iIndex);
				if(iState != (int)ProgrammingControl.Turbo.enable)
				{
					ProgrammingControl.GetInstance().SetBricksSameSpriteUnity (iSelectedIndex,
					                                                     iSelectedIndex + DragFrameControl.iFrameGap - 1, iIndex , (int)ProgrammingControl.Turbo.enable);
				}
				else
				{
					ProgrammingControl.GetInstance().SetBricksSameSpriteUnity (iSelectedIndex,
					                                                     iSelectedIndex + DragFrameControl.iFrameGap - 1, iIndex, 0);
				}
			}
			else
			{
				ProgrammingControl.GetInstance().SetBricksSameSpriteUnity (iSelectedIndex,
				                                                     iSelectedIndex + DragFrameControl.iFrameGap - 1, iIndex, (int)ProgrammingControl.Turbo.enable);
			}
		}
	}
	void OnPress(bool bIsPress)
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

		// A release that arrives during a guard state returns early and leaves the pressed sprite
		// shown.
		UISprite sprite = gameObject.GetComponent<UISprite>();
		
		if (bIsPress)
		{
			sprite.spriteName = "program_turbo_press";
		}
		else
		{
			sprite.spriteName = "program_turbo";
		}
	}
}
