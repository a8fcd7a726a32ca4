/*
 * Runs a scripted intro as a state machine in which openingState indexes both targets and
 * timePeriod. Each frame the current follower (the eye, the elephant or nothing) is interpolated
 * from targets[state] to targets[state+1] over timePeriod[state] seconds. Some states add effects:
 * a launched laser, the small robot exploding into parts and reassembling, and sounds played
 * through MusicControl. Start must run first, because it caches the assembled part poses that the
 * reassembly returns to.
 */
using UnityEngine;

public class opening : MonoBehaviour {

	private bool assembleSoundPending = true;

	public Transform eye;
	public Transform elephant;
	public Transform smallRobot;
	public Transform[] targets;
	public float[] timePeriod;
	public Transform finalParticle;
	public Transform ball;
	public Transform firePoint;
	public Transform movingPower;
	public Transform robotExpoPoint;
	private int openingState;
	private float openingTime;
	
	private Transform targetObj;

	private GameObject firstLaserObj;
	
	
	private Transform[] gatherObjPart;
	private Vector3[] gatherObjPartPosition;
	private Vector3[] gatherObjPartPositionOri;
	private Quaternion[] gatherObjPartRotation;
	private Quaternion[] gatherObjPartRotationOri;
	
	
	Vector3 eyeExplosionPosition;
	Vector3 robotExplosionPosition;
	
	private MusicControl mControl;

	// Use this for initialization
	void Start () {
		// The eye follows the path first; targetObj later switches to the elephant, then to null,
		// and back to the eye.
		targetObj = eye;
		
		
		
		GameObject musicControlObj = GameObject.Find("MusicControl");
		mControl = (MusicControl)musicControlObj.GetComponent("MusicControl");
		mControl.playBGM( MusicControl.eBGM.MAIN, true );
		
		
		
		// The children's local poses at startup are the assembled layout that state 12 lerps back
		// to, so they are captured before physics can move the parts.
		int childCount = robotExpoPoint.childCount;
		gatherObjPart = new Transform[childCount];
		gatherObjPartPosition = new Vector3[childCount];
		gatherObjPartRotation = new Quaternion[childCount];
		gatherObjPartPositionOri = new Vector3[childCount];
		gatherObjPartRotationOri = new Quaternion[childCount];

		for (int i=0; i<childCount; i++)
		{
			gatherObjPart[i] = robotExpoPoint.GetChild(i);
			gatherObjPartPositionOri[i] = gatherObjPart[i].localPosition;
			gatherObjPartRotationOri[i] = gatherObjPart[i].localRotation;
		}
		robotExpoPoint.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {

		// Every state below targets.Length - 1 needs a timePeriod entry and a following target for
		// the lerp below.
		if (openingState < targets.Length - 1)
		{
			// Zero marks an unstarted clock, so the first frame starts it; transitions later reset
			// it directly.
			if (openingTime == 0)
				openingTime = Time.time;
			
			float timePass = Time.time - openingTime;
			// t is the fraction of this state's period that has elapsed; the Lerp calls clamp it
			// to 1, and t >= 1 advances the state.
			float t = timePass / timePeriod[openingState];
			
			if (openingState == 3)
			{
				// The laser appears after 2 seconds and is launched toward smallRobot at 3
				// seconds; the return skips this frame's lerp and advance check.
				if (timePass > 3f)
				{
					Vector3 vec = smallRobot.position - movingPower.position;
					firstLaserObj.rigidbody.isKinematic = false;
					firstLaserObj.rigidbody.AddForce(vec * 9.75f);
					Destroy(firstLaserObj, 30);
					openingState = 4;
					openingTime = Time.time;
					return;
				}
				else if (timePass>2f)
				{
					firstLaserObj = movingPower.gameObject;
					firstLaserObj.SetActive(true);
				}
			}
			else if (openingState == 4)
			{
				// The follower holds still for half a second, then t is rescaled over the
				// remaining time, e.g. period 2.5 and timePass 1.5 give t = 1.0 / 2.0 = 0.5.
				if (timePass < 0.5f)
					return;
				
				t = (timePass-0.5f) / (timePeriod[openingState]-0.5f);
			}
			else if (openingState == 6)
			{
				// State 6 ends at once: the elephant snaps to targets[7] and follows the path
				// during state 7.
				targetObj = elephant;
				
				openingState = 7;
				openingTime = Time.time;

				Vector3 p = targets[openingState].position;
				Quaternion r = targets[openingState].rotation;
				elephant.position = p;
				elephant.rotation = r;
				targetObj.position = p;
				targetObj.rotation = r;
				
				mControl.playSE( MusicControl.eSE.TANK_LAUNCH, false);

				firstLaserObj.transform.rigidbody.isKinematic = true;
				ParticleEmitter laser1 = firstLaserObj.transform.FindChild("HelixBase").particleEmitter;
				laser1.emit =false;
				return;
			}
			else if(openingState == 7)
			{
				smallRobot.gameObject.SetActive(true);
				if (timePass > 2f)
				{
					ParticleEmitter laser2 = firstLaserObj.transform.FindChild("AcidFlash").particleEmitter;
					laser2.emit =false;
				}
			}
			else if (openingState == 10)
			{
				// State 10 ignores targets: each frame it jitters the eye's local x and y and
				// pushes and spins the robot and its flag, and it always returns before the
				// generic lerp.
				Vector3 tempLocalPos = eye.localPosition;
				
				float cameraR1 = Random.Range (-0.01f, 0.01f)*0.6f;
				float cameraR2 = Random.Range (-0.007f, 0.013f)*0.2f;
				float cameraR3 = Random.Range (0f, 0.005f);
				tempLocalPos.x += cameraR1;
				tempLocalPos.y += cameraR2;
				
				smallRobot.rigidbody.isKinematic = false;
				smallRobot.rigidbody.AddForce(new Vector3(1,-20,1));
				smallRobot.rigidbody.AddTorque(new Vector3(10,10,10));
				
				Transform flag = smallRobot.FindChild("Flag");
				flag.rigidbody.isKinematic = false;
				Quaternion temp = flag.rotation;
				temp.x =0;
				flag.rotation = temp;
				flag.rigidbody.AddTorque(new Vector3(5,5,5));
				
				eye.localPosition = tempLocalPos;
				
				// After 2 seconds the eye and robot go back to the positions saved on entering
				// state 10, the robot is hidden, and each part starts at the laser with a random
				// force whose y part is never negative.
				if (timePass > 2f)
				{
					openingState = 11;
					openingTime = Time.time;
					
					Transform tempTarget = firePoint.FindChild("InnerCore");
					tempTarget.particleEmitter.emit = false;
					
					eye.localPosition = eyeExplosionPosition;
					smallRobot.localPosition = robotExplosionPosition;
					
					mControl.playSE( MusicControl.eSE.PYO, false);
					
					robotExpoPoint.gameObject.SetActive(true);
					smallRobot.gameObject.SetActive(false);
					
					foreach (Transform tempObj in robotExpoPoint)
					{
						if (tempObj.parent == robotExpoPoint)
						{
							tempObj.position = firstLaserObj.transform.position;
							
							tempObj.rigidbody.isKinematic = false;
							tempObj.rigidbody.AddForce(
								Random.Range(-1f,1f)*400,
								Random.Range(0f,1f)*400,
								Random.Range(-1f,1f)*400);
							
							tempObj.rigidbody.AddTorque(
								Random.Range(-1f,1f)*300,
								Random.Range(-1f,1f)*300,
								Random.Range(-1f,1f)*300);
						}
					}
					
					ParticleEmitter laser = firstLaserObj.transform.FindChild("AcidFlash").particleEmitter;
					laser.emit = false;
				}
				else if (timePass > 1)
				{
					// Each frame eye moves halfway back toward eyeExplosionPosition, which eases out the
					// shake during the second second.
					Vector3 midPoint = new Vector3(
						(eye.localPosition.x + eyeExplosionPosition.x)/2,
						(eye.localPosition.y + eyeExplosionPosition.y)/2,
						(eye.localPosition.z + eyeExplosionPosition.z)/2);
					eye.localPosition = midPoint;
				}
				return;
			}
			else if (openingState == 11)
			{
				if (timePass > 3f)
				{
					// With no follower, the eye stays put until state 15 restores it.
					targetObj = null;
					
					for (int i=0; i<robotExpoPoint.childCount; i++)
					{
						Transform expoPart = robotExpoPoint.GetChild(i);
						
						if (expoPart.parent == robotExpoPoint)
						{
							// The scattered pose is where the state 12 reassembly starts;
							// kinematic bodies keep physics from moving parts during that lerp.
							gatherObjPartPosition[i] = expoPart.localPosition;
						}
						
						gatherObjPartRotation[i] = expoPart.localRotation;
						
						expoPart.rigidbody.isKinematic = true;
					}
					
					firstLaserObj.transform.position = robotExpoPoint.position;
					
					ParticleEmitter tempLaserParticle = firstLaserObj.transform.FindChild("AcidFlash").particleEmitter;
					tempLaserParticle.emit = true;
					
					openingTime = Time.time;
					openingState = 12;
				}
				return;
			}
			else if (openingState == 12)
			{
				int childCount = robotExpoPoint.childCount;
				
				// Cubic easing: t = 0.5 gives cal = 0.125, so the parts move slowly at first and
				// snap together near the end.
				float cal = t*t*t;
				
				for (int i=0; i<childCount; i++)
				{
					Transform expoPart = robotExpoPoint.GetChild(i);
					
					if (expoPart.parent == robotExpoPoint)
					{
						expoPart.localPosition = Vector3.Lerp(gatherObjPartPosition[i], gatherObjPartPositionOri[i] , cal);
						expoPart.localRotation = Quaternion.Lerp(gatherObjPartRotation[i], gatherObjPartRotationOri[i] , cal);
					}
				}
				
				// The flag makes the sound play once only.
				if (assembleSoundPending && timePass > 3.5f)
				{
					mControl.playSE( MusicControl.eSE.ASSEMBLE, false);
					assembleSoundPending = false;
				}
			}
			else if (openingState == 13)
			{
				// Both emitters are switched off on every frame of state 13.
				ParticleEmitter tempTarget = firePoint.FindChild("OuterCore").particleEmitter;
				tempTarget.emit = false;
				
				ParticleEmitter laser = firstLaserObj.transform.FindChild("AcidFlash").particleEmitter;
				laser.emit = false;
			}
			else if (openingState == 14)
			{
				// State 14 ends on its first frame, so its timePeriod entry is never used.
				openingTime = Time.time;
				openingState = 15;
				return;
			}
			else if (openingState == 15)
			{
				if (timePass>0.5f)
				{
					targetObj = eye;
					openingState = 16;
					openingTime = Time.time;
					return;
				}
			}
			else if (openingState == 17)
			{
				if (timePass > 2f)
				{
					ball.gameObject.SetActive(false);
				}
			}
			
			
			if (targetObj != null)
			{
				targetObj.position = Vector3.Lerp(targets[openingState].position, targets[openingState+1].position, t);
				targetObj.rotation = Quaternion.Lerp(targets[openingState].rotation, targets[openingState+1].rotation, t);
			}
			
			// Entering state 10 saves the positions that the shake later restores; entering state
			// 18 hides the elephant and the parts.
			if (t >= 1)
			{
				openingState++;
				
				openingTime = Time.time;
				
				if (openingState == 10)
				{
					// explode
					mControl.playSE( MusicControl.eSE.EXPLOSION, false);
					
					eyeExplosionPosition = eye.localPosition;
					robotExplosionPosition = smallRobot.localPosition;
				}
				else if (openingState == 18)
				{
					elephant.gameObject.SetActive(false);
					robotExpoPoint.gameObject.SetActive(false);
				}
			}
		}
	}
}
