/*
 * Cycles the playback speed through 1x, 2x and 4x on each click and shows the matching sprite.
 * GetSpeed returns the current multiplier. Clicks and presses are ignored during playback, while
 * editing, or while a consent prompt is pending.
 */
using UnityEngine;

public class MenuSpeedControl : MonoBehaviour {

	public UISprite mSpeedSprite;
	//Speed
	private enum Play{
		speed1x = 1,
		speed2x = 2,
		speed4x = 4
	}
	
	/// <summary>
	/// Holds 0 until Start sets 1x. With 0, no switch case matches, so clicks and SetSprite change
	/// nothing.
	/// </summary>
	private static int iPlaySpeed = 0;

	private static MenuSpeedControl sInstance;
	
	public static MenuSpeedControl GetInstance(){
		return sInstance;
	}


	// Use this for initialization
	void Awake () {
		if (null == sInstance) {
			sInstance = this;
		}
	}


	void Start(){
		//Set current playing speed
		iPlaySpeed = (int)Play.speed1x;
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
		
		// The cycle runs 1 to 2 to 4 and back to 1; for example, three clicks from 1x return to
		// 1x.
		switch(iPlaySpeed){
		case (int)Play.speed1x:
			iPlaySpeed = (int)Play.speed2x;
			mSpeedSprite.spriteName = "program_2x";
			break;
		case (int)Play.speed2x:
			iPlaySpeed = (int)Play.speed4x;
			mSpeedSprite.spriteName = "program_4x";
			break;
		case (int)Play.speed4x:
			iPlaySpeed = (int)Play.speed1x;
			mSpeedSprite.spriteName = "program_1x";
			break;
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
		
		if (bIsPress)
		{
			SetSprite(true);
		} else {
			SetSprite(false);
		}
	}


	/// <summary>
	/// Chooses the pressed or normal sprite for the current speed. It can be called from other code
	/// without OnPress's guards.
	/// </summary>
	public void SetSprite(bool bIsPress){
		if(bIsPress){
			switch(iPlaySpeed){
			case (int)Play.speed1x:
				mSpeedSprite.spriteName = "program_1x_press";
				break;
			case (int)Play.speed2x:
				mSpeedSprite.spriteName = "program_2x_press";
				break;
			case (int)Play.speed4x:
				mSpeedSprite.spriteName = "program_4x_press";
				break;
			}
		}else{
			switch(iPlaySpeed){
			case (int)Play.speed1x:
				mSpeedSprite.spriteName = "program_1x";
				break;
			case (int)Play.speed2x:
				mSpeedSprite.spriteName = "program_2x";
				break;
			case (int)Play.speed4x:
				mSpeedSprite.spriteName = "program_4x";
				break;
			}
		}
	}

	public int GetSpeed(){
		return iPlaySpeed;
	}
}
