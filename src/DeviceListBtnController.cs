using UnityEngine;

public class DeviceListBtnController : MonoBehaviour {

   /// <summary>
   /// Each button gets its own name and index through the setters at the bottom; index stays -1 on
   /// buttons that are not list entries, so the connect and press logic skips them.
   /// </summary>
   private string name;
   private int index = -1;
	
	private static DeviceListBtnController sInstance;
	
	/// <summary>
	/// These three static fields hold one pending device switch shared by all buttons: OnClick sets
	/// them and Update consumes them.
	/// </summary>
	private static bool bIsWaitConnect;
	
	private static int iDesireIndex = -1;
	
	private static string sDesireName;
	
	public static DeviceListBtnController GetInstance()
	{
		return sInstance;
	}
	
	// Use this for initialization
	void Awake()
	{
		// Only the first button to wake becomes the instance returned by GetInstance.
		if(null ==  sInstance)
		{
			sInstance = this;
		}
	}
	
	void Start()
	{	
		// Each button's Start clears the shared pending switch.
		bIsWaitConnect = false;
		
		iDesireIndex = -1;
		
		sDesireName = null;
	}
	
	void Update()
	{
		if(bIsWaitConnect)
		{
			// Once the disconnect has finished, the stored device is connected and shown as
			// connecting; the flag is cleared first so this runs once per request.
			if(OctopusWrapper.Instance.GetBTState() == (int)OctEvents.BT_DISCONNECT_DEVICE)
			{
				bIsWaitConnect = false;
				
				if(null != MenuBTController.GetInstance())
				{
					MenuBTController.GetInstance().Connect(sDesireName);
				}
				
				DeviceList.GetInstance().ConnectingAction(iDesireIndex, sDesireName);
			}
		}
	}
	
	void OnClick () 
	{
		Debug.Log("DeviceListBtnController OnClick " + index + " name=" + name);
		
		// Clicks on list entries act only when scanning has stopped or a device is connected or
		// disconnected.
		if(  OctopusWrapper.Instance.GetBTState() == (int)OctEvents.BT_SCAN_STOP || 
			 OctopusWrapper.Instance.GetBTState() == (int)OctEvents.BT_CONNECT_DEVICE ||
			 OctopusWrapper.Instance.GetBTState() == (int)OctEvents.BT_DISCONNECT_DEVICE
		  )
		{
			if(index >= 0 )
			{
				// Clicking the current device does nothing; if another device is current, it is
				// disconnected first and Update connects the new one later.
				if( OctopusWrapper.Instance.pCurrentDevice != name)
				{
					if(null !=  OctopusWrapper.Instance.pCurrentDevice)
					{						
						
						DeviceListBtnController.bIsWaitConnect = true;
						
						DeviceListBtnController.iDesireIndex = index;
						
						DeviceListBtnController.sDesireName = name;
						
						if(null != MenuBTController.GetInstance())
						{	
							MenuBTController.GetInstance().Disconnect();
						}
						
						DeviceList.GetInstance().EnableWaitAnimation(DeviceListBtnController.iDesireIndex);
					}
					else
					{
						if(null != MenuBTController.GetInstance())
						{
							MenuBTController.GetInstance().Connect(name);
						}
	
						DeviceList.GetInstance().ConnectingAction(index, name);
					}
				}
			}
		}
		
		
		// The refresh button is recognised by its GameObject name.
		if(gameObject.name.Equals("RefreshObj"))
		{
			Debug.Log("RefreshObj Pressed");
			DeviceList.GetInstance().RefreshBtnClick();
		}
	}

	void OnPress(bool isPressed)
	{
		Debug.Log("DeviceListBtnController OnPress index=" + index + " name=" + name);
		
		// The list entry's look follows press and release.
		if(index >= 0 )
		{
			DeviceList.GetInstance().ChangeListAttribute(index, isPressed);
		}
	}
   
   public int Index { set { index = value;}}
   
   public string Name { set { name = value; }}
}
