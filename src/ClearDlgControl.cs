using UnityEngine;

/// <summary>
/// Singleton that slides the clear confirmation dialog on and off screen.
/// </summary>
public class ClearDlgControl : MonoBehaviour {
	
	public Transform mClearDlgTrans;
	
	// singleton implement
	private static ClearDlgControl sInstance = null;
	public static ClearDlgControl GetInstance()
	{
		return sInstance;	
	}
	
	static Vector3 OrigionLocation;
	void Awake() 
	{
		// Only the first instance is kept; later ones are not destroyed, so they still run.
		if(null == sInstance)//make sure there is only one instance of this object
		{
			sInstance = this;					
		}
	}
	
	
	// Use this for initialization
	void Start () {
		// The hidden position is taken at start, so the dialog must begin off screen.
		OrigionLocation = mClearDlgTrans.position;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void HideDialog(bool bHide)
	{
		Debug.Log("HideClearDialog " + bHide);
		if(bHide)
		{
			iTween.MoveTo(gameObject,OrigionLocation,1.0f);					
		}else
		{
			// Shown means moved to the world origin over one second.
			iTween.MoveTo(gameObject,Vector3.zero,1.0f);
		}
		
	}
}
