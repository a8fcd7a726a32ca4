/*
 * Handles the save dialog's buttons. SaveYes saves the block data, hides the dialog, clears the
 * wait-for-consent flag that blocks the editing buttons, and pops the checked icon. SaveNo only
 * clears the flag and hides the dialog. Any press swaps the bubble sprite.
 */
using UnityEngine;

public class SaveDlgBtnControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
    void OnClick()
    {
	    if(name.Equals("SaveYes"))
        {
	        ProgrammingControl.GetInstance().SaveBricksData();
            SaveDlgControl.GetInstance().HideDialog(true);
    	    ProgrammingControl.GetInstance().SetWaitUserConsent(false);
	        ProgrammingControl.GetInstance().PopCheckedIcon();
        }
    	if(name.Equals("SaveNo"))
        {
    	    ProgrammingControl.GetInstance().SetWaitUserConsent(false);
            SaveDlgControl.GetInstance().HideDialog(true);
        }
    }
    void OnPress(bool bIsPress) 
    {
        Debug.Log("SaveDlgBtnControl " + bIsPress);
        UISprite mySprite = gameObject.GetComponent<UISprite>();
        if(bIsPress == true)
        {
            mySprite.spriteName = "bubble_button_press";
        }
        else
        {
            mySprite.spriteName = "bubble_button";	
        }
    }
	
	
}
