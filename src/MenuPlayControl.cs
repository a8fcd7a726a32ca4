/*
 * Starts and stops program playback from one button. Unlike the other menu buttons, it has no
 * playing or editing guard, so it stays usable during playback; only a pending consent prompt
 * blocks it.
 */
using UnityEngine;

public class MenuPlayControl : MonoBehaviour {

	public UISprite mPlaySprite;

	private static MenuPlayControl sInstance = null;
	
	public static MenuPlayControl GetInstance(){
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

		if(ProgrammingControl.GetInstance().GetWaitUserConsent())
		{
			return;
		}

		if(ProgrammingPlayControl.GetInstance().BIsPlaying == false ){
			// The sprite shows the action the next click performs: stop while playing, play
			// otherwise.
			mPlaySprite.spriteName = "program_stop";
			ProgrammingPlayControl.GetInstance().Play();
		}else{
			mPlaySprite.spriteName = "program_play";
			ProgrammingPlayControl.GetInstance().Stop();
		}
	}

    void OnPress(bool bIsPress)
    {

		if(ProgrammingControl.GetInstance().GetWaitUserConsent())
		{
			return;
		}

		if(ProgrammingPlayControl.GetInstance().BIsPlaying == false ) {
			if(bIsPress){
				mPlaySprite.spriteName = "program_play_press";
			}else{
				mPlaySprite.spriteName = "program_play";
			}
		} else {
			if(bIsPress){
				mPlaySprite.spriteName = "program_stop_press";
			}else{
				mPlaySprite.spriteName = "program_stop";
			}
		}
	}

	/// <summary>
	/// Only resets the artwork; playback itself is not stopped here.
	/// </summary>
	public void StopPlaying(){
		mPlaySprite.spriteName = "program_play";
	}

}
