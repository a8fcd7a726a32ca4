/*
 * Toggles the draw value of the ball action on the selected block or block range, ignoring clicks
 * while playing, editing or awaiting consent. The range starts at
 * ProgrammingBlockControl.iSelectedIndex and spans DragFrameControl.iFrameGap blocks, and
 * FrameBoxFocusMove is called before any change. OnPress only swaps between the pressed and normal
 * sprites under the same guards.
 */
using UnityEngine;

public class FuncDrawBtnControl : MonoBehaviour {
	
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
		// Draw and shoot both write the Action.ball slot.
		int iIndex = (int)ProgrammingControl.Action.ball;
		// One block: draw is cleared to 0 if it is already set, otherwise it is set.
		if(DragFrameControl.iFrameGap == 1) // 单个光标，不考虑光标长度
		{
            if (ProgrammingControl.GetInstance().GetDisplayIndex(iSelectedIndex, iIndex) == (int)ProgrammingControl.Ball.draw)
            {//恢复原始state
                ProgrammingControl.GetInstance().SetBlockSpritebyIndex(iSelectedIndex, iIndex, 0);
            }
            else
            {//执行吸入
                ProgrammingControl.GetInstance().SetBlockSpritebyIndex(iSelectedIndex, iIndex, (int)ProgrammingControl.Ball.draw);
            }
		}
		else // 光标长度非单个
		{
			// Example: selected block 3 with a gap of 4 covers blocks 3 to 6. If they all share
			// one value and it is draw, all are cleared to 0. If they share another value or
			// differ, all become draw.
			bool isAllthesame = ProgrammingControl.GetInstance().CheckBricksSameSpriteUnity (iSelectedIndex,
			                                                     iSelectedIndex + DragFrameControl.iFrameGap - 1, iIndex);
			if(isAllthesame)
			{
				int iState = ProgrammingControl.GetInstance().GetDisplayIndex(iSelectedIndex,iIndex);
				if(iState != (int)ProgrammingControl.Ball.draw)
				{
					ProgrammingControl.GetInstance().SetBricksSameSpriteUnity (iSelectedIndex,
					                                                     iSelectedIndex + DragFrameControl.iFrameGap - 1, iIndex , (int)ProgrammingControl.Ball.draw);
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
				                                                     iSelectedIndex + DragFrameControl.iFrameGap - 1, iIndex, (int)ProgrammingControl.Ball.draw);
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
			sprite.spriteName = "program_inhale_press";
		}
		else
		{
			sprite.spriteName = "program_inhale";
		}
	}
}
