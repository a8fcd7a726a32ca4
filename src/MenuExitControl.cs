/*
 * Opens the exit confirmation dialog and swaps the exit button's pressed artwork. Input is ignored
 * while a program plays, while editing, or while consent is already pending.
 */
using UnityEngine;

public class MenuExitControl : MonoBehaviour {

	
	private static MenuExitControl sInstance = null;
	
	public static MenuExitControl GetInstance(){
		return sInstance;
	}	

	// Use this for initialization
	void Awake () {
		if (null == sInstance) {
			sInstance = this;
		}
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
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

		// Setting the consent flag makes the guards of this button and the other menu buttons
		// reject input until the flag is cleared.
		ProgrammingControl.GetInstance().SetWaitUserConsent(true);
		ExitDlgControl.GetInstance().HideDialog(false);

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
			btn.spriteName = "program_cancel_press";
		} else {
			btn.spriteName = "program_cancel";
		}
		
	}

	/// <summary>
	/// Sets the artwork directly, without the guards that OnPress applies.
	/// </summary>
	public void SetSprite(bool bIsPress)
	{
		UISprite btn = gameObject.GetComponent<UISprite>();
		if (bIsPress)
		{
			btn.spriteName = "program_cancel_press";
		} else {
			btn.spriteName = "program_cancel";
		}
	}

}
