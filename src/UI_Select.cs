/*
 * Runs a selection scene as an integer state machine that Update and OnGUI share. A tap on a
 * planet picks a plane and the camera flies to it. An info page then lets the user cycle through
 * three bots, and a menu loads other scenes, opens a settings page or starts a device auto-connect
 * sequence through OctopusWrapper. Update handles timed transitions, camera motion and the connect
 * sub-states, while OnGUI draws the current page and changes state on button presses through
 * stateTransition. The chosen plane and character are copied to ApplicationData so that a later
 * load of the scene can open directly on the menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Select : MonoBehaviour
{

	/// <summary>
	/// Current page or phase: 0 planet pick, 1 and 2 camera flights in and out, 10 one-frame setup,
	/// 11 info page, 20 and 21 menu, 31 settings; both Update and OnGUI branch on this value.
	/// </summary>
	int mState;
	int mPrevState;
	
	float mTotalTime;
	/// <summary>
	/// Seconds since the last stateTransition; the camera flights use it directly as their
	/// interpolation factor.
	/// </summary>
	float mStateTime;
	
	public Transform mOrg;
	public Transform mTech;
	public Transform mAnimal;
	public Camera mainCam;
	
	/// <summary>
	/// Set to 0 by the planet_natural hit and to 1 by planet_tech; it picks the scene objects and
	/// the red or blue texture sets.
	/// </summary>
	int mSelectPlane;
	/// <summary>
	/// Kept in 0..2 by the prev/next wrap, so mSelectPlane * 3 + mSelectCharacter indexes mBots as
	/// three bots per plane.
	/// </summary>
	int mSelectCharacter;
	
	public Transform[] mBots;
	public Transform mAnimalBG;
	public Transform mTechBG;
	
	MusicControl mControl;
	
	/// <summary>
	/// All GUI rects are in virtual units laid out against a 2048-wide reference; Start re-anchors
	/// the right-side ones to the real virtualWidth.
	/// </summary>
	Rect mInfoID1 = new Rect(54, 49, 827, 754);
	Rect mInfoID2 = new Rect(54, 845, 826, 648);
	Rect mInfoButtonPrev = new Rect(923, 765, 84, 75);
	Rect mInfoButtonNext = new Rect(1939, 765, 83, 75);
	Rect mInfoButtonSelect = new Rect(1627, 1407, 401, 111);
	Rect mInfoButtonBack = new Rect(1627, 18, 401, 111);
	
	/// <summary>
	/// Width of the virtual GUI space, derived in Start from the screen so that the height is 1536
	/// units.
	/// </summary>
	int virtualWidth;
	int virtualHeight;
	
	// 종류 선택 페이지
	Rect mMenuButton1 = new Rect(556, 70, 299, 299);
	Rect mMenuButton2 = new Rect(185, 276, 299, 299);
	Rect mMenuButton3 = new Rect(359, 639, 299, 299);
	Rect mMenuButton4 = new Rect(199, 1031, 299, 299);
	Rect mMenuButton5 = new Rect(631, 1180, 299, 299);
	
	Rect mMenuTexture1 = new Rect(648, 104, 851, 629);
	Rect mMenuTexture2 = new Rect(394, 311, 1024, 397);
	Rect mMenuTexture3 = new Rect(525, 640, 974, 289);
	Rect mMenuTexture4 = new Rect(388, 772, 1024, 520);
	Rect mMenuTexture5 = new Rect(691, 732, 808, 693);
	
	int mBLEAutoConnect; // 0: none, 1: processing
	/// <summary>
	/// Two textures per character: index mSelectCharacter * 2 for the upper panel and + 1 for the
	/// lower one.
	/// </summary>
	public Texture2D[] mRedInfoTexture;
	public Texture2D[] mBlueInfoTexture;
	public GUISkin[] mInfoButtonSkin;
	public Texture2D[] mRedMenuTexture;
	public GUISkin[] mRedMenuButtonSkin;
	public GUISkin mRedMenuBLEnoConnection;
	public Texture2D[] mRedMenuBLEAnimation;
	public Texture2D[] mBlueMenuTexture;
	public GUISkin[] mBlueMenuButtonSkin;
	public GUISkin mBlueMenuBLEnoConnection;
	public Texture2D[] mBlueMenuBLEAnimation;
	
	// 설정 페이지
	Rect mSettingLabelRect = new Rect(754, 123, 537, 143);
	Rect mSettingAutoRect = new Rect(135, 481, 417, 83);
	Rect mSettingJoystickRect = new Rect(135, 1120, 417, 83);
	Rect mSettingSpeedRect = new Rect(135, 798, 417, 83);
	Rect mSettingLine1Rect = new Rect(0, 341, 2048, 326);
	Rect mSettingLine2Rect = new Rect(0, 667, 2048, 326);
	Rect mSettingLine3Rect = new Rect(0, 993, 2048, 326);
	Rect mSettingAutoO1Rect = new Rect(888, 396, 220, 200);
	Rect mSettingAutoO2Rect = new Rect(1226, 396, 220, 200);
	Rect mSettingAutoO3Rect = new Rect(1563, 396, 220, 200);
	Rect mSettingSpeedBackgroundRect = new Rect(888, 774, 935, 189);
	Rect mSettingSpeedSliderRect = new Rect(903, 709, 915, 254);
	Rect mSettingJoystickO1Rect = new Rect(888, 1104, 410, 109);
	Rect mSettingJoystickO2Rect = new Rect(1373, 1104, 410, 109);
	
	public Texture2D mSettingLabel;
	public Texture2D mSettingAuto;
	public Texture2D mSettingJoystick;
	public Texture2D mSettingSpeed;
	public Texture2D mSettingLine;
	public Texture2D[] mSettingAutoOptionOn;
	public GUISkin[] mSettingAutoOptionSkin;
	public Texture2D mSettingSpeedBackground;
	public GUISkin mSettingSpeedSliderSkin;
	public Texture2D[] mSettingJoystickOptionOn;
	public GUISkin[] mSettingJoystickOptionSkin;
	
	GUISkin mDefaultSkin;
	
	/// <summary>
	/// Limits in seconds for the wait-for-disconnect and wait-for-connect auto-connect sub-states.
	/// </summary>
	float dAutoDisconTimeout = 15;
	float dAutoConTimeout = 30;
	
	// Use this for initialization
	void Start()
	{
		// Assumes a GameObject named MusicControl with that component exists when the scene
		// starts.
		GameObject lMusicControlObj = GameObject.Find("MusicControl");
		mControl = (MusicControl)lMusicControlObj.GetComponent("MusicControl");
	
		mState = 0;
		mTotalTime = 0;
		mStateTime = 0;
		
		// 가상 해상도를 구함
		if( Screen.width == 960 ) { //iPad3 or iPad4
    		virtualWidth = 2304; //2304x1536 (3:2)
    		virtualHeight = 1536;
  		} else if( Screen.width == 1136 ) { //iPhone5
    		virtualWidth = 2726; //2726x1536 (16:9)
    		virtualHeight = 1536;
  		} else if( Screen.height == 1536 || Screen.height == 768 ) { //1536x2048, 768x512
    		virtualWidth = 2048;
    		virtualHeight = 1536;
		} else {
			// Example: a 1920x1080 screen gives 1920 * 1536 / 1080 = 2730.67, truncated to 2730.
			virtualWidth = (int)(Screen.width * ( 1536.0f / Screen.height));
			virtualHeight = 1536;
		}
		
		// Align Right
		mInfoButtonNext = UIAlignRight(mInfoButtonNext);
		mInfoButtonSelect = UIAlignRight(mInfoButtonSelect);
		mInfoButtonBack = UIAlignRight(mInfoButtonBack);
		
		// Setting page
		mSettingLabelRect = UIAlignCenter(mSettingLabelRect);
		// The separator lines span the whole virtual width whatever the aspect ratio.
		mSettingLine1Rect.width = virtualWidth;
		mSettingLine2Rect.width = virtualWidth;
		mSettingLine3Rect.width = virtualWidth;
		mSettingAutoO1Rect = UIAlignRight(mSettingAutoO1Rect);
		mSettingAutoO2Rect = UIAlignRight(mSettingAutoO2Rect);
		mSettingAutoO3Rect = UIAlignRight(mSettingAutoO3Rect);
		mSettingSpeedBackgroundRect = UIAlignRight(mSettingSpeedBackgroundRect);
		mSettingSpeedSliderRect = UIAlignRight(mSettingSpeedSliderRect);
		mSettingJoystickO1Rect = UIAlignRight(mSettingJoystickO1Rect);
		mSettingJoystickO2Rect = UIAlignRight(mSettingJoystickO2Rect);
	
		// When gIsFirst is already 0, the scene skips the planet pick and flight and restores the
		// saved selection, bot, background and camera pose directly in menu state 21.
		if( ApplicationData.gIsFirst == 0 )
		{
			mState = 21;
			mSelectPlane = ApplicationData.gSelectPlane;
			mSelectCharacter = ApplicationData.gSelectCharacter;
			mBots[mSelectPlane * 3 + mSelectCharacter].gameObject.SetActive(true);
			
			if(mSelectPlane == 0)
			{
				mainCam.transform.position = mAnimal.transform.position;
				mainCam.transform.rotation = mAnimal.transform.rotation;
				mAnimalBG.gameObject.SetActive(true);
			}
			else
			{
				mainCam.transform.position = mTech.transform.position;
				mainCam.transform.rotation = mTech.transform.rotation;
				mTechBG.gameObject.SetActive(true);
			}
		}
		// Cleared on every entry, so only a load that finds gIsFirst nonzero starts at the planet
		// page.
		ApplicationData.gIsFirst = 0;
	}
	
	// Update is called once per frame
	void Update()
	{
		// mTotalTime is only accumulated here; mStateTime drives the flights.
		mTotalTime += Time.deltaTime;
		mStateTime += Time.deltaTime;
		
		// Planet pick: only the first touch's Began phase casts a ray, up to 200 units, and the
		// hit object's name selects the plane.
		if( mState == 0 ) {
			if( Input.touchCount > 0 ) {
				if( Input.GetTouch(0).phase == TouchPhase.Began ) {
					Ray ray = mainCam.ScreenPointToRay(Input.GetTouch(0).position);
					RaycastHit hit;
					if(Physics.Raycast (ray, out hit, 200)) {
						Debug.Log(" Touch object " + hit.transform.name);
						// mSelectPlane is set after stateTransition but within the same frame, so
						// state 1 reads the new value on the next Update.
						if( hit.transform.name == "planet_tech" ) {
							stateTransition(1);
							mSelectPlane = 1;
							mControl.playSE(MusicControl.eSE.SELECT, false);
						}
						else if( hit.transform.name == "planet_natural" ) {
							stateTransition(1);
							mSelectPlane = 0;
							mControl.playSE(MusicControl.eSE.SELECT, false);
						}
					}
				}
			}
		} else if( mState == 1 ) {
			// Lerp and Slerp clamp t at 1, so the camera reaches the target after 1 second and
			// holds there until the 1.5-second transition.
			if( mSelectPlane == 0 ) {
				mainCam.transform.position = Vector3.Lerp(mOrg.position, mAnimal.position, mStateTime);
				mainCam.transform.rotation = Quaternion.Slerp(mOrg.rotation, mAnimal.rotation, mStateTime);
			}
			else {
				mainCam.transform.position = Vector3.Lerp(mOrg.position, mTech.position, mStateTime);
				mainCam.transform.rotation = Quaternion.Slerp(mOrg.rotation, mTech.rotation, mStateTime);
			}
			if( mStateTime > 1.5f ) {
				stateTransition(10);
			}
		} else if( mState == 2 ) {
			// Reverse flight back to mOrg, started by the info page's Back button, which has
			// already hidden the bot and background.
			if( mSelectPlane == 0 ) {
				mainCam.transform.position = Vector3.Lerp(mAnimal.position, mOrg.position, mStateTime);
				mainCam.transform.rotation = Quaternion.Slerp(mAnimal.rotation, mOrg.rotation, mStateTime);
			}
			else {
				mainCam.transform.position = Vector3.Lerp(mTech.position, mOrg.position, mStateTime);
				mainCam.transform.rotation = Quaternion.Slerp(mTech.rotation, mOrg.rotation, mStateTime);
			}
			if( mStateTime > 1.5f ) {
				stateTransition(0);
			}
		} else if( mState == 10 ) {
			// Runs for a single frame to show the chosen bot and plane background before the info
			// page takes over.
			mBots[mSelectPlane * 3 + mSelectCharacter].gameObject.SetActive(true);
			if( mSelectPlane == 0 ) {
				mAnimalBG.gameObject.SetActive(true);
			} else {
				mTechBG.gameObject.SetActive(true);
			}
			stateTransition(11);
		} else if( mState == 11 ) {
		
		} else if( mState == 20 ) {
			// State 20 lasts one frame and then hands over to the menu state.
			stateTransition(21);
		} else if( mState == 21 ) {
			// Auto-connect runs only while mBLEAutoConnect is 1, which the menu's first button
			// sets; each failure or success branch clears it back to 0.
			if( mBLEAutoConnect == 1 ) {
				mBLEAniTime += Time.deltaTime;
				// The button animation advances one frame every 0.3 s and wraps at the length of
				// the red animation array.
				if( mBLEAniTime > 0.3f ) {
					mBLEAniTime = 0;
					mBLEAniIndex++;
					if( mBLEAniIndex >= mRedMenuBLEAnimation.GetLength(0) ) {
						mBLEAniIndex = 0;
					}
				}
		
				// Sub-state 1 waits for OctopusWrapper to report no current device and then starts
				// a scan; after dAutoDisconTimeout it gives up and clears the device.
				if( mBLEAutoState == 1 ) {
					mBLEAutoStateTime += Time.deltaTime;
					if( OctopusWrapper.Instance.pCurrentDevice == null ) {
						Debug.Log("BLE Auto from disconnect -> Scan ");
						mBLEAutoStateTime = 0;
						mBLEAutoState = 2;
						OctopusWrapper.Instance.OctScan(2);
					}
					if( mBLEAutoStateTime > dAutoDisconTimeout ) {
						Debug.Log("BLE Auto disconnect timeout ");
						mBLEAutoStateTime = 0;
						mBLEAutoState = 0;
						mBLEAutoConnect = 0;
						OctopusWrapper.Instance.pCurrentDevice = null;
					}
				} else if( mBLEAutoState == 2 ) {

					mBLEAutoStateTime += Time.deltaTime;
					// Sub-state 2 connects to the first device in the search list as soon as one
					// appears and then waits for the connection in sub-state 3.
					if( OctopusWrapper.Instance.GetSearchedDeviceList().Count > 0 ) {
						List<string> lDeviceList = OctopusWrapper.Instance.GetSearchedDeviceList();
						OctopusWrapper.Instance.OctConnect(lDeviceList[0]);
						Debug.Log("BLE Auto from Scan -> Connect: " + lDeviceList[0]);
						mBLEAutoStateTime = 0;
						mBLEAutoState = 3;
					}
					// With no device found within 3 seconds, the whole auto-connect ends without a
					// connection attempt.
					if( mBLEAutoStateTime > 3 ) {
						Debug.Log("BLE Auto scan timeout, no device ");
						mBLEAutoStateTime = 0;
						mBLEAutoState = 0;
						mBLEAutoConnect = 0;
					}
				} else if( mBLEAutoState == 3 ) {

					mBLEAutoStateTime += Time.deltaTime;
					// Success is detected by polling pCurrentDevice; the fixed PWM command is sent
					// once, on the frame the device appears.
					if( OctopusWrapper.Instance.pCurrentDevice != null ) {
						Debug.Log("BLE Auto connect success : " + OctopusWrapper.Instance.pCurrentDevice);
						mBLEAutoStateTime = 0;
						mBLEAutoState = 0;
						mBLEAutoConnect = 0;
						OctopusWrapper.Instance.OctSendPWM(1, 8, 1, 24, 1, 8, 2);
					}
					// After dAutoConTimeout, the wait ends and the current device is cleared.
					if( mBLEAutoStateTime > dAutoConTimeout ) {
						Debug.Log("BLE Auto connect timeout ");
						mBLEAutoStateTime = 0;
						mBLEAutoState = 0;
						mBLEAutoConnect = 0;
						OctopusWrapper.Instance.pCurrentDevice = null;
					}
				}
			}
		} else if( mState == 31 ) {
		
		}
	}
	
	float mBLEAutoStateTime;
	/// <summary>
	/// Sub-state 3 waits for the requested connection; the timer is reset on every sub-state
	/// change.
	/// </summary>
	int mBLEAutoState; // 0:none, 1: disconnect ->scan, 2: scan->connect
	int mBLEAniIndex;
	float mBLEAniTime;
	

	/// <summary>
	/// mPrevState is recorded here but never read in this class.
	/// </summary>
	void stateTransition(int newState)
	{
		mPrevState = mState;
		mState = newState;
		mStateTime = 0;
	}
	
	void OnGUI()
	{
		// The skin in use on the first OnGUI call is captured once and its button font size is
		// raised; later calls restore it before each page changes GUI.skin.
		if( mDefaultSkin == null ) {
			mDefaultSkin = GUI.skin;
			mDefaultSkin.button.fontSize = 32;
		}
		GUI.skin = mDefaultSkin;
		
  		// Scales GUI drawing from the top-left corner so rects in virtual units fill the screen,
  		// for example 1920 / 2730 horizontally.
  		GUIUtility.ScaleAroundPivot(new Vector2(Screen.width / (float)virtualWidth, Screen.height / (float)virtualHeight), Vector2.zero);
	
		if( mState == 11 ) {
		
			if( mSelectPlane == 0 ) {
				// With mSelectCharacter = 2, panels 4 and 5 of the red or blue array are drawn.
				GUI.DrawTexture(mInfoID1, mRedInfoTexture[mSelectCharacter * 2]);
				GUI.DrawTexture(mInfoID2, mRedInfoTexture[mSelectCharacter * 2 + 1]);
			} else {
				GUI.DrawTexture(mInfoID1, mBlueInfoTexture[mSelectCharacter * 2]);
				GUI.DrawTexture(mInfoID2, mBlueInfoTexture[mSelectCharacter * 2 + 1]);
			}
			
			// Back Button
			GUI.skin = mInfoButtonSkin[3];
			// Back hides the bot and background and starts the reverse camera flight in state 2.
			if( GUI.Button(mInfoButtonBack, string.Empty) ) {
				mBots[mSelectPlane * 3 + mSelectCharacter].gameObject.SetActive(false);
				if( mSelectPlane == 0 ) {
					mAnimalBG.gameObject.SetActive(false);
				} else {
					mTechBG.gameObject.SetActive(false);
				}
	
				mControl.playSE(MusicControl.eSE.BACK, false);
	
				stateTransition(2);
			}
			
			// prev Button
			GUI.skin = mInfoButtonSkin[0];
			if( GUI.Button(mInfoButtonPrev, string.Empty) ) {
				mBots[mSelectPlane * 3 + mSelectCharacter].gameObject.SetActive(false);
				// Wraps 0 to 2 (and Next wraps 2 to 0); the old bot is hidden before the index
				// changes and the new one shown after.
				mSelectCharacter--;
				if( mSelectCharacter < 0 ) {
					mSelectCharacter = 2;
				}
				mBots[mSelectPlane * 3 + mSelectCharacter].gameObject.SetActive(true);
			}
			
			// next Button
			GUI.skin = mInfoButtonSkin[1];
			if( GUI.Button(mInfoButtonNext, string.Empty) ) {
				mBots[mSelectPlane * 3 + mSelectCharacter].gameObject.SetActive(false);
				mSelectCharacter++;
				if( mSelectCharacter == 3 ) {
					mSelectCharacter = 0;
				}
				mBots[mSelectPlane * 3 + mSelectCharacter].gameObject.SetActive(true);
			}
			
			// select Button
			GUI.skin = mInfoButtonSkin[2];
			// Goes through state 20 to reach menu 21; the bot and background shown in state 10
			// stay active.
			if( GUI.Button(mInfoButtonSelect, string.Empty) ) {
				stateTransition	(20);
				mControl.playSE(MusicControl.eSE.SELECT, false);
			}
		} else if( mState == 21 ) {
			// Back Button
			GUI.skin = mInfoButtonSkin[3];
			if( GUI.Button(mInfoButtonBack, string.Empty) ) {
				stateTransition(11);
				mControl.playSE(MusicControl.eSE.BACK, false);
			}
		
			// menu
			if( mSelectPlane == 0 ) {
				GUI.DrawTexture(mMenuTexture1, mRedMenuTexture[0]);
				GUI.DrawTexture(mMenuTexture2, mRedMenuTexture[1]);
				GUI.DrawTexture(mMenuTexture3, mRedMenuTexture[2]);
				GUI.DrawTexture(mMenuTexture4, mRedMenuTexture[3]);
				GUI.DrawTexture(mMenuTexture5, mRedMenuTexture[4]);
				// While auto-connect runs, the first slot shows an animation frame instead of a
				// button, so it cannot be pressed again.
				if( mBLEAutoConnect == 1 ) {
					GUI.DrawTexture(mMenuButton1, mRedMenuBLEAnimation[mBLEAniIndex]);
				} else {
					if( OctopusWrapper.Instance.pCurrentDevice == null ) {
						GUI.skin = mRedMenuBLEnoConnection;
					} else {
		    			GUI.skin = mRedMenuButtonSkin[0];
					}
					if( GUI.Button(mMenuButton1, string.Empty) ) {
						mControl.playSE(MusicControl.eSE.SELECT, false);
						mBLEAutoConnect = 1;
						// With no current device, the sequence starts at the scan; otherwise it
						// disconnects first and waits in sub-state 1.
						if( OctopusWrapper.Instance.pCurrentDevice == null ) {
							mBLEAutoState = 2;
							OctopusWrapper.Instance.OctScan(2);
							mBLEAniIndex = 0;
							mBLEAniTime = 0;
						} else {
							mBLEAutoState = 1;
							OctopusWrapper.Instance.OctDisconnect();
							mBLEAniIndex = 0;
							mBLEAniTime = 0;
						}
					}
				}
				// Before each scene load, the selection is copied into ApplicationData so that
				// Start can restore it when this scene is loaded again.
				GUI.skin = mRedMenuButtonSkin[1];
				if( GUI.Button(mMenuButton2, string.Empty) ) {
					mControl.stopBGM();
	
					mControl.playSE(MusicControl.eSE.SELECT, false);
					SaveApplicationData();
		    		Application.LoadLevel("Programming");
				}
				GUI.skin = mRedMenuButtonSkin[2];
				if( GUI.Button(mMenuButton3, string.Empty) ) {
					mControl.stopBGM();
	
					mControl.playSE(MusicControl.eSE.SELECT, false);
					SaveApplicationData();
		    		Application.LoadLevel("FootbotsSM");
				}
				GUI.skin = mRedMenuButtonSkin[3];
				if( GUI.Button(mMenuButton4, string.Empty) ) {
					mControl.stopBGM();
	
					mControl.playSE(MusicControl.eSE.SELECT, false);
					SaveApplicationData();
		    		Application.LoadLevel("RC_4Button");
				}
				GUI.skin = mRedMenuButtonSkin[4];
				if( GUI.Button(mMenuButton5, string.Empty) ) {
					mControl.stopBGM();
	
					mControl.playSE(MusicControl.eSE.SELECT, false);
					// The bot is hidden while the settings page is open and shown again by that
					// page's Back button.
					mBots[mSelectPlane * 3 + mSelectCharacter].gameObject.SetActive(false);
					stateTransition(31);
				}
			} else {
				GUI.DrawTexture(mMenuTexture1, mBlueMenuTexture[0]);
				GUI.DrawTexture(mMenuTexture2, mBlueMenuTexture[1]);
				GUI.DrawTexture(mMenuTexture3, mBlueMenuTexture[2]);
				GUI.DrawTexture(mMenuTexture4, mBlueMenuTexture[3]);
				GUI.DrawTexture(mMenuTexture5, mBlueMenuTexture[4]);
				if( mBLEAutoConnect == 1 ) {
					GUI.DrawTexture(mMenuButton1, mBlueMenuBLEAnimation[mBLEAniIndex]);
				} else {
					if( OctopusWrapper.Instance.pCurrentDevice == null ) {
						GUI.skin = mBlueMenuBLEnoConnection;
					} else {
		    			GUI.skin = mBlueMenuButtonSkin[0];
					}
					if( GUI.Button(mMenuButton1, string.Empty) ) {
						mControl.playSE(MusicControl.eSE.SELECT, false);
						mBLEAutoConnect = 1;
						if( OctopusWrapper.Instance.pCurrentDevice == null ) {
							mBLEAutoState = 2;
							OctopusWrapper.Instance.OctScan(2);
							mBLEAniIndex = 0;
							mBLEAniTime = 0;
						} else {
							mBLEAutoState = 1;
							OctopusWrapper.Instance.OctDisconnect();
							mBLEAniIndex = 0;
							mBLEAniTime = 0;
						}
					}
				}
				GUI.skin = mBlueMenuButtonSkin[1];
				if( GUI.Button(mMenuButton2, string.Empty) ) {
					mControl.stopBGM();
	
					mControl.playSE(MusicControl.eSE.SELECT, false);
					SaveApplicationData();
		    		Application.LoadLevel("Programming");
				}
				GUI.skin = mBlueMenuButtonSkin[2];
				if( GUI.Button(mMenuButton3, string.Empty) ) {
					mControl.stopBGM();
	
					mControl.playSE(MusicControl.eSE.SELECT, false);
					SaveApplicationData();
		    		Application.LoadLevel("FootbotsSM");
				}
				GUI.skin = mBlueMenuButtonSkin[3];
				if( GUI.Button(mMenuButton4, string.Empty) ) {
					mControl.stopBGM();
	
					mControl.playSE(MusicControl.eSE.SELECT, false);
					SaveApplicationData();
		    		Application.LoadLevel("RC_4Button");
				}
				GUI.skin = mBlueMenuButtonSkin[4];
				if( GUI.Button(mMenuButton5, string.Empty) ) {
					mControl.playSE(MusicControl.eSE.SELECT, false);
					mBots[mSelectPlane * 3 + mSelectCharacter].gameObject.SetActive(false);
					stateTransition(31);
				}
			}
		} else if( mState == 31 ) { // setting page
			// Back Button
			GUI.skin = mInfoButtonSkin[3];
			if( GUI.Button(mInfoButtonBack, string.Empty) ) {
				// Persists the settings that were edited through the ApplicationData statics
				// before returning to the menu.
				ApplicationData.Save();
			
				mControl.playSE(MusicControl.eSE.BACK, false);
				mBots[mSelectPlane * 3 + mSelectCharacter].gameObject.SetActive(true);
	
				stateTransition(21);
			}
		
			// Setting page
			GUI.DrawTexture(mSettingLabelRect, mSettingLabel);
			GUI.DrawTexture(mSettingAutoRect, mSettingAuto);
			GUI.DrawTexture(mSettingJoystickRect, mSettingJoystick);
			GUI.DrawTexture(mSettingSpeedRect, mSettingSpeed);
			GUI.DrawTexture(mSettingLine1Rect, mSettingLine);
			GUI.DrawTexture(mSettingLine2Rect, mSettingLine);
			GUI.DrawTexture(mSettingLine3Rect, mSettingLine);
			
			// The active option is drawn as a plain texture instead of a button, so only the other
			// options react to taps.
			if( ApplicationData.gAutoMode == 0 ) {
				GUI.DrawTexture(mSettingAutoO1Rect, mSettingAutoOptionOn[0]);
			} else {
				GUI.skin = mSettingAutoOptionSkin[0];
				if( GUI.Button(mSettingAutoO1Rect, string.Empty) ) {
					ApplicationData.gAutoMode = 0;
				}
			}
			
			if( ApplicationData.gAutoMode == 5 ) {
				GUI.DrawTexture(mSettingAutoO2Rect, mSettingAutoOptionOn[1]);
			} else {
				GUI.skin = mSettingAutoOptionSkin[1];
				if( GUI.Button(mSettingAutoO2Rect, string.Empty) ) {
					ApplicationData.gAutoMode = 5;
				}
			}
			
			if( ApplicationData.gAutoMode == 10 ) {
				GUI.DrawTexture(mSettingAutoO3Rect, mSettingAutoOptionOn[2]);
			} else {
				GUI.skin = mSettingAutoOptionSkin[2];
				if( GUI.Button(mSettingAutoO3Rect, string.Empty) ) {
					ApplicationData.gAutoMode = 10;
				}
			}
			
			GUI.DrawTexture(mSettingSpeedBackgroundRect, mSettingSpeedBackground);
			GUI.skin = mSettingSpeedSliderSkin;
			// Snaps the slider to four steps at midpoint thresholds: for example, 0.6 lies between
			// 0.475 and 0.625 and becomes 0.55.
			ApplicationData.gSpeed = GUI.HorizontalSlider(mSettingSpeedSliderRect, ApplicationData.gSpeed, 0.4f, 0.85f);
			if(ApplicationData.gSpeed < 0.475f) {
				ApplicationData.gSpeed = 0.4f;
			}
			else if(ApplicationData.gSpeed < 0.625f) {
				ApplicationData.gSpeed = 0.55f;
			}
			else if(ApplicationData.gSpeed < 0.775f) {
				ApplicationData.gSpeed = 0.7f;
			} else {
				ApplicationData.gSpeed = 0.85f;
			}
			
			if( ApplicationData.gIsPadStatic == 1 ) {
				GUI.DrawTexture(mSettingJoystickO1Rect, mSettingJoystickOptionOn[0]);
			} else {
				GUI.skin = mSettingJoystickOptionSkin[0];
				if( GUI.Button(mSettingJoystickO1Rect, string.Empty) ) {
					ApplicationData.gIsPadStatic = 1;
				}
			}
			
			if( ApplicationData.gIsPadStatic == 0 ) {
				GUI.DrawTexture(mSettingJoystickO2Rect, mSettingJoystickOptionOn[1]);
			} else {
				GUI.skin = mSettingJoystickOptionSkin[1];
				if( GUI.Button(mSettingJoystickO2Rect, string.Empty) ) {
					ApplicationData.gIsPadStatic = 0;
				}
			}
		}
	}
	
	Rect UIAlignRight(Rect pos) {
		// Example: with virtualWidth 2304, x = 1939 becomes 2304 - (2048 - 1939) = 2195.
		pos.x = virtualWidth - (2048 - pos.x);
		return pos;
	}
	
	Rect UIAlignCenter(Rect pos) {
		// Centres horizontally in the virtual width; for example, width 537 at virtualWidth 2048
		// gives x = 1024 - 268.5 = 755.5.
		pos.x = virtualWidth/2 - pos.width/2;
		return pos;
	}
	
	void SaveApplicationData()
	{
		// Only the selection is copied here; ApplicationData.Save is called separately when
		// leaving the settings page.
		ApplicationData.gSelectPlane = mSelectPlane;
		ApplicationData.gSelectCharacter = mSelectCharacter;
	}
}
