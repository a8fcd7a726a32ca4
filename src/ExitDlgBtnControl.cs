using UnityEngine;

/// <summary>
/// Exit dialog buttons: Save, Cancel and Donotsave, told apart by their object names.
/// </summary>
public class ExitDlgBtnControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		if (gameObject.name.Equals("Save")) // other btn call backs
		{
			// Data is saved before the scene load, because LoadLevel tears down this scene.
			ProgrammingControl.GetInstance().SaveBricksData();
			ExitDlgControl.GetInstance().HideDialog(true);
			// The consent flag is cleared on every path, otherwise the editor's controls stay
			// locked.
			ProgrammingControl.GetInstance().SetWaitUserConsent(false);
			Application.LoadLevel("2_select");
		}
		if (gameObject.name.Equals("Cancel")) // other btn call backs
		{
			ProgrammingControl.GetInstance().SetWaitUserConsent(false);
			ExitDlgControl.GetInstance().HideDialog(true);
		}
		if (gameObject.name.Equals("Donotsave")) // other btn call backs
		{
			ProgrammingControl.GetInstance().SetWaitUserConsent(false);
			ExitDlgControl.GetInstance().HideDialog(true);
			Application.LoadLevel("2_select");
		}
	}
	void OnPress(bool bIsPress)
	{
		UISprite sprite = gameObject.GetComponent<UISprite>();
		
		if (bIsPress)
		{
			sprite.spriteName = "bubble_button_press";
		}
		else
		{
			sprite.spriteName = "bubble_button";
		}
	}
}
