/*
 * Opens and closes a fan of four edit buttons (delete, insert, clear, save) using chained iTween
 * moves and TweenColor fades, and swaps the edit button's pressed artwork. Each chain step names
 * the next method in "onComplete", which iTween calls on this game object when that tween ends.
 * Opening runs PopEditGroupBtns, MovetoEditTrans, ClearBtnPopped, then SaveBtnPopped. Closing runs
 * HideEditGroupBtns, SaveBtnHide, then MovetoInit. bIsEditGroupShowed changes only at the end of a
 * chain, so it reads false throughout opening and true throughout closing.
 */
using UnityEngine;

public class MenuEditConrol : MonoBehaviour {

	public UISprite mDeleteSprite;
	public UISprite mInsertSprite;
	public UISprite mClearSprite;
	public UISprite mSaveSprite;
	public Transform mDeleteTrans;
	public Transform mClearTrans;
	public Transform mInsertTrans;
	public Transform mSaveTrans;
	public Transform mEditTrans;
	private static MenuEditConrol sInstance;

	/// <summary>
	/// Static, so GetEditGroupShowed reports one shared value; Start resets it to false.
	/// </summary>
	private static bool bIsEditGroupShowed = false;
	
	public static MenuEditConrol GetInstance(){
		return sInstance;
	}
	// Use this for initialization
	void Awake () {
		//Singleton
		if (null == sInstance) {
			sInstance = this;
		}
	}

	void Start(){
		bIsEditGroupShowed = false;
		// Zero-duration fades make all four buttons transparent at once, so they stay invisible
		// until first opened.
		TweenColor.Begin(mDeleteSprite.gameObject,0,new Color(1,1,1,0));
		TweenColor.Begin(mInsertSprite.gameObject,0,new Color(1,1,1,0));
		TweenColor.Begin(mClearSprite.gameObject,0,new Color(1,1,1,0));	
		TweenColor.Begin(mSaveSprite.gameObject,0,new Color(1,1,1,0));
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

		// A click during an animation sees the flag from before that chain ends. For example, a
		// second click while opening starts the opening chain again.
		if(!bIsEditGroupShowed){

			PopEditGroupBtns();
		} else {

			HideEditGroupBtns();
		}

	}


    void OnPress(bool bIsPress)
    {
		if (ProgrammingPlayControl.GetInstance().BIsPlaying
		    || ProgrammingControl.GetInstance().GetIsEditing())
		{
			return;
		}

		if(ProgrammingControl.GetInstance().GetWaitUserConsent())
		{
			return;
		}

		UISprite btn = gameObject.GetComponent<UISprite>();
        if (bIsPress)
        {
			btn.spriteName = "program_edit_press";
		} else {
			btn.spriteName = "program_edit";
		}
	}

	public void PopEditGroupBtns(){
		// Zero-time moves snap the buttons onto the edit button before they fan out. Only the
		// clear button's move carries the completion callback.
		iTween.MoveTo(mSaveSprite.gameObject,mEditTrans.position,0);
		iTween.MoveTo(mDeleteSprite.gameObject,mEditTrans.position,0);
		iTween.MoveTo(mInsertSprite.gameObject,mEditTrans.position,0);
		iTween.MoveTo(mClearSprite.gameObject,iTween.Hash("islocal",false,"position",mEditTrans.position,"time",0,
				"onComplete","MovetoEditTrans","onCompleteTarget",gameObject));
	}

	void MovetoEditTrans(){
		// Fade-ins staggered from 0.2 to 0.5 seconds make the buttons appear one after another.
		TweenColor.Begin(mClearSprite.gameObject,0.2f,new Color(1,1,1,1));	
		TweenColor.Begin(mSaveSprite.gameObject,0.3f,new Color(1,1,1,1));
		TweenColor.Begin(mDeleteSprite.gameObject,0.4f,new Color(1,1,1,1));
		TweenColor.Begin(mInsertSprite.gameObject,0.5f,new Color(1,1,1,1));
		
		
		iTween.MoveTo(mSaveSprite.gameObject,mClearTrans.position,0.3f);
		iTween.MoveTo(mDeleteSprite.gameObject,mClearTrans.position,0.3f);
		iTween.MoveTo(mInsertSprite.gameObject,mClearTrans.position,0.3f);
		iTween.MoveTo(mClearSprite.gameObject,iTween.Hash("islocal",false,"position",mClearTrans.position,"time",0.2f,
				"onComplete","ClearBtnPopped","onCompleteTarget",gameObject));
		
		

		
	}
	
	void ClearBtnPopped(){
		// From the clear position, save, delete and insert spread to their own anchors. Save's
		// completion marks the group as shown.
		iTween.MoveTo(mSaveSprite.gameObject,iTween.Hash("islocal",false,"position",mSaveTrans.position,"time",0.2f,
		                                                 "onComplete","SaveBtnPopped","onCompleteTarget",gameObject));
		iTween.MoveTo(mDeleteSprite.gameObject,mDeleteTrans.position,0.2f);
		iTween.MoveTo(mInsertSprite.gameObject,mInsertTrans.position,0.2f);
	}

	void SaveBtnPopped(){
		bIsEditGroupShowed = true;
	}

	public void HideEditGroupBtns(){
		TweenColor.Begin(mDeleteSprite.gameObject,0.5f,new Color(1,1,1,0));
		TweenColor.Begin(mInsertSprite.gameObject,0.5f,new Color(1,1,1,0));
		TweenColor.Begin(mClearSprite.gameObject,0.5f,new Color(1,1,1,0));	
		TweenColor.Begin(mSaveSprite.gameObject,0.5f,new Color(1,1,1,0));
		
		// Closing reverses the fan: the buttons fade out over 0.5 seconds while save, delete and
		// insert gather at the clear button's position.
		iTween.MoveTo(mSaveSprite.gameObject,iTween.Hash("islocal",false,"position",mClearTrans.position,"time",0.3f,
		                                                 "onComplete","SaveBtnHide","onCompleteTarget",gameObject));
		iTween.MoveTo(mDeleteSprite.gameObject,mClearTrans.position,0.3f);
		iTween.MoveTo(mInsertSprite.gameObject,mClearTrans.position,0.3f);
	}

	void SaveBtnHide(){

		iTween.MoveTo(mClearSprite.gameObject,iTween.Hash("islocal",false,"position",mEditTrans.position,"time",0.3f,
				"onComplete","MovetoInit","onCompleteTarget",gameObject));
		iTween.MoveTo(mSaveSprite.gameObject,mEditTrans.position,0.3f);
		iTween.MoveTo(mDeleteSprite.gameObject,mEditTrans.position,0.3f);
		iTween.MoveTo(mInsertSprite.gameObject,mEditTrans.position,0.3f);
	}

	void MovetoInit(){
		// Resets each button to local position zero under its parent, ending the closing chain.
		iTween.MoveTo(mClearSprite.gameObject,iTween.Hash("islocal",true,"position",Vector3.zero,"time",0));
		iTween.MoveTo(mSaveSprite.gameObject,iTween.Hash("islocal",true,"position",Vector3.zero,"time",0));
		iTween.MoveTo(mDeleteSprite.gameObject,iTween.Hash("islocal",true,"position",Vector3.zero,"time",0));
		iTween.MoveTo(mInsertSprite.gameObject,iTween.Hash("islocal",true,"position",Vector3.zero,"time",0));
		bIsEditGroupShowed = false;
	}

	public void SetSprite(bool bIsPress){
		UISprite btn = gameObject.GetComponent<UISprite>();
		if(bIsPress){
			btn.spriteName = "program_edit_press";
		} else {
			btn.spriteName = "program_edit";
		}
	}

	public bool GetEditGroupShowed(){
		return bIsEditGroupShowed;
	}
}
