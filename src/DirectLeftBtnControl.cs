/*
 * Drives the left direction button, which either toggles a left direction on the selected bricks
 * or opens a group of two sub-buttons. A static state of 0, 1 or 2 picks the behavior. In state 0
 * a click shows or hides the group; in states 1 and 2 a click toggles Way.left1 or Way.left2. In
 * states 1 and 2, holding the button for over a second opens the group. PopLeftGroupBtns animates
 * the group out, and HideLeftGroupBtns animates it back; its callback HideCBK then refreshes the
 * main sprite and marks the group hidden.
 */
using UnityEngine;

public class DirectLeftBtnControl : MonoBehaviour {
	public enum LeftDirect{
		leftdefault,
		left1,
		left2};
	
	public UISprite Left_1_Btn;
	public UISprite Left_2_Btn;
	public UISprite LeftBtn;
	
	public Transform Left_1_Trans;
	public Transform Left_2_Trans;
	public Transform LeftBtnTrans;
	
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
    /// 0 is the default, and 1 and 2 select left1 and left2. Inside this class, only
    /// HideLeftGroupBtns with a value other than -1 changes it.
    /// </summary>
    private static int iLeftState = 0;
	
	private static DirectLeftBtnControl sInstance = null;
	
	public static DirectLeftBtnControl GetInstance()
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
		iLeftState = 0;
		TweenColor.Begin(this.Left_1_Btn.gameObject,0,new Color(1f,1f,1f,0f));
		TweenColor.Begin(this.Left_2_Btn.gameObject,0,new Color(1f,1f,1f,0f));
	}
	
	void Update () {
	        // This is the long press: it fires once the button has been held more than one second.
	        // PopLeftGroupBtns resets fPressStart, so it does not fire again on every frame.
	        if(iLeftState!= 0 && fPressStart!=-1f && Time.time - fPressStart >1)
	        {
	        	PopLeftGroupBtns();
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
		
		if(iLeftState == 0)
		{
			if(!bIsDirectGroupShowed)
			{
					PopLeftGroupBtns();
			}
			else
			{
				HideLeftGroupBtns(iLeftState);
			}
		}
		else if(iLeftState == 1)
		{
			// With one frame, left1 toggles with 0. With a range, all bricks are cleared to 0 only
			// when they already all hold left1; otherwise all get left1.
			if(DragFrameControl.iFrameGap== 1)
			{
				if(ProgrammingControl.GetInstance().GetDisplayIndex(logic_code_index,iBrickIndex)==(int)ProgrammingControl.Way.left1)
				{
					ProgrammingControl.GetInstance().SetBlockSpritebyIndex(logic_code_index,iBrickIndex,0);
				}
				else
				{
					ProgrammingControl.GetInstance().SetBlockSpritebyIndex(logic_code_index,iBrickIndex,(int)ProgrammingControl.Way.left1);
				}
			}
			else
			{
				bool bIsAllSame = ProgrammingControl.GetInstance().CheckBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex);
				if(bIsAllSame)
				{
					int iDirectIndex = ProgrammingControl.GetInstance().GetDisplayIndex(logic_code_index,iBrickIndex);
					if(iDirectIndex!=(int)ProgrammingControl.Way.left1)
					{
						ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex,(int)ProgrammingControl.Way.left1);
					}
					else
					{
						ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex,0);
					}
				}
				else
				{
					ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex,(int)ProgrammingControl.Way.left1);
				}
			}
		}
		else
		{
			// Any state other than 0 or 1 is treated as 2 and uses left2.
			if(DragFrameControl.iFrameGap== 1)
			{
				if(ProgrammingControl.GetInstance().GetDisplayIndex(logic_code_index,iBrickIndex)==(int)ProgrammingControl.Way.left2)
				{
					ProgrammingControl.GetInstance().SetBlockSpritebyIndex(logic_code_index,iBrickIndex,0);
				}
				else
				{
					ProgrammingControl.GetInstance().SetBlockSpritebyIndex(logic_code_index,iBrickIndex,(int)ProgrammingControl.Way.left2);
				}
			}
			else
			{
				bool bIsAllSame = ProgrammingControl.GetInstance().CheckBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex);
				if(bIsAllSame)
				{
					int iDirectIndex = ProgrammingControl.GetInstance().GetDisplayIndex(logic_code_index,iBrickIndex);
					if(iDirectIndex!=(int)ProgrammingControl.Way.left2)
					{
						ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex,(int)ProgrammingControl.Way.left2);
					}
					else
					{
						ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex,0);
					}
				}
				else
				{
					ProgrammingControl.GetInstance().SetBricksSameSpriteUnity(logic_code_index,logic_code_index+DragFrameControl.iFrameGap-1,iBrickIndex,(int)ProgrammingControl.Way.left2);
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
			if(DirectRightBtnControl.GetInstance().IsDirectGroupShowed())
				DirectRightBtnControl.GetInstance().HideRightGroupBtns(-1);
			 // Timing starts only outside state 0, where a click already opens the group.
			 if(iLeftState != 0)
			 	fPressStart = Time.time;
			// States 0 and 1 share the plain sprite; state 2 shows the rotate variant.
			if(iLeftState == 0)
				btn.spriteName = "program_left_press";
			else if(iLeftState == 1)
				btn.spriteName = "program_left_press";
			else
				btn.spriteName = "program_left_rotate_press";
		}
		else
		{
			fPressStart = -1f;
			if(iLeftState == 0)
				btn.spriteName = "program_left";
			else if(iLeftState == 1)
				btn.spriteName = "program_left";
			else
				btn.spriteName = "program_left_rotate";
		}
	}
	
	public void PopLeftGroupBtns()
	{
		fPressStart = -1f;
		// Both sub-buttons start at the main button's position, fade in over 0.2 s and slide to
		// their target transforms over 0.3 s.
		this.Left_1_Btn.gameObject.transform.position = LeftBtnTrans.position;
		this.Left_2_Btn.gameObject.transform.position = LeftBtnTrans.position;
		TweenColor.Begin(this.Left_1_Btn.gameObject,0.2f,new Color(1f,1f,1f,1f));
		TweenColor.Begin(this.Left_2_Btn.gameObject,0.2f,new Color(1f,1f,1f,1f));
		iTween.MoveTo(Left_1_Btn.gameObject,Left_1_Trans.position,0.3f);
		iTween.MoveTo(Left_2_Btn.gameObject,Left_2_Trans.position,0.3f);
		bIsDirectGroupShowed = true;
	}
	
	public void HideLeftGroupBtns(int iState)
	{
		// A value of -1 hides the group without changing iLeftState.
		if(iState!=-1)
			iLeftState = iState;
		TweenColor.Begin(this.Left_1_Btn.gameObject,0.2f,new Color(1f,1f,1f,0f));
		TweenColor.Begin(this.Left_2_Btn.gameObject,0.2f,new Color(1f,1f,1f,0f));
		iTween.MoveTo(Left_1_Btn.gameObject,
					 iTween.Hash("islocal",false,"position",LeftBtnTrans.position,"time",0.2f)
					 );
		// The callback sits on the slower 0.3 s tween, so HideCBK runs after both sub-buttons are
		// back.
		iTween.MoveTo(Left_2_Btn.gameObject,
					 iTween.Hash("islocal",false,"position",LeftBtnTrans.position,"time",0.3f,"onComplete","HideCBK","onCompleteTarget",this.gameObject)
					 );
	}
	
	private void HideCBK(){
		ChangeBtnDisplay();
		// Zero local position puts each sub-button at its parent's origin, which clears the
		// world-space offset left by the tweens.
		this.Left_1_Btn.gameObject.transform.localPosition = Vector3.zero;
		this.Left_2_Btn.gameObject.transform.localPosition = Vector3.zero;
		bIsDirectGroupShowed = false;
	}
	
	public bool IsDirectGroupShowed()
	{
		Debug.Log("Left IsDirectGroupShowed "+ bIsDirectGroupShowed);
		return bIsDirectGroupShowed;
	}
	
	/// <summary>
	/// State 0 has no case, so the main sprite is left as it is.
	/// </summary>
	private void ChangeBtnDisplay(){
		switch(iLeftState)
	    		{
	    			case 1:
	    				LeftBtn.spriteName = "program_left";
	    				break;
	    			case 2:
	    				LeftBtn.spriteName = "program_left_rotate";
	    				break;
	    		}
	}
}
