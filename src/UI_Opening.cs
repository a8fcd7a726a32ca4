/*
 * Fades the opening screen out on touch: a timer drives the alpha of a black-tinted full-screen
 * texture, and the 2_select scene loads two seconds after the touch.
 */
using UnityEngine;

public class UI_Opening : MonoBehaviour {

	public Texture2D mBg;
	Color mFadeColor = new Color(0,0,0,0);
	int mStartFade = 0;
	float		mFadeTime = 0.0f;

	// Use this for initialization
	void Start () {
		ApplicationData.Load();
	}
	
	// Update is called once per frame
	void Update () {
	
		if( Input.touchCount > 0 ) {
			if( Input.GetTouch(0).phase == TouchPhase.Began ) {
				mStartFade = 1;
			}
		}
		if( mStartFade == 1 ) {
			mFadeTime += Time.deltaTime;
		
			if( mFadeTime > 2.0f ) {
				Application.LoadLevel( "2_select" );
			}
		}
	}
	
	void OnGUI() {
		if( mStartFade == 1 ) {
			// Alpha equals the seconds elapsed, so the overlay is opaque after one second.
			mFadeColor.a = mFadeTime;
			GUI.color = mFadeColor;
			GUI.DrawTexture( new Rect(0, 0, Screen.width, Screen.height), mBg );
		}
	}
}
