/*
 * Drives the right direction button, which either toggles a right direction on the selected bricks
 * or opens a group of two sub-buttons. A static state of 0, 1 or 2 picks the behavior. In state 0
 * a click shows or hides the group; in states 1 and 2 a click toggles Way.right1 or Way.right2. In
 * states 1 and 2, holding the button for over a second opens the group. PopRightGroupBtns animates
 * the group out, and HideRightGroupBtns animates it back; its callback HideCBK then refreshes the
 * main sprite and marks the group hidden.
 */
using UnityEngine;

public class DirectRightBtnControl : MonoBehaviour {
	public enum RightDirect{
		rightdefault,
		right1,
		right2 };
	
	public UISprite Right_1_Btn;
	public UISprite Right_2_Btn;
	public UISprite RightBtn;
	
	public Transform Right_1_Trans;
	public Transform Right_2_Trans;
	public Transform RightBtnTrans;
	
	/// <summary>
	/// Static, so it is shared by every instance. It stays true during the hide animation until
	/// HideCBK clears it.
	/// </summary>
	private static bool bIsDirectGroupShowed = false;
	/// <summary>
	/// Time the current press began, or -1 when no long press is being timed.
	/// </summary>
	private static float fPressStart =  -1f;
    /// <summary>
    /// 0 is the default, and 1 and 2 select right1 and right2. Inside this class, only
    /// HideRightGroupBtns with a value other than -1 changes it.
    /// </summary>
    private static int iRightState = 0;
	
	private static DirectRightBtnControl sInstance = null;
	
	public static DirectRightBtnControl GetInstance()
	{
		return sInstance;
	}
	            
	void Awake()
	{
		// Only the first instance to wake registers, and GetInstance returns null before that.
		// Unity's == treats a destroyed instance as null, so a new one can take over.
		if (null == sInstance)
		{
			sInstance = this;
		}
	}
	
	/// <summary>
	/// Statics outlive the scene, so they are reset here. A zero-length TweenColor makes both
	/// sub-buttons transparent at once.
	/// </summary>
	void Start () {
		bIsDirectGroupShowed = false;
		fPressStart = -1f;
		iRightState = 0;
		TweenColor.Begin(this.Right_1_Btn.gameObject,0,new Color(1f,1f,1f,0f));
		TweenColor.Begin(this.Right_2_Btn.gameObject,0,new Color(1f,1f,1f,0f));
	}
	
	void Update () {
	        // This is the long press: it fires once the button has been held more than one second.
	        // PopRightGroupBtns resets fPressStart, so it does not fire again on every frame.
	        if(iRightState != 0 && fPressStart!=-1f && Time.time - fPressStart >1)
	        {
	        	PopRightGroupBtns();
	        }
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
		int logic_code_index =ProgrammingBlockControl.iSelectedIndex;
		int iBrickIndex = (int)ProgrammingControl.Action.way;
		
		if(iRightState == 0)
		{
			if(!bIsDirectGroupShowed)
			{
					PopRightGroupBtns();
			}
			else
			{
				HideRightGroupBtns(iRightState);
			}
		}
		else if(iRightState == 1)
		{
			// With one frame, right1 toggles with 0. With a range, all bricks are cleared to 0
			// only when they already all hold right1; otherwise all get right1.
			if(DragFrameControl.iFrameGap== 1)
			{
				if(ProgrammingControl.GetInstance().GetDisplayIndex(logic_code_index,iBrickIndex)==(int)ProgrammingControl.Way.right1)
				{
					ProgrammingControl.GetInstance().SetBlockSpritebyIndex(logic_code_index,iBrickIndex,0);
				}
				else
				{
					ProgrammingControl.GetInstance().SetBlockSpritebyIndex(logic_code_index,iBrickIndex,(int)ProgrammingControl.Way.right1);
				}
			}
			else
			{
				bool bIsAllSame = ProgrammingControl.GetInstance().CheckBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex);
				if(bIsAllSame)
				{
					int iDirectIndex = ProgrammingControl.GetInstance().GetDisplayIndex(logic_code_index,iBrickIndex);
					if(iDirectIndex!=(int)ProgrammingControl.Way.right1)
					{
						ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex,(int)ProgrammingControl.Way.right1);
					}
					else
					{
						ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex,0);
					}
				}
				else
				{
					ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex,(int)ProgrammingControl.Way.right1);
				}
			}
		}
		else
		{
			// Any state other than 0 or 1 is treated as 2 and uses right2.
			if(DragFrameControl.iFrameGap== 1)
			{
				if(ProgrammingControl.GetInstance().GetDisplayIndex(logic_code_index,iBrickIndex)==(int)ProgrammingControl.Way.right2)
				{
					ProgrammingControl.GetInstance().SetBlockSpritebyIndex(logic_code_index,iBrickIndex,0);
				}
				else
				{
					ProgrammingControl.GetInstance().SetBlockSpritebyIndex(logic_code_index,iBrickIndex,(int)ProgrammingControl.Way.right2);
				}
			}
			else
			{
				bool bIsAllSame = ProgrammingControl.GetInstance().CheckBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex);
				if(bIsAllSame)
				{
					int iDirectIndex = ProgrammingControl.GetInstance().GetDisplayIndex(logic_code_index,iBrickIndex);
					if(iDirectIndex!=(int)ProgrammingControl.Way.right2)
					{
						ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex,(int)ProgrammingControl.Way.right2);
					}
					else
					{
						ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex,0);
					}
				}
				else
				{
					ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex,(int)ProgrammingControl.Way.right2);
				}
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
			if(DirectLeftBtnControl.GetInstance().IsDirectGroupShowed())
				DirectLeftBtnControl.GetInstance().HideLeftGroupBtns(-1);
			// Timing starts only outside state 0, where a click already opens the group.
			if(iRightState!= 0 )
			fPressStart = Time.time;
			if(iRightState != 0)
			fPressStart = Time.time;
			// States 0 and 1 share the plain sprite; state 2 shows the rotate variant.
			if(iRightState == 0)
				btn.spriteName = "program_right_press";
			else if(iRightState == 1)
				btn.spriteName = "program_right_press";
			else
				btn.spriteName = "program_right_rotate_press";
		}
		else
		{
			fPressStart = -1f;
			if(iRightState == 0)
				btn.spriteName = "program_right";
			else if(iRightState == 1)
				btn.spriteName = "program_right";
			else
				btn.spriteName = "program_right_rotate";
		}
	}
	
	public void PopRightGroupBtns()
	{
		fPressStart = -1f;
		// Both sub-buttons start at the main button's position, fade in over 0.2 s and slide to
		// their target transforms over 0.3 s.
		this.Right_1_Btn.gameObject.transform.position = RightBtnTrans.position;
		this.Right_2_Btn.gameObject.transform.position = RightBtnTrans.position;
		TweenColor.Begin(this.Right_1_Btn.gameObject,0.2f,new Color(1f,1f,1f,1f));
		TweenColor.Begin(this.Right_2_Btn.gameObject,0.2f,new Color(1f,1f,1f,1f));
		iTween.MoveTo(Right_1_Btn.gameObject,Right_1_Trans.position,0.3f);
		iTween.MoveTo(Right_2_Btn.gameObject,Right_2_Trans.position,0.3f);
		bIsDirectGroupShowed = true;
	}
	
	public void HideRightGroupBtns(int iState)
	{
		// A value of -1 hides the group without changing iRightState.
		if(iState!=-1)
		iRightState = iState;
		TweenColor.Begin(this.Right_1_Btn.gameObject,0.2f,new Color(1f,1f,1f,0f));
		TweenColor.Begin(this.Right_2_Btn.gameObject,0.2f,new Color(1f,1f,1f,0f));
		iTween.MoveTo(Right_1_Btn.gameObject,
					 iTween.Hash("islocal",false,"position",RightBtnTrans.position,"time",0.2f)
					 );
		// The callback sits on the slower 0.3 s tween, so HideCBK runs after both sub-buttons are
		// back.
		iTween.MoveTo(Right_2_Btn.gameObject,
					 iTween.Hash("islocal",false,"position",RightBtnTrans.position,"time",0.3f,"onComplete","HideCBK","onCompleteTarget",this.gameObject)
					 );
	}
	
	private void HideCBK(){
		ChangeBtnDisplay();
		// Zero local position puts each sub-button at its parent's origin, which clears the
		// world-space offset left by the tweens.
		this.Right_1_Btn.gameObject.transform.localPosition = Vector3.zero;
		this.Right_2_Btn.gameObject.transform.localPosition = Vector3.zero;
		bIsDirectGroupShowed = false;
	}
	
	public bool IsDirectGroupShowed(){
		return bIsDirectGroupShowed;
	}
	
	/// <summary>
	/// State 0 has no case, so the main sprite is left as it is.
	/// </summary>
	private void ChangeBtnDisplay(){
		switch(iRightState)
	    		{
	    			case 1:
	    				RightBtn.spriteName = "program_right";
	    				break;
	    			case 2:
	    				RightBtn.spriteName = "program_right_rotate";
	    				break;
	    		}
	}
}
