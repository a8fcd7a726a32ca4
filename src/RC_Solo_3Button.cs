/*
 * Turns touch input into motor commands for a touch-screen controller and draws the controls with
 * immediate-mode GUI. Start picks a virtual canvas size and places the buttons on it. Each Update
 * maps every touch onto that canvas and fires the kick, lightening or turbo actions. The leftmost
 * touch, if it begins left of x = 1024, becomes a floating joystick, and its offset is fed to
 * onJoystickMove every joystickUpdateTime seconds. sendPowerControl scales that into two signed
 * levels for OctopusWrapper. OnGUI draws the controls and also ends turbo when its time runs out,
 * so turbo expiry depends on OnGUI being called.
 */
using UnityEngine;

public class RC_Solo_3Button : MonoBehaviour {
	// textures
	public Texture2D bg;
	public Texture2D stick;
	public Texture2D stick_base;
	public Texture2D light;
	public Texture2D light_brick;
	public Texture2D golden_button_turbo;
	public Texture2D grey_button_turbo;
	public Texture2D blue_button_turbo;
	public Texture2D bar_back;
	public Texture2D button_kick;
	public Texture2D button_kick_pressed;
	public Texture2D button_lightening;
	public Texture2D button_lightening_pressed;
	public GUISkin mBackKey;
	// rect 
	private Rect pos_bg = new Rect (-350, 0, 2726, 1536);
	private Rect pos_bar = new Rect (0, 0, 696, 251);
	private Rect pos_light = new Rect (0, 0, 696, 251);
	private Rect pos_light_brick = new Rect (0, 0, 38, 66);
	private int button_kick_state;
	private int button_lightening_state;
	private int button_kick_finger;
	private int button_lightening_finger;
	private int button_tornado_finger;
	private Rect pos_button_kick = new Rect (0, 0, 348, 348);
	private Rect pos_button_lightening = new Rect (0, 0, 348, 348);
	private Rect pos_button_tornado = new Rect (0, 0, 455, 422);
	private Rect pos_stick = new Rect (0, 0, 306, 306);
	private Rect pos_stickbase = new Rect (0, 0, 677, 677);
	// flags
	private float lastDistance = -1; // 摇杆状态
	private int energy_state; // 能源状态
	/// <summary>
	/// Charge from 0 to 10; the turbo button works only at 10.
	/// </summary>
	private int energy;
	private float basetime;
	// joystick
	private float joystickArea = 272;
	private float joystickBaseTime;
	private float joystickUpdateTime = 0.2f;
	private float joystickZeroZoneRange = 10;
	private Vector2 lastPoint;
	// 涡轮
	private int isTurbo;
	private float turboTime = 5.0f;
	// 能源时间
	private float energyHasTime = 1.0f;

	private int shotState;

	private int m3;

	private int virtualWidth;
	private int virtualHeight;
	private int skipFlag = 1;
	public float motorFactor = 0.4f;
	private float minVal = 24f;
	private const float minPWM = 4;
	
	/// <summary>
	/// Each press steps shotState 0 → 1 → 2 → 0 and sends a different sixth argument (32, 16, then
	/// 0) to OctSendPWM.
	/// </summary>
	private void onShot(){
		Debug.Log ("Shot button clicked.");

		if (shotState == 0) {
			OctopusWrapper.Instance.OctSendPWM(0, 0, 0, 0, 1, 32,255);

			this.shotState = 1;
			this.m3 = 16;
		} else if (shotState == 1) {
			OctopusWrapper.Instance.OctSendPWM(0, 0, 0, 0, 1, 16,255);

			this.shotState = 2;
			this.m3 = 32;

		} else if (shotState == 2) {
			OctopusWrapper.Instance.OctSendPWM(0, 0, 0, 0, 1, 0,255);

			this.shotState = 0;
			this.m3 = 0;
		}
	}

	private void onSP() {
		Debug.Log ("SP button clicked.");

		// Opposite signs for the two motors, with a short timeout of 30 instead of the default
		// 255.
		this.sendPowerControl (100, -100, 30);
	}

	private void onTurbo(bool isTurboEnabled) {
		if (isTurboEnabled == true) {
			isTurbo = 1;
			Debug.Log("Turbo now is enabled");
		} else {
			isTurbo = 0;
			Debug.Log("Turbo now is disabled");
		}
	}

	/// <summary>
	/// Takes signed motor commands of about -100..100 and encodes each as a level 0..32. Positive
	/// levels are 0..16 and negative levels are 17..32. Without turbo: 100 → 40 → 54 after
	/// rescaling → level 8 (54 / 6.25 = 8.64). With turbo: 100 → level 16 and -100 → level 32.
	/// </summary>
	private void sendPowerControl(int motor1, int motor2, int timeout = 255) {
		Debug.Log ("sendPowerControl: " + motor1 + "," + motor2 + ", timeout = " + timeout);
		
		// When both commands are within ±9, a stop command is sent and no scaling is done.
		if (Mathf.Abs (motor1) < 10 && Mathf.Abs (motor2) < 10) {
			OctopusWrapper.Instance.OctSendPWM (1, 0, 1, 0, 0, 0, timeout);
			return;
		}
		if (isTurbo == 0) {
			motor1 = (int) (motor1 * motorFactor);
			motor2 = (int) (motor2 * motorFactor);
		}

		// Rescales 1..100 onto minVal..100 so any nonzero command clears the motor's dead band;
		// 0 stays 0. Example: 50 -> 24 + 0.5 * 76 = 62.
		if (motor1 > 0) {
			motor1 = (int) (minVal + motor1 / 100f * (100 - minVal));
		} else if (motor1 < 0) {
			motor1 = -motor1;
			motor1 = (int) (minVal + motor1 / 100f * (100 - minVal));
			motor1 = -motor1;
		}

		if (motor2 > 0) {
			motor2 = (int) (minVal + motor2 / 100f * (100 - minVal));
		} else if (motor2 < 0) {
			motor2 = -motor2;
			motor2 = (int) (minVal + motor2 / 100f * (100 - minVal));
			motor2 = -motor2;
		}

		int level1;
		int level2;

		if (motor1 >= 0) {
			level1 = (int) (motor1 / 6.25f);
		} else {
			motor1 = -motor1;
			// Negative values are offset by 16. After rescaling, the magnitude is at least 24, so
			// the result is normally 19 or more (e.g. -62 → 16 + 9 = 25).
			level1 = 16 + (int) (motor1 / 6.25f);

			if (level1 < 17) {
				level1 = 0;
			}
		}

		if (motor2 >= 0) {
			level2 = (int) (motor2 / 6.25f);
		} else {
			motor2 = -motor2;
			level2 = 16 + (int) (motor2 / 6.25f);
			if (level2 < 17) {
				level2 = 0;
			}
		}

		Debug.Log ("level: " + level1 + "," + level2);

		OctopusWrapper.Instance.OctSendPWM (1, level1, 1, level2, 0, 0, timeout);
	}

	/// <summary>
	/// The offset is in canvas pixels with y growing downward, so y &gt; 0 means the stick is below
	/// its centre; distance is a percentage from 0 to 100.
	/// </summary>
	private void onJoystickMove(Vector2 position, float distance) {
		if (distance < 1) {
			sendPowerControl(0, 0);
		}

		int x = (int) position.x;
		int y = (int) position.y;
		
		int motor1C = 0;
		int motor2C = 0;
		
		// Stick down-left: the right motor gets -distance and the left motor is reduced toward the
		// edge. Example: x = -136 gives motor1C = 136 / 2.72 = 50, so a distance of 100 sends
		// (-50, -100).
		if (y > 0 && x <= 0) {

			// Near-horizontal pushes drive only one motor. Pushes close to the centre line (y <
			// 30% of the radius) send a stop.
			if (y < joystickArea * 0.5f && x < -joystickArea*0.3) {
				sendPowerControl(0, (int) distance);
				return;
			} else if (y < joystickArea * 0.3f) {
				sendPowerControl(0, 0);
				return;
			}

			motor1C = (int) ((joystickArea + x) / (joystickArea * 0.01f));

			sendPowerControl((int) (motor1C * -distance / 100.0f), (int) (-distance));
		} 
		else if (y > 0 && x >0) {
			if (y < joystickArea * 0.5f && x > joystickArea*0.3) {
				sendPowerControl((int) (distance), (0));
				return;
			} else if (y < joystickArea * 0.3f) {
				sendPowerControl(0, (0));
				return;
			}
			
			motor2C = (int) ((joystickArea - x) / (joystickArea * 0.01f));

			sendPowerControl((int) (-distance), (int) (motor2C * -distance / 100.0f));
		}
		else if (y <= 0 && x >=0) {
			motor1C = (int) ((joystickArea - x) / (joystickArea * 0.01f));

			sendPowerControl((int) (distance), (int) (motor1C * distance / 100.0f));
		} 
		else if (y <= 0 && x <=0)
		{
			motor2C = (int) ((joystickArea + x) / (joystickArea * 0.01f));

			sendPowerControl((int) (motor2C * distance / 100.0f), (int) distance);
		}
		
	}

	private void setJoystickUpdateTime(float time) {
		// Non-positive intervals are ignored, so the joystick throttle interval stays above zero.
		if (time > 0) {
			joystickUpdateTime = time;
		}
	}
	
	private void setJoystickZeroZone(float distance) {
		if (distance >= 0) {
			joystickZeroZoneRange = distance;
		}
	}
	
	private void setTurboTime(float time) {
		if (time >= 0) {
			turboTime = time;
		}
	}
		// Use this for initialization
	void Start () {
		// initize data
		basetime = Time.time;
		// assign
		// iPhone3 800*480
		// iPhone4 960*640
		if (Screen.width == 960) {
			virtualWidth = 1920;
			virtualHeight = 1280;
		} else if (Screen.width == 1136) {
			virtualWidth = 2272;
			virtualHeight = 1280;
		} else if (Screen.height == 1536 || Screen.height == 768) {
			virtualWidth = 2048;
			virtualHeight = 1536;
		} else {//Android device
			virtualWidth = Screen.width;
			virtualHeight = Screen.height;
		}

		// 摇杆位置坐标
		pos_stickbase.x = 2050; // left-top as origin
		pos_stickbase.y = 2050;
		pos_stick.x = 2050;
		pos_stick.y = 2050;

		// 踢人按钮
		pos_button_kick.x = virtualWidth - 881;
		pos_button_kick.y = 50;

		// 全屏攻击
		pos_button_lightening.x = virtualWidth - 648;
		pos_button_lightening.y = virtualHeight/2 - pos_button_lightening.height/2;

		// 涡轮
    	pos_button_tornado.x =virtualWidth -948;
    	pos_button_tornado.y = virtualHeight-486;  
		
		// 两个飞机的马达比例  
		if (ApplicationData.gSelectPlane == 0) {
			if(ApplicationData.gSelectCharacter == 1) {
				motorFactor= 0.8f;
			}else {
				motorFactor = 0.6f;
			}
		}else {
			motorFactor = 0.5f;
		}
	}
	// Update is called once per frame
	void Update () {
		// update energe
		if (energy_state == 0) {
			if ((Time.time - basetime) > energyHasTime) {
				energy += 1;
				basetime = Time.time;
				if (energy > 10) {
					energy = 10;
				}
			}
		}
		
		int idx = -1;
		// Starting at 2050 means only touches with x below 2050 can become the joystick touch.
		float smallestX = 2050;
		
		for (int i = 0; i < Input.touchCount; i++) {
			// handle events
			Vector2 p = getInputMapping(Input.GetTouch(i).position);
			int fingerId = Input.GetTouch (i).fingerId;
			TouchPhase phase = Input.GetTouch(i).phase;

			if (p.x < smallestX) {
				smallestX = p.x;
				idx = i;
			}

			// Mouse clicks are also accepted for the first touch, so the buttons react to a mouse
			// click too.
			if (phase == TouchPhase.Began || (i == 0 && Input.GetMouseButtonDown (0))) {
				if (pos_button_kick.Contains (p)) {
					button_kick_state = 1;
					button_kick_finger = fingerId;
					Debug.Log ("button kick pressed");
					onShot();
				} else if (pos_button_lightening.Contains (p)) {
					button_lightening_state = 1;
					button_lightening_finger = fingerId;
					Debug.Log ("button lightening pressed");
					onSP();
				} else if (energy_state == 0 && energy >= 10 && pos_button_tornado.Contains (p)) {
					energy_state = 1;
					button_tornado_finger = fingerId;
					basetime = Time.time;
					onTurbo(true);
				}
			} else if (phase == TouchPhase.Ended || (i == 0 && Input.GetMouseButtonUp (0))) {
				if ( button_kick_state == 1 && button_kick_finger == fingerId ) {
					button_kick_state = 0;
					Debug.Log ("button kick released");
				} else if ( button_lightening_state == 1 && button_lightening_finger == fingerId ) {
					button_lightening_state = 0;
					Debug.Log ("button lightening released");
				} else if ( button_tornado_finger == fingerId ) {
					Debug.Log ("button tornado released");
				}
			}
		}

		if (idx >= 0) {
			if (Input.GetTouch (idx).phase == TouchPhase.Began) {
				Vector2 p = getInputMapping(Input.GetTouch (idx).position);

				// Only touches that begin in the left half (x < 1024) create the joystick, centred
				// on the touch.
				if (p.x < 1024) {
					lastPoint.x = 0;
					lastPoint.y = 0;
					lastDistance = 0;

					pos_stickbase.x = p.x - pos_stickbase.width / 2;
					pos_stickbase.y = p.y - pos_stickbase.height / 2;

					pos_stick.x = p.x - pos_stick.width / 2;
					pos_stick.y = p.y - pos_stick.height / 2;
				}
			} else if (Input.GetTouch (idx).phase == TouchPhase.Moved) {
				Vector2 p = getInputMapping(Input.GetTouch (idx).position);
				
				if (pos_stickbase.x + pos_stickbase.width / 2 <  1024) {
					Vector2 base_point;
					base_point.x = pos_stickbase.x + pos_stickbase.width / 2;
					base_point.y = pos_stickbase.y + pos_stickbase.height / 2;
					float distance = Vector2.Distance(base_point, p);
					// Clamps the stick to the circle. Example: with the base at (500, 500), a
					// touch at (1044, 500) is 544 away, so it is scaled by 272 / 544 to (772,
					// 500).
					if (distance > joystickArea) {
						float dx = p.x - base_point.x;
						float dy = p.y - base_point.y;
						
						p.x = base_point.x + joystickArea/distance*dx;
						p.y = base_point.y + joystickArea/distance*dy;
					}
					
					pos_stick.x = p.x - pos_stick. width / 2;
					pos_stick.y = p.y - pos_stick.height / 2;
					
					lastPoint.x = p.x - base_point.x;
					lastPoint.y = p.y - base_point.y;
					
					lastDistance = Vector2.Distance(base_point, p);
				}
			} else if (Input.GetTouch (idx).phase == TouchPhase.Ended) {
				if (pos_stickbase.x + pos_stickbase.width / 2 <  1024) {
					pos_stickbase.x = 2050;
					pos_stickbase.y = 2050;

					pos_stick.x = 2050;
					pos_stick.y = 2050;

					lastPoint.x = 0;
					lastPoint.y = 0;
					// Setting -1 stops the periodic updates below. The call that follows passes
					// distance -1, which is under 1, so onJoystickMove sends a stop first.
					lastDistance = -1;

					onJoystickMove(lastPoint, lastDistance);
				}
			}
		}

		if (lastDistance >= 0) {
			float curTime = Time.time;
			if ( (curTime - joystickBaseTime) >= joystickUpdateTime) {
				joystickBaseTime = curTime;

				// Throttled to one command per joystickUpdateTime. The distance is sent as a
				// percentage of the radius.
				onJoystickMove(lastPoint, lastDistance/joystickArea*100);
			}
		}
	}
	
	void OnGUI() {
		// Scales the whole GUI so the virtual canvas fills the real screen.
		GUIUtility.ScaleAroundPivot (new Vector2 ((float)Screen.width / virtualWidth, (float)Screen.height / virtualHeight), Vector2.zero);
		
		// layout the positions
		pos_bar.x = pos_button_tornado.x+100;
		pos_bar.y = pos_button_tornado.y +200;
		pos_light.x = pos_bar.x;
		pos_light.y = pos_bar.y;

		GUI.DrawTexture(pos_bg, bg);

		GUI.DrawTexture(pos_stickbase, stick_base);
		GUI.DrawTexture(pos_stick, stick);

		GUI.DrawTexture(pos_bar, bar_back);
		
		if (energy_state == 0) {
			if (energy >= 10) {
				GUI.DrawTexture(pos_bar, light);
				GUI.DrawTexture(pos_button_tornado, blue_button_turbo);
			} else {
				// 蓝色格子
				pos_light_brick.y = pos_bar.y + 106;
				for (int i = 0; i < energy; i ++) {
					// Energy bricks are drawn 42 pixels apart inside the bar.
					pos_light_brick.x = pos_bar.x + 203 + i*42;
					GUI.DrawTexture(pos_light_brick, light_brick);
				}
				GUI.DrawTexture(pos_button_tornado, grey_button_turbo);
			}
		} else if (energy_state == 1) {
			// Turbo ends after turboTime seconds: energy resets to 0 and scaling by motorFactor
			// comes back.
			if ((Time.time - basetime) > turboTime) {
				energy_state = 0;
				basetime = Time.time;
				energy = 0;
				GUI.DrawTexture(pos_button_tornado, grey_button_turbo);
				onTurbo(false);
			} else {
				// The light bar shrinks linearly. It is half width at turboTime / 2.
				pos_light.width = pos_bar.width * (1 - ((Time.time - basetime) / turboTime));
				GUI.DrawTexture(pos_light, light);
				GUI.DrawTexture(pos_button_tornado,golden_button_turbo);
			}
		}
		
		// 两个个按钮
		if (button_kick_state == 0) {
			GUI.DrawTexture(pos_button_kick, button_kick);
		} else {
			GUI.DrawTexture(pos_button_kick, button_kick_pressed);
		}

		if (button_lightening_state == 0) {
			GUI.DrawTexture(pos_button_lightening, button_lightening);
		} else {
			GUI.DrawTexture(pos_button_lightening, button_lightening_pressed);
		}
		GUI.skin = mBackKey;
		if (GUI.Button (new Rect (0, 0, 401, 111), string.Empty)) {
			Application.LoadLevel("2_select");
		}
	}
	
	// layout
	// left-touch space: 1024(width)*768(height,x2)
	
	private Vector2 getInputMapping(Vector2 p) {
		// Converts a screen position (origin bottom-left) into a canvas position (origin
		// top-left). It doubles coordinates where the canvas is twice the screen height (640 →
		// 1280, 768 → 1536).
		if (Screen.height == 640) {
			// iOS iPhone4
			return new Vector2(p.x*2.0f, (640 - p.y)*2.0f);
		} else if (Screen.height == 768) {
			// iOS
			return new Vector2(p.x*2.0f, (768 - p.y)*2.0f);
		} else if (Screen.height == 1536) {
			// iOS retina
			return new Vector2(p.x, 1536 - p.y);
		} else {
			// Android
			return new Vector2(p.x, Screen.height - p.y);
		}
		
	}
}
