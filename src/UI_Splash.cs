/*
 * Shows a logo in the bottom-right corner of a virtual canvas, and once five seconds have built up
 * in Update, loads the "1_opening" scene.
 */
using UnityEngine;

public class UI_Splash : MonoBehaviour {

	private float mSplashTime = 0;

	public Texture2D mTeamLogo;

	int virtualWidth = 0;
	int virtualHeight = 0;

	void Start () {
	}

	void Update () {
		mSplashTime += Time.deltaTime;

		if (mSplashTime > 5) {
			Application.LoadLevel("1_opening");
		}
	}

	void OnGUI(){
		// The virtual size is recomputed on every GUI call. Screens not listed get height 1536 and
		// an aspect-scaled width.
		if (Screen.width == 960) {
			virtualWidth = 1920;
			virtualHeight = 1280;
		}
		else if (Screen.width == 1136) {
			virtualWidth = 2272;
			virtualHeight = 1280;
		}
		else if(Screen.height == 1536||Screen.height == 768){
			virtualWidth = 2048;
			virtualHeight = 1536;
		}else{
			virtualWidth = (int)(Screen.width*(1536.0f/Screen.height));
			virtualHeight = 1536;
		}

		GUIUtility.ScaleAroundPivot(new Vector2((float)Screen.width/virtualWidth, (float)Screen.height/virtualHeight), Vector2.zero);

		// The logo sits 100 units in from the right and bottom edges, at the texture's own pixel
		// size.
		GUI.DrawTexture (new Rect(virtualWidth-mTeamLogo.width-100,virtualHeight-mTeamLogo.height-100,mTeamLogo.width,mTeamLogo.height),mTeamLogo);

	}

}
