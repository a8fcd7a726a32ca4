using UnityEngine;

/// <summary>
/// Clear, Save, Insert and Delete buttons, told apart by their object names. All input is ignored
/// during playback, editing, or while a dialog is open.
/// </summary>
public class EditBtnsControl : MonoBehaviour {
	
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
        // 编辑编程数据
		if (gameObject.name.Equals("ClearBtn")) // other btn call backs
		{
            // The flag is set before the dialog appears so that every other control's input gates
            // block input while it is open.
            ProgrammingControl.GetInstance().SetWaitUserConsent(true);
			// HideDialog(false) shows the dialog.
			ClearDlgControl.GetInstance().HideDialog(false);
	        MenuEditConrol.GetInstance().HideEditGroupBtns();
		}
		if (gameObject.name.Equals("SaveBtn")) // other btn call backs
		{
			ProgrammingControl.GetInstance().SetWaitUserConsent(true);
			SaveDlgControl.GetInstance().HideDialog(false);
	        MenuEditConrol.GetInstance().HideEditGroupBtns();
		}
		if (gameObject.name.Equals("InsertBtn")) // other btn call backs
		{
			// The cursor focus is moved first, and then the blocks are edited using the current
			// selection.
			ProgrammingPlayControl.GetInstance().FrameBoxFocusMove();
			ProgrammingControl.GetInstance().OnInsertBlocks();
		}
		if (gameObject.name.Equals("DeleteBtn")) // other btn call backs
		{
			ProgrammingPlayControl.GetInstance().FrameBoxFocusMove();
			ProgrammingControl.GetInstance().OnDeleteBlocks();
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
		// Assumes the button object has a UISprite component, since the sprite is used without a
		// null check.
		UISprite sprite = gameObject.GetComponent<UISprite>();

		if (gameObject.name.Equals("ClearBtn")) // other btn call backs
		{
			if(bIsPress)
			{
				sprite.spriteName = "program_edit_clear_press";
			}
			else
			{
				sprite.spriteName = "program_edit_clear";
			}
		}
		if (gameObject.name.Equals("SaveBtn")) // other btn call backs
		{
			if(bIsPress)
			{
				sprite.spriteName = "program_edit_save_press";
			}
			else
			{
				sprite.spriteName = "program_edit_save";
			}
		}
		if (gameObject.name.Equals("InsertBtn")) // other btn call backs
		{
			if(bIsPress)
			{
				sprite.spriteName = "program_edit_insert_press";
			}
			else
			{
				sprite.spriteName = "program_edit_insert";
			}
		}
		if (gameObject.name.Equals("DeleteBtn")) // other btn call backs
		{
			if(bIsPress)
			{
				sprite.spriteName = "program_edit_delete_press";
			}
			else
			{
				sprite.spriteName = "program_edit_delete";
			}
		}
	}
}
