using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pop-up list of Bluetooth devices. Timer callbacks run on a thread-pool thread, so they only set
/// static flags, and Update acts on those flags on the main thread.
/// </summary>
public class DeviceList : MonoBehaviour {
	public GameObject ScrollBarObj;
	public GameObject mDevicePrefab;	
	public GameObject mScrollViewPrefab;
	
	public Transform mPopLocation;
	public static System.Threading.Timer ConnectTimer;
	public static System.Threading.Timer DisConnectTimer;
	private static System.Threading.Timer HideListMoveTimer;
	
	private static float YOrigin;
	static bool bIsHide;
	static bool bIsConnectTimeout;
	static bool bIsConnecting;
	static bool bIsDisconnectTimeout;
	static bool bIsDisconnecting;
	private GameObject mScrollViewObj;
	public int iPrevSelectIndex = -1;
	List<string> sDeviceCollect;
	
	private static DeviceList sInstance = null;
	public static DeviceList GetInstance()
	{
		return sInstance;	
	}
	void Awake() 
	{
		if(null == sInstance)//make sure there is only one instance of this object
		{
			sInstance = this;					
		}
	}

	// Use this for initialization
	void Start () {
		Debug.Log("DeviceList Start");
		// Y position of the list when hidden, used by HideDeviceList to slide it back.
		YOrigin = gameObject.transform.position.y;
		bIsHide = true;
		bIsConnectTimeout = false;
		bIsConnecting = false;
		bIsDisconnectTimeout = false;
		bIsDisconnecting = false;
		sDeviceCollect = null;
		
		// The prefab is instantiated and then re-parented under "scroll view" by AddChild, which
		// makes a further "(Clone)" copy. That copy is found by name, and the temporary object is
		// destroyed.
		GameObject NewScrollViewObj = (GameObject)Instantiate(mScrollViewPrefab);
		NewScrollViewObj.name = "SrollViewObj";
		
		GameObject ScrollViewObj = GameObject.Find("scroll view");
		if(null == ScrollViewObj)
		{
			Debug.Log("null=mscroll_viewObj  error return");
			return;	
		}
		
		NGUITools.AddChild(ScrollViewObj,NewScrollViewObj);
		mScrollViewObj = GameObject.Find(NewScrollViewObj.name + "(Clone)");
		if(null == mScrollViewObj)
		{
			Debug.Log("null=mScrollViewObj  error return");
			return;	
		}
		Destroy(NewScrollViewObj);
		
		EnableNoDeviceFoundLabel(false);
		SetTitle();//reset title if necessary
	}
	
	// Update is called once per frame
	void Update () {
		// Handles the timeout flag raised by ConnectTimeoutCBK on the timer thread.
		if(bIsConnectTimeout)//connection with device timeout, hide the animation. display default icon
		{
			bIsConnectTimeout = false;
			EnableConnectingAnimation(false, iPrevSelectIndex);
			
			SetTitle();
		}
		
		if(bIsDisconnectTimeout)//connection with device timeout, hide the animation. display default icon
		{
			bIsDisconnectTimeout = false;
			EnableConnectingAnimation(false, iPrevSelectIndex);
		}
		
		if(Application.platform == RuntimePlatform.OSXEditor
		|| Application.platform == RuntimePlatform.WindowsEditor)
		{
			// In the editor, connection is polled here. The connected state together with a
			// current device ends the wait.
			if(bIsConnecting && OctopusWrapper.Instance.GetBTState() == (int)OctEvents.BT_CONNECT_DEVICE && (OctopusWrapper.Instance.pCurrentDevice != null))
			{
				bIsConnecting = false;
				if(ConnectTimer != null)
				{
		   	    	ConnectTimer.Dispose();
				}
				EnableConnectingAnimation(false, iPrevSelectIndex);
				
				EnableCheckedIcon(true, iPrevSelectIndex);
				
				SetTitle();
				//set the connected device name in the banner buuton label , update banner image and label font color
			}
			
		}
	}
	

	public bool GetDevicListInfo()
	{
		
		return bIsHide;
		
	}

	/// <summary>
	/// Shows the list with only the searching animation, before any results arrive. The x position
	/// is snapped first so the tween moves only vertically.
	/// </summary>
	public void PopBlankDeviceList()
	{
		Debug.Log("PopBlankDeviceList" + mPopLocation.transform.localPosition);
		bIsHide = false;
		EnableSearchingAnimation(true);
		gameObject.transform.position = new Vector3(mPopLocation.position.x, gameObject.transform.position.y);//set device list  x location which alighn with handle bar x location
		
		Vector3 Location = new Vector3(mPopLocation.position.x,mPopLocation.position.y, 0);
		
		iTween.MoveTo(gameObject,Location,1.0f);//pop the device list up to the center.
		
	}
	
	public void PopDeviceList()
	{
		Debug.Log("PopDeviceList");
		
		EnableSearchingAnimation(false);
		EnableNoDeviceFoundLabel(false);
		SetTitle();
		
		ScrollBarObj.SetActive(true);
		
		
		// A null or empty result shows the no-device label, except in the editor, where sample
		// names are listed.
		sDeviceCollect = OctopusWrapper.Instance.GetSearchedDeviceList();
		
		int iDevCount = 0;
		
		if(sDeviceCollect != null)
		{
		    iDevCount = sDeviceCollect.Count;
		}
		
		if(sDeviceCollect == null || iDevCount == 0)
		{//nothing found, popup no device dialog
			
			EnableNoDeviceFoundLabel(true);
			

			if(Application.platform != RuntimePlatform.OSXEditor
		    && Application.platform != RuntimePlatform.WindowsEditor)//if it is simulation environment, popup some dummy devices for demenstration purpose
			{//if it is not simulation environment, just return 
				
			}else	//simulation environment, add some dummy data
			{//add some Dummy Data for test
				EnableNoDeviceFoundLabel(false);
				UIGrid mGrid = mScrollViewObj.GetComponent<UIGrid>();
				sDeviceCollect = new List<string>(new string[] {"G4-111111", "G4-222222","G4-333", "G4-444", "G4-5555", "G4-66"});//becasue if the device is connected
				//the first string will brencome the current connected device, which is already added.
				Debug.Log("sDeviceCollect count=" + sDeviceCollect.Count);
				
				string[] tmp = sDeviceCollect.ToArray();
				
				for(int i = 0; i < sDeviceCollect.Count;i++)
				{// add devices dynamically, also add device list item button interaction dynamicaly
					
				                                         	
					// The connected device is left out, so item indexes can have gaps.
					if(tmp[i] != OctopusWrapper.Instance.pCurrentDevice)
					{//don't add the device if it is in connected state already
						GameObject mListObj = (GameObject)Instantiate(mDevicePrefab);
						mListObj.name = "device" + i;
						UILabel mLabel = mListObj.GetComponentInChildren<UILabel>();
						if(null == mLabel)
						{
							Debug.Log("null=mDevObj mLabel");
						}else
						{
								mLabel.text = tmp[i];
								mLabel.color = Color.white;
								Debug.Log("mLabel.text= " + mLabel.text);
						}
						
						EnableConnectingAnimation(false, i);
						EnableCheckedIcon(false,i);
					
						NGUITools.AddChild(mScrollViewObj,mListObj);
						// AddChild makes a copy named with "(Clone)", so the button is looked up
						// on that copy.
						GameObject mBtnObj = GameObject.Find(mListObj.name + "(Clone)");
						if(null == mBtnObj)
						{
							Debug.Log("null=mBtnObj");
						}else
						{
							DeviceListBtnController mListBtn = mBtnObj.GetComponentInChildren<DeviceListBtnController>();
							if(null == mListBtn)
							{
								Debug.Log("null=ListBtn");
							}else
							{
								mListBtn.Index = i;
								mListBtn.Name = tmp[i];
							}
						}
						
						// Only the template instance is destroyed; the child added under the
						// scroll view stays.
						Destroy(mListObj);//remove the instance from script in order to reuse it later
					
						if(null == mGrid)
							{
								Debug.Log("null=mGrid");
							}else
							{
								mGrid.repositionNow = true;
								mGrid.Reposition();
							}
					}
				
				}
			
			
			
			}
			
			
		}else
		{
				EnableNoDeviceFoundLabel(false);
				UIGrid mGrid = mScrollViewObj.GetComponent<UIGrid>();
				Debug.Log("sDeviceCollect count=" + sDeviceCollect.Count);
				
				string[] tmp = sDeviceCollect.ToArray();
				
				for(int i = 0; i < sDeviceCollect.Count;i++)
				{// add devices dynamically, also add device list item button interaction dynamicaly
					
					GameObject mListObj = (GameObject)Instantiate(mDevicePrefab);
					mListObj.name = "device" + i;
					UILabel mLabel = mListObj.GetComponentInChildren<UILabel>();
					if(null == mLabel)
					{
						Debug.Log("null=mDevObj mLabel");
					}else
					{
						mLabel.text = tmp[i];
						mLabel.color = Color.white;
						Debug.Log("mLabel.text= " + mLabel.text);
					}
					
					EnableConnectingAnimation(false, i);
					
					EnableCheckedIcon(false, i);
					 
					GameObject ret = NGUITools.AddChild(mScrollViewObj,mListObj);
					
					if(null == ret)
					{
						Debug.Log("null=mBtnObj");
					}else
					{
						DeviceListBtnController mListBtn = ret.GetComponentInChildren<DeviceListBtnController>();
						if(null == mListBtn)
						{
							Debug.Log("null=ListBtn");
						}else
						{
							// Here every device gets a row, but the connected one keeps its
							// default Index and Name.
							if(tmp[i] != OctopusWrapper.Instance.pCurrentDevice)
							{//don't add the newly found device if its in connected state already
								mListBtn.Index = i;
								mListBtn.Name = tmp[i];
							}
							
						}
					}
						Destroy(mListObj);
						
					if(null == mGrid)//after add new element to the scollview gridder, recalc position
						{
							Debug.Log("null=mGrid");
						}else
						{
							mGrid.repositionNow = true;
							mGrid.Reposition();
						}
				}
			
			
		}
		
		
	}
	
	public void HideDeviceList()//hide the device list 
	{
		
		Debug.Log("HideDeviceList");
		Vector3 Location = new Vector3(gameObject.transform.position.x ,YOrigin);//YOrigin is the y location of the menu bar
		// Hidden state is set only when the tween completes, so GetDevicListInfo reports it as
		// shown while the list slides back.
		iTween.MoveTo(gameObject, iTween.Hash("time",0.3f, "position", Location,"onComplete","MoveCompleteCBK","onCompleteTarget",gameObject));
		//this moveTo will shrink the dev list back to the same place of the menu bar.
				
	
	}
	private void MoveCompleteCBK()
	{
		Debug.Log("MoveCompleteCBK");
		bIsHide = true;
	}
	
	private void HideListMoveCBK(System.Object Obj)
	{
		
		Debug.Log("HideListMoveCBK");
			HideListMoveTimer.Dispose();
		bIsHide = true;
	}
	
	public void ConnectingAction(int iIndex, string sName)
	{
		
		bIsConnecting = true;
		iPrevSelectIndex = iIndex;
		EnableConnectingAnimation(true,iPrevSelectIndex);
		if(Application.platform == RuntimePlatform.OSXEditor
		|| Application.platform == RuntimePlatform.WindowsEditor){
	//register a timer to handle connect timeout,in case connect to device failed, use timer 
		float fWaitConnectTimeout = 5.0f;//waiting connect time out 5 seconds
		// A timer still waiting for an earlier selection is released here, so its callback cannot
		// dispose the new one.
		if(ConnectTimer != null)
		{
			ConnectTimer.Dispose();
		}
		// Editor only, a single 5000 ms shot with a period of 0, so it never repeats.
		ConnectTimer = new System.Threading.Timer(new System.Threading.TimerCallback(ConnectTimeoutCBK), this, (int)fWaitConnectTimeout * 1000, 0);
		}
	}
	
	
	
	public void DisconnectingAction(int iDesiredIndex)
	{
		Debug.Log("DisconnectingAction  " + iPrevSelectIndex);
		//set the previous selected device connected icon to connecting animation
		EnableConnectingAnimation(true,iPrevSelectIndex);
		if(Application.platform == RuntimePlatform.OSXEditor
		|| Application.platform == RuntimePlatform.WindowsEditor){
	//register a timer to handle disconnect timeout,in case disconnect to device failed, use timer 
		float fWaitDisconnectTimeout = 5.0f;//waiting  disconnect out 5 seconds
		// Editor only, a single 5000 ms shot.
		DisConnectTimer = new System.Threading.Timer(new System.Threading.TimerCallback(DisConnectTimeoutCBK), this, (int)fWaitDisconnectTimeout * 1000, 0);
		}
	}
	
	/// <summary>
	/// Runs on a timer thread, so it only raises a flag and leaves the UI to Update.
	/// </summary>
	private static void ConnectTimeoutCBK(System.Object Obj)
	{
		
		ConnectTimer.Dispose();
		Debug.Log("ConnectTimeoutCBK");
		bIsConnectTimeout = true;
	}
	
	private static void DisConnectTimeoutCBK(System.Object Obj)
	{
		
		DisConnectTimer.Dispose();
		Debug.Log("DisConnectTimeoutCBK");
		bIsDisconnectTimeout = true;
	}
	
	public void EnableSearchingAnimation(bool bShow)
	{
		
		Debug.Log("EnableSearchingAnimation " + bShow);
		
		string sDevName;
		if(bShow)
		{
			sDevName = "searchingAnimationObj";
		}else
		{
			sDevName = "searchingAnimationChildObj";
		}
		
		GameObject mDevObj = GameObject.Find(sDevName);
		if(null == mDevObj)
		{
			Debug.Log("null = mDevObj");
		}else
		{
			NGUITools.SetActive(mDevObj,bShow);
		}
	}
	public void EnableConnectingAnimation(bool bShow, int iIndex)
	{
		
		Debug.Log("EnableConnectingAnimation show:" + bShow + "  index: " + iIndex);
		
		string sDevName;
		if(bShow)
		{
			
		// Rows are found by path "device<i>(Clone)/...", so row names must keep this format.
		sDevName = "device" + iIndex.ToString() + "(Clone)" + "/" + "connectingAnimationObj";
		}else
		{
		sDevName = "device" + iIndex.ToString() + "(Clone)" + "/" + "connectingAnimationObj/AnimationObj";
		}
		Debug.Log("sdevname= " + sDevName);
		GameObject mDevObj = GameObject.Find(sDevName);
		if(null == mDevObj)
		{
			Debug.Log("null=mDevObj");
		}else
		{
			NGUITools.SetActive(mDevObj,bShow);
		}
		
	}
	 
	public void EnableCheckedIcon(bool bShow, int iIndex)
	{
		
		Debug.Log("EnableCheckedIcon show:" + bShow + "  index: " + iIndex);
		
		string sDevName;
		if(bShow)
		{
			
		sDevName = "device" + iIndex.ToString() + "(Clone)" + "/" + "checkedObj";
		}else
		{
		sDevName = "checkedChildObj";	
		}
		Debug.Log("sdevname= " + sDevName);
		GameObject mDevObj = GameObject.Find(sDevName);
		if(null == mDevObj)
		{
			Debug.Log("null=mDevObj");
		}else
		{//only shown, when the user choose one device
			NGUITools.SetActive(mDevObj,bShow);
		}
		
	}
	
	public void EnableWaitAnimation(int iDesiredIndex)
	{
		Debug.Log("EnableWaitAnimation index=" + iDesiredIndex);
		EnableCheckedIcon(false, iPrevSelectIndex);
		
		string sDevName = "device" + iDesiredIndex.ToString() + "(Clone)" + "/" + "connectingAnimationObj";
		GameObject mDevObj = GameObject.Find(sDevName);
		if(null == mDevObj)
		{
			Debug.Log("null=mDevObj");
		}else
		{
			NGUITools.SetActiveChildren(mDevObj,true);//set animation to shown
		}	
		
	}
	
	public void RefreshBtnClick()
	{
		Debug.Log("RefreshBtnClick");
				
		EnableSearchingAnimation(true);//show refreshing indicator
		ClearDeviceList();
		 if(null !=MenuBTController.GetInstance())
		 {
		MenuBTController.GetInstance().ScanBtnPress();
		 }
	}
	
	public void ClearDeviceList()
	{
		Debug.Log("ClearDeviceList");
		ScrollBarObj.SetActive(false);
		
			if(null == mScrollViewObj)
			{
				Debug.Log("null=mscrollviewObj");
			}else
			{
				if(sDeviceCollect != null)//clear the device list item
				{
					// Rows are deleted by index 0..Count-1, which matches the names given in
					// PopDeviceList.
					for(int i = 0; i < sDeviceCollect.Count;i++)
					{
						string ListItem = "device" + i.ToString() + "(Clone)";
						Debug.Log("delete: " + ListItem);
						GameObject ListObj = GameObject.Find(ListItem);
						
						if(null != ListObj)
						{
							Destroy(ListObj);
							
						}
					}
				
				 // The list is emptied in place, so the next PopDeviceList reads it again from the
				 // wrapper.
				 sDeviceCollect.RemoveRange(0,sDeviceCollect.Count);
				}
			}
	}
	
	public void EnableNoDeviceFoundLabel(bool bShow)
	{
		
		Debug.Log("EnableNoDeviceFoundLabel " + bShow);
		string sDevName;
		if(bShow)
		{
			sDevName = "DevBGLabelObj";
		}else
		{
			sDevName = "BGLabel";
		}
		
		GameObject mDevObj = GameObject.Find(sDevName);
		if(null == mDevObj)
		{
			Debug.Log("null = mDevObj");
		}else
		{
			NGUITools.SetActive(mDevObj,bShow);
		}
	}
	
	public void ChecClickLocationAndHideList(Vector3 vect)//if the mouse click on the deviceList and hide the deviceList
	{
		Debug.Log("ChecClickLocationAndHideList");
		Debug.Log("pos=" + vect.ToString());
		// Screen-space bounds of the list in pixels. A click outside them only logs and does not
		// hide the list.
		int iX_Min = 220;
		int iX_Max = 460;
		
		int iY_Min = 70;
		int iY_Max = 425;
		
		
		if((vect.x < iX_Min) || (vect.x > iX_Max)) 
		{
			Debug.Log("dummy hide");
		}else if((vect.y < iY_Min) || (vect.y > iY_Max))
		{
			Debug.Log("dummy hide");
		}
				
	}
	
	/// <summary>
	/// Shows the connected device name in yellow, or a prompt when none is connected and the check
	/// icon is hidden.
	/// </summary>
	public void SetTitle()//search for device list title object and set its text to current device name
	{
		Debug.Log("SetTitle");
		GameObject mTitle = GameObject.Find("Title");
		if(null != mTitle)
		{
			UISprite mCheckedIcon = mTitle.GetComponentInChildren<UISprite>();
			UILabel mTitleLabel = mTitle.GetComponentInChildren<UILabel>();
			
			if(null != mTitleLabel)
			{
				if(OctopusWrapper.Instance.pCurrentDevice != null)
				{
					if(null != MenuBTController.GetInstance())
					{
						MenuBTController.GetInstance().SetBTConnectedIcon();
					
					}
					
					mTitleLabel.text = OctopusWrapper.Instance.pCurrentDevice;
					mTitleLabel.color = Color.yellow;
					
				}else
				{
					mTitleLabel.text = "Choose a Device";
					mTitleLabel.color = Color.yellow;
					if(null != mCheckedIcon)
					{
						NGUITools.SetActive(mCheckedIcon.transform.gameObject, false);
					
					}else{
						Debug.Log("null = mCheckedIcon");
					}
				}
			}else
			{
				Debug.Log("null = mTitleLabel");	
			}
		}else
		{
			Debug.Log("null = mTitleObj");
		}
		
	}
	
	public void ChangeListAttribute(int iIndex,  bool bIsPressed)//change attribute based on the situation.
	{
		string sDevName = "device" + iIndex.ToString() + "(Clone)";
		
		GameObject mListObj = GameObject.Find(sDevName);
		if(null != mListObj)
		{
			UISprite mListBtn = mListObj.GetComponentInChildren<UISprite>();
			if(null != mListBtn)
			{
				if(bIsPressed)
				{
					// The pressed state uses the "list" sprite with black text, and the released
					// state uses "list_press" with white text.
					mListBtn.spriteName = "list";
					
				}else
				{
					mListBtn.spriteName = "list_press";
					
				}
				
			}else
			{
				Debug.Log("null=mSprite");
			}
			
			UILabel mLabel = mListObj.GetComponentInChildren<UILabel>();
			if(null == mLabel)
			{
				Debug.Log("null=mDevObj mLabel");
			}else
			{
				if(bIsPressed)
				{
					mLabel.color = Color.black;
				}else
				{
					mLabel.color = Color.white;
				}
			}
		}else
		{
			Debug.Log("null = mListObj");
		}
		
	}
	
	/// <summary>
	/// An empty handler that lets drags reach this object without acting on them.
	/// </summary>
	void OnDrag (Vector2 delta)
	{
		Debug.Log("DeviceList OnDrag");
		//do nothing, just need status name
		
	}
	

	
	void Drop()
	{
		Debug.Log("DeviceList OnDrag");
	}
}
