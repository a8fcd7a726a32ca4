/*
 * Plays background music and sound effects on two AudioSources from a single instance that
 * survives scene loads. Enum values index the clip arrays and the volume arrays in parallel, so
 * both must follow enum order. The volume that is set is the per-clip value times volFactor.
 */
using UnityEngine;

public class MusicControl : MonoBehaviour {
	public enum eBGM{
		MAIN=0,
	}

	public enum eSE{
		TANK_LAUNCH = 0,
		BEAM,
		EXPLOSION,
		ASSEMBLE,
		PYO,
		SELECT,
		BACK,
	}
	public AudioSource sourceBGM;
	public AudioSource sourceSE;

	public AudioClip[] resBGM;
	public AudioClip[] resSE;

	private float volFactor = 2.0f;

	private float[] volBGM = {0.2f};

	private float[] volSE = {0.2f,0.3f,0.3f,2.0f,0.5f,0.2f,0.2f};


	private float mGlobalVolume = 0.1f;


	void Awake(){
		// A later copy finds more than one instance and destroys its own GameObject, so the first
		// instance is the one kept.
		DontDestroyOnLoad (this);
		if(FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void playBGM(eBGM i,bool loop){

		if (loop) {
			sourceBGM.loop = true;
		} else {
			sourceBGM.loop = false;
		}


		sourceBGM.clip = resBGM [(int)i];

		sourceBGM.volume = volBGM [(int)i] * volFactor;

		sourceBGM.Play ();
	}
	
	public void playSE(eSE i,bool loop){
		
		if (loop) {
			sourceSE.loop = true;
		} else {
			sourceSE.loop = false;
		}
		sourceSE.clip = resSE [(int)i];

		// Example: EXPLOSION is index 2, so 0.3 × 2.0 gives 0.6.
		sourceSE.volume = volSE[(int)i] * volFactor;

		sourceSE.Play ();
	}

	public void stopBGM(){
		sourceBGM.Stop ();
	}

	public void stopSE(){
		sourceSE.Stop ();
	}

}
