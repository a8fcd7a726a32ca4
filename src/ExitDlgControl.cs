/*
 * Singleton dialog that slides its own GameObject over one second, either to the world origin when
 * HideDialog(false) shows it, or back to the position of mDlgTrans recorded in Start when
 * HideDialog(true) hides it.
 */
using UnityEngine;

public class ExitDlgControl : MonoBehaviour {

	public Transform mDlgTrans;
	private static Vector3 OrigionLocation;

	private static ExitDlgControl sInstance = null;
	public static ExitDlgControl GetInstance()
	{
		return sInstance;
	}
	void Awake()
	{
		if(null == sInstance)
		{
			sInstance = this;
		}
		
	}
	// Use this for initialization
	void Start () {
		OrigionLocation = mDlgTrans.position;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void HideDialog(bool bHide)
	{
		Debug.Log("HideClearDialog "+ bHide);

		if (bHide)
		{
			iTween.MoveTo(gameObject, OrigionLocation, 1f);
		}
		else
		{
			iTween.MoveTo(gameObject, Vector3.zero, 1f);
		}
	}
}
