/*
 * Turns touches into drive, catch, kick and turbo commands sent through
 * OctopusWrapper.Instance.OctSendPWM, and draws the controller with immediate-mode GUI in virtual
 * units. Start must run first, because it fixes the virtual size and the button rectangles that
 * Update hit-tests and OnGUI draws. Update maps touches to virtual units, handles button presses
 * and releases, and treats the leftmost touch as a fixed or floating joystick depending on
 * ApplicationData.gIsPadStatic. Stick state in lastPoint and lastDistance goes out at most once
 * per joystickUpdateTime through onJoystickMove and sendPowerControl. Energy fills to 10 to unlock
 * turbo, which OnGUI ends after turboTime.
 */
using UnityEngine;

public class RC_4Button : MonoBehaviour
{
	const float minPWM = 3;

	public Texture2D bg;
	public Texture2D stick;
	public Texture2D stick_base;
	public Texture2D light;
	public Texture2D light_brick;
	public Texture2D golden_button_turbo;
	public Texture2D grey_button_turbo;
	public Texture2D blue_button_turbo;
	public Texture2D bar_back;
	public Texture2D button_catch;
	public Texture2D button_catch_pressed;
	public Texture2D button_kick;
	public Texture2D button_kick_pressed;
	public Texture2D button_lightening;
	public Texture2D button_lightening_pressed;
    public GUISkin mBackKey;

	/// <summary>
	/// Press flags, 0 for up and 1 for down. Update sets them and OnGUI reads them to choose the
	/// pressed texture.
	/// </summary>
	int button_catch_state = 0;
	int button_kick_state = 0;
	int button_lightening_state = 0;

	/// <summary>
	/// Holds the fingerId of the touch that pressed each button, so only the end of that same touch
	/// releases it.
	/// </summary>
	int button_catch_finger = 0;
	int button_kick_finger = 0;
	int button_lightening_finger = 0;
	int button_tornado_finger = 0;

	/// <summary>
	/// energy_state is 0 while charging and 1 while turbo runs. basetime is shared: in state 0 it
	/// marks the last charge tick, in state 1 the turbo start.
	/// </summary>
	int energy_state = 0;
	int energy = 0;
	float basetime = 0;

	float joystickBaseTime;

	Rect pos_bg = new Rect(-350,0,2726,1536);
	Rect pos_bar = new Rect(0,0,696, 251);
	Rect pos_light = new Rect(0,0,696,251);
	Rect pos_light_brick = new Rect(0,0,38, 66);

	/// <summary>
	/// A value of 0 or more is the active stick distance in virtual units. -1 means released with a
	/// stop still to resend, and -2 means that stop has gone out and nothing more is sent.
	/// </summary>
	float lastDistance = -1;
	/// <summary>
	/// Offset of the stick from the pad center in virtual units. y grows downward, so a negative y
	/// means the stick is pushed up.
	/// </summary>
	Vector2 lastPoint;
	
	Rect pos_button_catch = new Rect (0, 0, 348, 348);
	Rect pos_button_kick = new Rect (0, 0, 348, 348);
	Rect pos_button_lightening = new Rect (0, 0, 348, 348);
	Rect pos_button_tornado = new Rect (0, 0, 455, 422);
	
	Rect pos_stick = new Rect (0, 0, 306, 306);
	Rect pos_stickbase = new Rect (0, 0, 677, 677);

	/// <summary>
	/// Radius the stick is clamped to; a distance equal to joystickArea counts as 100 percent.
	/// </summary>
	float joystickArea = 272;
	/// <summary>
	/// Minimum seconds between joystick sends, and also the delay before the kick and catch release
	/// commands.
	/// </summary>
	float joystickUpdateTime = 0.33f;
	float joystickZeroZoneRange = 10;
	
	float turboTime = 5.0f;
	
	float energyHasTime = 1.0f; // every one seconds a battery has been finished
	
	/// <summary>
	/// A value of 1 skips the motorFactor scaling in sendPowerControl.
	/// </summary>
	int isTurbo = 0;

	/// <summary>
	/// Start replaces this with ApplicationData.gSpeed, and the OnGUI speed button cycles it.
	/// </summary>
	public float motorFactor = 0.4f;

	int shotState = 0;
	int catchState = 0;

	/// <summary>
	/// Copied from ApplicationData.gAutoMode. Above zero, it is the number of seconds a catch may
	/// stay held before Update fires onShot by itself.
	/// </summary>
	int isBattle = 0;

	float catchTime = 0.0f;
	
	/// <summary>
	/// Percent floor for nonzero motor output: magnitudes 1..100 map onto 18..100.
	/// </summary>
	float minVal = 18;

	int skipFlag = 1;

	/// <summary>
	/// Set once in Start; every rectangle and every mapped touch uses these units.
	/// </summary>
	int virtualWidth = 0;
	int virtualHeight = 0;
	
	string motorShow;
	
	/// <summary>
	/// Sends the catch command, marks catch as held and restarts catchTime, which drives both the
	/// auto shot and the countdown label.
	/// </summary>
	void onCatch()
	{
		Debug.Log("Catch button pressed.");

		OctopusWrapper.Instance.OctSendPWM (0,0,0,0,1,29,255);

		catchState = 1;
		shotState = 0;
		catchTime = 0;

	}
	
	/// <summary>
	/// Runs joystickUpdateTime seconds after the catch touch ends, through Invoke.
	/// </summary>
	void onCatchRelease()
	{
		Debug.Log("Catch button released.");
		
		OctopusWrapper.Instance.OctSendPWM (0,0,0,0,1,0,255);
		catchState = 0;
		shotState = 0;
		catchTime = 0;
	}
	
	/// <summary>
	/// Sends the kick command and clears catchState, which also stops any running auto-shot timer.
	/// </summary>
	void onShot()
	{
		Debug.Log("kick button pressed.");

		OctopusWrapper.Instance.OctSendPWM (0,0,0,0,1,16,255);
		
		shotState = 1;
		catchState = 0;
		catchTime = 0;
	}
	
	void onShotRelease()
	{
		Debug.Log("kick button released.");

		OctopusWrapper.Instance.OctSendPWM (0,0,0,0,1,0,255);
		
		catchState = 0;
		shotState = 0;
		catchTime = 0;
	}
	
	/// <summary>
	/// Drives the motors in opposite directions at full input with a timeout of 20. With
	/// motorFactor 0.4 and no turbo, this sends levels 8 and 24.
	/// </summary>
	void onSP()
	{
		Debug.Log("SP button clicked.");
		sendPowerControl(100, -100, 20);
	}
	
	void onTurbo(bool isTurboEnabled)
	{
		if (isTurboEnabled)
		{
			isTurbo = 1;
			Debug.Log("Turbo now is enabled");
		}
		else
		{
			isTurbo = 0;
			Debug.Log("Turbo now is disabled");
		}
	}
	
	/// <summary>
	/// Converts motor inputs of about -100..100 into level codes. Positive values give 0..16,
	/// negative ones give 16 plus their level, and a bare 16 is sent as 0. Example with motorFactor
	/// 0.4 and no turbo: (100, -100) scales to (40, -40), maps through minVal to (50, -50), then
	/// 50/6.25 gives 8 and 16+8 gives 24.
	/// </summary>
	void sendPowerControl(int motor1, int motor2, int timeout = 100)
	{
		Debug.Log ("sendPowerControl: " + motor1 + "," + motor2 + ", timeout = " + timeout);
		// The dead zone is checked on the raw inputs, before scaling. If both are under 10, the
		// stop form is sent and the method returns.
		if (Mathf.Abs (motor1) < 10 && Mathf.Abs (motor2) < 10) {
			OctopusWrapper.Instance.OctSendPWM (1, 0, 1, 0, 0, 0, timeout);
			return;
		}


		if (isTurbo == 0)
		{
			motor1 = (int)(motor1 * motorFactor);
			motor2 = (int)(motor2 * motorFactor);
		}


		if (motor1 > 0) {
			// Lifts the magnitude above minVal so that small inputs still move the motor. For
			// negative values the sign is removed first and restored afterwards.
			motor1 = (int)(minVal + (motor1 / 100f) * (100 - minVal));
		} else if (motor1 < 0) {
			motor1 = -motor1;
			motor1 = (int)(minVal + (motor1 / 100f) * (100 - minVal));
			motor1 = -motor1;
		}

		if (motor2 > 0) {
			motor2 = (int)(minVal + (motor2 / 100f) * (100 - minVal));
		} else if (motor2 < 0) {
			motor2 = -motor2;
			motor2 = (int)(minVal + (motor2 / 100f) * (100 - minVal));
			motor2 = -motor2;
		}

		int d1;
		int d2;

		if (motor1 >= 0) {
			d1 = (int)(motor1 / 6.25f);
		} else {
			motor1 = -motor1;
			d1 = 16 + (int)(motor1 / 6.25f);
			if(d1 < 17){
				d1 = 0;
			}
		}


			
			
		if (motor2 >= 0) {
			d2 = (int)(motor2 / 6.25f);
		} else {
			motor2 = -motor2;
			d2 = 16 + (int)(motor2 / 6.25f);
			if(d2 < 17){
				d2 = 0;
			}
		}

		Debug.Log ("level: " + d1 + "," + d2);

		// The two level codes go in the second and fourth arguments, and the timeout goes in the
		// last.
		OctopusWrapper.Instance.OctSendPWM (1, d1, 1, d2, 0, 0, timeout);
	}
	
	/// <summary>
	/// position is the stick offset with y pointing down. distance is a percent of joystickArea, or
	/// -1 on release, which the first check turns into a stop.
	/// </summary>
	void onJoystickMove(Vector2 position, float distance)
	{
		// to guarantee wheels stop in zero zone
		if (distance < 1.0)
		{
			sendPowerControl(0, 0, 100);
			return;
		}
		
		int x = (int)position.x;
		int y = (int)position.y;
		
		if (y <= 0 && x >= 0)
		{	// I 
			// Steers by slowing the inner wheel: x becomes the percent left to the pad edge.
			// Example: x 136 with distance 100 gives (272-136)/2.72 = 50, so the motors get (100,
			// 50).
			x = (int)((joystickArea - x) / (joystickArea * 0.01f));
			sendPowerControl((int)distance, (int)(x * distance / 100), 100);
		}
		else if (y <= 0 && x <= 0)
		{	// II 
			x = (int)((joystickArea + x) / (joystickArea * 0.01f));
			sendPowerControl((int)(x * distance / 100), (int)distance, 100);
		}
		else if (y > 0 && x <= 0)
		{	//  III
			// In the backward halves, a low and wide push pivots on one motor, and a low push near
			// the center stops. Anything else reverses, using the same steering rule. Example: y
			// 100, x -100 is below 136 and left of -81.6, so the call is (0, distance).
			if (y < joystickArea * 0.5 && x < -joystickArea * 0.3)
			{
				sendPowerControl(0, (int)distance, 100);
				return;
			}
			if (y < joystickArea * 0.3)
			{
				sendPowerControl(0, 0, 100);
				return;
			}
			x = (int)((joystickArea + x) / (joystickArea * 0.01f));
			sendPowerControl((int)(x * -distance / 100), (int)(-distance), 100);
		}
		else if (y > 0 && x > 0)
		{	// IV
			// Mirror of the left half: an x above 81.6 pivots on motor1 instead.
			if (y < joystickArea * 0.5 && x > joystickArea * 0.3)
			{
				sendPowerControl((int)distance, 0, 100);
				return;
			}
			if (y < joystickArea * 0.3)
			{
				sendPowerControl(0, 0, 100);
				return;
			}
			x = (int)((joystickArea - x) / (joystickArea * 0.01f));
			sendPowerControl((int)(-distance), (int)(x * -distance / 100), 100);
		}
	}
	
	/// <summary>
	/// Zero or less is ignored, and the current interval is kept.
	/// </summary>
	void setJoystickUpdateTime(float time)
	{
		if (time > 0)
		{
			joystickUpdateTime = time;
		}
	}
	
	void setJoystickZeroZone(float distance)
	{
		if (distance >= 0)
		{
			joystickZeroZoneRange = distance;
		}
	}
	
	void setTurboTime(float time)
	{
		if (time >= 0)
		{
			turboTime = time;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
        // Starts the first energy charge interval.
        basetime = Time.time;
		
		{
			// Known screen widths get fixed virtual sizes. Otherwise the height is 1536 and the
			// width follows the aspect ratio, e.g. 1280x720 gives 1280*1536/720 = 2730.
			if(Screen.width == 960){
				virtualWidth = 2112;
				virtualHeight = 1408;
			}
			else if(Screen.width == 1136){
				virtualWidth = 2499;
				virtualHeight = 1408;
			}
			else if(Screen.width == 1920){
				virtualWidth = 2304;
				virtualHeight = 1440;
			}
			else if(Screen.height == 1536||Screen.height == 768){
				virtualWidth = 2048;
				virtualHeight = 1536;
			}else{
				virtualWidth = (int)(Screen.width*(1536.0f/Screen.height));
				virtualHeight = 1536;
			}
			
			
			// 2050 is the parked position that Update also uses to hide the pad after a release.
			pos_stickbase.x = 2050;
			pos_stickbase.y = 2050;
			
			pos_stick.x = 2050;
			pos_stick.y = 2050;
			
			// The buttons are anchored to the right edge, so they follow the virtual width.
			pos_button_catch.x = virtualWidth -498;
			pos_button_catch.y = 100;
			
			pos_button_kick.x = virtualWidth -498;
			pos_button_kick.y = 700;
			
			pos_button_lightening.x = virtualWidth -998;
			pos_button_lightening.y = virtualHeight /2 - 115-59;
			
			
			pos_button_tornado.x = virtualWidth -1048;
			pos_button_tornado.y = virtualHeight - 469-17;
		}
        motorFactor = ApplicationData.gSpeed;

		isBattle = ApplicationData.gAutoMode;

	}
	
	// Update is called once per frame
	void Update ()
	{
		// Auto shot: once a held catch passes isBattle seconds, onShot fires. Because onShot
		// clears catchState, it fires only once per catch.
		if (isBattle > 0 && catchState == 1) {

			catchTime += Time.deltaTime;

			if(catchTime > isBattle){
				this.onShot();
			}
		}

        // Adds one unit per energyHasTime seconds, up to 10, and only while turbo is off.
        if (energy_state == 0)
        {
            if(Time.time - basetime > energyHasTime)
            {
                energy++;
                basetime = Time.time;
                if(energy > 10)
                {
                    energy = 10;
                }
            }
        }

		// index ends up as the touch with the smallest mapped x below 2050, which becomes the
		// joystick finger. It stays -1 if there is no such touch.
		int index = -1;


		// find the smallest X finger
		float smallestX = 2050;

		for (int i = 0;i<Input.touchCount;i++)
		{
			Vector2 touchPosition = getInputMapping(Input.GetTouch(i).position);
			int fingerId = Input.GetTouch(i).fingerId;
			TouchPhase phase = Input.GetTouch(i).phase;

			if (touchPosition.x < smallestX) {
				smallestX = touchPosition.x;
				index = i;
			}

			// The mouse mirrors the first touch, so its check counts for that touch only.
			if(phase == TouchPhase.Began || (i == 0 && Input.GetMouseButtonDown(0)))
				
			{
				// Hit tests run in this order: catch, kick, lightening, then tornado, and tornado
				// only when energy is full and turbo is off.
				if (pos_button_catch.Contains (touchPosition)) 
				{
					button_catch_state = 1;
					button_catch_finger = fingerId;
					
					Debug.Log("button catch pressed");
					
                    this.onCatch();

				} 
				else if(pos_button_kick.Contains(touchPosition))
				{
					button_kick_state = 1;
					button_kick_finger = fingerId;
					
					Debug.Log("button kick pressed");
					
					this.onShot();
				}
				else if(pos_button_lightening.Contains(touchPosition))
				{
					button_lightening_state = 1;
					button_lightening_finger = fingerId;

					Debug.Log("button lightening pressed");
					
					this.onSP();
				}
				else if ((energy_state == 0) && energy >= 10)
				{
                    if(pos_button_tornado.Contains(touchPosition)){
                        energy_state = 1;
                        button_tornado_finger = fingerId;
                        basetime = Time.time;
					
                        this.onTurbo(true);
                    }

				}
			}
			else if(phase == TouchPhase.Ended || (i == 0 && Input.GetMouseButtonUp(0)))
			{
				if (button_kick_state == 1 && button_kick_finger == fingerId) {
					button_kick_state = 0;

					Debug.Log("button kick released");

                    // Invoke takes the method by name, so these strings must change with any
                    // rename of the release handlers.
                    Invoke("onShotRelease",this.joystickUpdateTime);

				} else if(button_catch_state == 1 && button_catch_finger == fingerId){
					button_catch_state = 0;

					Debug.Log("button catch released");

                    Invoke("onCatchRelease",this.joystickUpdateTime);

				} else if(button_lightening_state == 1 && button_lightening_finger == fingerId){
					button_lightening_state = 0;

					Debug.Log("button lightening released");
				} else if(button_tornado_finger == fingerId){
					Debug.Log("button tornado released");
				}
			}
		}

		// Fixed pad: the base stays at the bottom left, and only touches in the left region (x
		// under 1024, y over 250) move the stick.
		if (ApplicationData.gIsPadStatic == 1) {
			pos_stickbase.x = 100;
			pos_stickbase.y = virtualHeight - 677-159;

			if (index >= 0) {
				if (Input.GetTouch (index).phase == TouchPhase.Began) {

					Vector2 touchPosition1 = getInputMapping (Input.GetTouch (index).position);

					if (touchPosition1.x < 1024 && touchPosition1.y > 250) {

						// pad center
						Vector2 c;

						c.x = pos_stickbase.x + pos_stickbase.width / 2;
						c.y = pos_stickbase.y + pos_stickbase.height / 2;

						// distance from center to touch position
						float len = Vector2.Distance (c, touchPosition1);

						// Clamps to the pad radius by scaling the offset. For example, a touch 544
						// units right of center becomes 544*272/544 = 272.
						if (len > joystickArea) {
							float dx = touchPosition1.x - c.x;
							float dy = touchPosition1.y - c.y;

							touchPosition1.x = c.x + joystickArea / len * dx;
							touchPosition1.y = c.y + joystickArea / len * dy;

						}

						pos_stick.x = touchPosition1.x - pos_stick.width / 2;
						pos_stick.y = touchPosition1.y - pos_stick.height / 2;



						lastPoint.x = touchPosition1.x - c.x;
						lastPoint.y = touchPosition1.y - c.y;
						lastDistance = Vector2.Distance (c, touchPosition1);



					}
				} else if (Input.GetTouch (index).phase == TouchPhase.Moved) {

					Vector2 touchPosition1 = getInputMapping (Input.GetTouch (index).position);

					if (touchPosition1.x < 1024 && touchPosition1.y > 250) {

						// pad center
						Vector2 c;

						c.x = pos_stickbase.x + pos_stickbase.width / 2;
						c.y = pos_stickbase.y + pos_stickbase.height / 2;

						// distance from center to touch position
						float len = Vector2.Distance (c, touchPosition1);

						if (len > joystickArea) {
							float dx = touchPosition1.x - c.x;
							float dy = touchPosition1.y - c.y;

							touchPosition1.x = c.x + joystickArea / len * dx;
							touchPosition1.y = c.y + joystickArea / len * dy;

						}




						pos_stick.x = touchPosition1.x - pos_stick.width / 2;
						pos_stick.y = touchPosition1.y - pos_stick.height / 2;

						lastPoint.x = touchPosition1.x - c.x;
						lastPoint.y = touchPosition1.y - c.y;
						lastDistance = Vector2.Distance (c, touchPosition1);

					}
				} else if (Input.GetTouch (index).phase == TouchPhase.Ended) {

					// Sends the stop at once. The -1 also makes the block at the end of Update
					// resend it once after the interval.
					if (lastDistance >= 0) {
						pos_stick.x = 2050;
						pos_stick.y = 2050;

						lastPoint.x = 0;
						lastPoint.y = 0;
						lastDistance = -1;
						onJoystickMove (lastPoint, lastDistance);
					}
				}

			}
			
		} else {
			// Floating pad: a valid Began places the base and the stick under the finger and sets
			// distance 0, meaning active and centered.
			if (index >= 0) {
				if (Input.GetTouch (index).phase == TouchPhase.Began) {

					Vector2 touchPosition1 = getInputMapping (Input.GetTouch (index).position);

					if (touchPosition1.x < 1024 && touchPosition1.y > 250) {

						lastPoint.x = 0;
						lastPoint.y = 0;
						lastDistance = 0;

					
						pos_stickbase.x = touchPosition1.x - pos_stickbase.width / 2;
						pos_stickbase.y = touchPosition1.y - pos_stickbase.height / 2;

						pos_stick.x = touchPosition1.x - pos_stick.width / 2;
						pos_stick.y = touchPosition1.y - pos_stick.height / 2;
	
					}
				} else if (Input.GetTouch (index).phase == TouchPhase.Moved) {

					Vector2 touchPosition1 = getInputMapping (Input.GetTouch (index).position);
				
					
					// A parked base has its center at 2050+338.5 = 2388.5, so moves and ends are
					// ignored until a Began in the left region places the base.
					if (pos_stickbase.x + pos_stickbase.width / 2 < 1024) {
						
						
						// pad center
						Vector2 c;
						c.x = pos_stickbase.x + pos_stickbase.width / 2;
						c.y = pos_stickbase.y + pos_stickbase.height / 2;
						
						// distance from center to touch position
						float len = Vector2.Distance (c, touchPosition1);
						
						if (len > joystickArea) {
							float dx = touchPosition1.x - c.x;
							float dy = touchPosition1.y - c.y;
							
							touchPosition1.x = c.x + joystickArea / len * dx;
							touchPosition1.y = c.y + joystickArea / len * dy;
							
						}
						
						pos_stick.x = touchPosition1.x - pos_stick.width / 2;
						pos_stick.y = touchPosition1.y - pos_stick.height / 2;
						
						lastPoint.x = touchPosition1.x - c.x;
						lastPoint.y = touchPosition1.y - c.y;
						lastDistance = Vector2.Distance (c, touchPosition1);
					}
				} else if (Input.GetTouch (index).phase == TouchPhase.Ended) {

					if (pos_stickbase.x + pos_stickbase.width / 2 < 1024) {
					
						// release reset
						pos_stickbase.x = 2050;
						pos_stickbase.y = 2050;

						pos_stick.x = 2050;
						pos_stick.y = 2050;

						lastPoint.x = 0;
						lastPoint.y = 0;
						lastDistance = -1;
						onJoystickMove (lastPoint, lastDistance);
					}
				}
			}
			
		}

		// While the stick is active, the distance is sent as a percent, so 136 units gives 50.
		// Sends are spaced by joystickUpdateTime through the shared joystickBaseTime.
		if (lastDistance >= 0) {
			// Handle joystick
			float curTime = Time.time;
			if (curTime - joystickBaseTime >= this.joystickUpdateTime) {
				joystickBaseTime = curTime;
				this.onJoystickMove (lastPoint, (lastDistance / joystickArea * 100));
			}
		} else if (lastDistance == -1) {
			// Handle joystick
			float curTime = Time.time;
			if (curTime - joystickBaseTime >= this.joystickUpdateTime) {
				joystickBaseTime = curTime;
				this.onJoystickMove (lastPoint, lastDistance);
				// Setting -2 ends the repeated stop after this single resend.
				lastDistance = -2;
			}
		}



	}

	void OnGUI()
	{
		// Scales virtual units to screen pixels for everything drawn below.
		GUIUtility.ScaleAroundPivot(new Vector2((float)Screen.width/virtualWidth, (float)Screen.height/virtualHeight), Vector2.zero);

		// The energy bar hangs off the tornado button, so it moves with the virtual size.
		pos_bar.x = pos_button_tornado.x + 100;
		pos_bar.y = pos_button_tornado.y + 200;

		pos_light.x = pos_bar.x;
		pos_light.y = pos_bar.y;

		GUI.DrawTexture(pos_bg, bg);
		GUI.DrawTexture(pos_stickbase, stick_base);
		GUI.DrawTexture(pos_stick, stick);

		GUI.DrawTexture(pos_bar, bar_back);
		
		if(this.energy_state == 0){
			if(this.energy >= 10){
				GUI.DrawTexture(pos_bar, light);
				GUI.DrawTexture(pos_button_tornado, blue_button_turbo);
			}
			else{
				// Bricks sit 42 units apart, starting 203 in: energy 3 draws them at 203, 245 and
				// 287.
				pos_light_brick.y = pos_bar.y + 106;
				for(int i = 0; i< this.energy; i++){
					pos_light_brick.x = pos_bar.x + 203 + i*42;
					GUI.DrawTexture(pos_light_brick, light_brick);
				}
				
				GUI.DrawTexture(pos_button_tornado, grey_button_turbo);
			}
		}
		else if(energy_state == 1)
		{
			// Turbo ends here, during drawing: energy resets to 0, charging restarts, and
			// onTurbo(false) restores motorFactor scaling.
			if (Time.time - basetime > turboTime)
			{
				energy_state = 0;
				basetime = Time.time;
				energy = 0;
				GUI.DrawTexture(pos_button_tornado, grey_button_turbo);
				this.onTurbo(false);
			}	
			else
			{	
				// The light shrinks linearly: 2.5 s into a 5 s turbo leaves it 696*0.5 = 348 wide.
				pos_light.width = pos_bar.width * (1.0f - (Time.time - basetime)/turboTime);
				GUI.DrawTexture(pos_light, light);
				GUI.DrawTexture(pos_button_tornado, golden_button_turbo);
			}
		}

		if (button_catch_state == 0) {
			GUI.DrawTexture(pos_button_catch, button_catch);
		} else {
			GUI.DrawTexture(pos_button_catch, button_catch_pressed);
		}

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

		GUI.skin.button.fontSize = 64;
		
		// Keeps at most three characters, so 0.4 shows as "0.4" and 0.7000001 as "0.7".
		motorShow = motorFactor.ToString();
		
		if (motorShow.Length > 3) {
			
			motorShow = motorShow.Substring(0,3);
		}
		
		if (GUI.Button (new Rect (virtualWidth - 200, virtualHeight - 100, 200, 100), motorShow)) {
			
			// Steps by 0.1 and wraps to 0.3 once the value goes above 1.0.
			motorFactor += 0.1f;
			
			if(motorFactor > 1.0)
			{
				motorFactor = 0.3f;
			}
			
		}

        // Swaps the whole skin, so it applies to the back button and to the label after it.
        GUI.skin = mBackKey;

        if (GUI.Button(new Rect(0, 18, 401, 111), string.Empty))
        {
            // Sends one last command before loading the "2_select" scene.
            OctopusWrapper.Instance.OctSendPWM(1, 0, 1, 0, 1, 0, 1);
			Application.LoadLevel("2_select");
        }

		GUI.skin.label.fontSize = 128;
		
		if (isBattle > 0 && catchState == 1) {

			// Shows the whole seconds left before the auto shot, e.g. isBattle 3 with catchTime
			// 1.4 shows 2.
			GUI.Label(new Rect(virtualWidth - 150,50,200,200),(isBattle-(int)catchTime).ToString());
			
		}

	}

	/// <summary>
	/// Turns screen pixels, with y from the bottom, into virtual units with y from the top, e.g. y
	/// 0 at height 768 becomes 1536.
	/// </summary>
	Vector2 getInputMapping(Vector2 p)
	{
		if (Screen.height == 640) {
			return new Vector2((2.2f * p.x), (2.2f * (640 - p.y)));
		} else if (Screen.height == 768) {
			return new Vector2((2.0f * p.x), (2.0f * (768 - p.y)));
		} else if (Screen.height == 1536) {
			return new Vector2 (p.x, (1536 - p.y));
		} else if(Screen.width == 1920){
			return new Vector2 ((1.2f * p.x), (1.2f * (1200 - p.y)));
		}
		
		// The fallback scales by 1536/height and flips y, which matches the fallback virtual
		// height of 1536 set in Start.
		return new Vector2((1536.0f/Screen.height * p.x), (1536.0f/Screen.height * (Screen.height - p.y)));
		
	}
}
