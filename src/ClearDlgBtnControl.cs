using UnityEngine;

public class ClearDlgBtnControl : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
		private void OnClick()
	{
		if(gameObject.name.Equals("ClearYes"))
		{//if yes, clear the all the instantiated Blocks and set stepnum to null
			// The consent flag is cleared first so that input is unblocked whatever the clear
			// does.
			ProgrammingControl.GetInstance().SetWaitUserConsent(false);
		   	ProgrammingControl.GetInstance().OnClearAllBlocks();
			// Either answer slides the dialog back to its hidden position.
			ClearDlgControl.GetInstance().HideDialog(true);
		}
		if(gameObject.name.Equals("ClearNo"))
		{			
			ProgrammingControl.GetInstance().SetWaitUserConsent(false);
		    ClearDlgControl.GetInstance().HideDialog(true);
		}
		
		
	}
	private void OnPress (bool bIsPress)
	{
		UISprite mSprite = gameObject.GetComponent<UISprite>();
	
		if(bIsPress)//display white background
		{
			mSprite.spriteName = "bubble_button_press";
		}else
		{
			mSprite.spriteName = "bubble_button";	
		}
		
	}
}
