/*
 * Slides the save dialog. Start records mDlgTrans's starting world position; HideDialog(true)
 * tweens this object back there over one second, and HideDialog(false) tweens it to the world
 * origin. GetInstance returns only the first instance to wake.
 */
using UnityEngine;

public class SaveDlgControl : MonoBehaviour {
    public Transform mDlgTrans;
    private static Vector3 OrigionLocation;
    static SaveDlgControl sInstance = null;
    public static SaveDlgControl GetInstance () 
    {
        return sInstance;
    }
    void Awake ()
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
        Debug.Log("HideClearDialog " + bHide);
        if(bHide)
        {
            iTween.MoveTo(gameObject,OrigionLocation,1f);
        }
        else
        {
            iTween.MoveTo(gameObject,Vector3.zero,1f);
        }
    }

}
