/*
 * Drives the Bluetooth status icon and the scan/connect flow that fills DeviceList. It calls into
 * OctopusWrapper and reacts to its RunScanAction and RunConnectionAction events. Timer callbacks
 * run off the main thread, so they only set static flags (bIsScaned, bIsConnectOKHide, bBlink),
 * and Update reads those each frame to change UI objects. While no device is connected, a
 * self-rearming 500 ms timer flips bBlink so the icon alternates. Once OctopusWrapper reports a
 * current device, Update disposes that timer under BTBlinkLock and shows the connected artwork.
 */
using UnityEngine;
using System.Threading;
using System;

public class MenuBTController : MonoBehaviour {
	public UISprite BTStatusIcon;

	static System.Threading.Timer BTBlinkTimer;
	private static bool bBlink = true;
	private static bool bIsScaned = false;
	private static bool bIsConnectOKHide = false;
	/// <summary>
	/// Shared by Update and BTBlinkTimerCbk so that disposing and re-arming BTBlinkTimer cannot
	/// interleave.
	/// </summary>
	private static readonly object BTBlinkLock = new object();

	private static System.Threading.Timer ScanTimer;



	//Hide device list after connected successfully timer
	private static System.Threading.Timer ConnectOKHideListTimer;


	//Singleton
	private static MenuBTController sInstance = null;
	
	//Get singleton
	public static MenuBTController GetInstance(){
		return sInstance;
	}

	// Use this for initialization
	void Awake () {

		//Singleton
		if (null == sInstance) {
			// Only the first instance registers; later ones leave sInstance unchanged.
			sInstance = this;
		}

	}

	void Start(){

		bIsScaned = false;
		OctopusWrapper.Instance.OctInit();
	}
	
	// Update is called once per frame
	void Update () {
		if(bIsScaned){
            PopList();
		}

		// Set by ConnectOKHideListTimeCBK on the timer thread; the list is hidden here.
		if(bIsConnectOKHide){
			bIsConnectOKHide = false;
			DeviceList.GetInstance().HideDeviceList();
		}

		if(OctopusWrapper.Instance.pCurrentDevice != null){
			//Kill BTBlinkTimer
			lock(BTBlinkLock){
				if(BTBlinkTimer != null)
				{
					BTBlinkTimer.Dispose();
					BTBlinkTimer = null;		    
				}
			}

			if(ProgrammingPlayControl.GetInstance().BIsPlaying){
				BTStatusIcon.spriteName = "program_BLE_connect_press";
			} else {
				BTStatusIcon.spriteName = "program_BLE_connect";
			}
						
		} else {

			// While playing or awaiting consent, the icon is held pressed and no blink timer is
			// started. A timer already running keeps toggling bBlink.
			if(ProgrammingPlayControl.GetInstance().BIsPlaying
				|| ProgrammingControl.GetInstance().GetWaitUserConsent())
			{
				BTStatusIcon.spriteName = "program_BLE_press";
				return;
			}
			
			if (BTBlinkTimer == null)
			{
				BTBlink();
			}
			
			if (bBlink){
				BTStatusIcon.spriteName = "program_BLE_press";
			} else {
				BTStatusIcon.spriteName = "program_BLE";
			}

		}

	}

	public void ScanBtnPress(){
		Debug.Log("ScanBtnPress status=" + OctopusWrapper.Instance.GetBTState());
        // A scan only starts from the powered-on, scan-stopped, connect or disconnect states; in
        // any other state the press is ignored.
        if(OctopusWrapper.Instance.GetBTState() == (int)OctEvents.BT_POWERED_ON
            || OctopusWrapper.Instance.GetBTState() == (int)OctEvents.BT_SCAN_STOP
            || OctopusWrapper.Instance.GetBTState() == (int)OctEvents.BT_CONNECT_DEVICE
            || OctopusWrapper.Instance.GetBTState() == (int)OctEvents.BT_DISCONNECT_DEVICE)
        {
            //Clear device list
            DeviceList.GetInstance().ClearDeviceList();
            OctopusWrapper.Instance.OctClearAllDevice();
            DeviceList.GetInstance().EnableNoDeviceFoundLabel(false);

			Debug.Log("bIsHide=" + DeviceList.GetInstance().GetDevicListInfo());
			if(DeviceList.GetInstance().GetDevicListInfo()){
				DeviceList.GetInstance().PopBlankDeviceList();
            }

            // ScanActionCBK removes itself when it fires, so each scan adds one handler and
            // receives one callback.
            OctopusWrapper.RunScanAction += new OctopusWrapper.ScanAction(ScanActionCBK);
			float fScanTimer = 2;
            OctopusWrapper.Instance.OctScan(fScanTimer);

			if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor){
				Debug.Log("Set Scan timeout cbk");
				// The float is cast before multiplying, so 2 seconds gives a one-shot 2200 ms
				// timer. Its callback sets bIsScaned, and the next Update then pops the list; this
				// timer exists only in the editor.
				ScanTimer = new Timer(new TimerCallback(ScanCBK), this, (int)fScanTimer * 1100, 0);
			}
		}
	}

    private void ScanActionCBK()
    {
        Debug.Log("ScanActionCBK");
        // Removing a newly created delegate works because delegates compare equal by target and
        // method.
        OctopusWrapper.RunScanAction -= new OctopusWrapper.ScanAction(ScanActionCBK);
        DeviceList.GetInstance().PopDeviceList();
    }


	private static void ScanCBK(System.Object Obj){
		Debug.Log("ScanCBK");
		bIsScaned = true;
		ScanTimer.Dispose();
	}


	public void SetBTConnectedIcon(){
		Debug.Log("SetBTConnectedIcon");
		BTStatusIcon.spriteName = "RC_bluetooth_connected";
	}

	public void Connect(string sName){
		Debug.Log ("Connect status=" + OctopusWrapper.Instance.GetBTState());
		if(sName == null){
			Debug.Log("Connect ignore: NULL name");
		}else{
			// Nothing is subscribed or connected unless a scan has stopped or a device was
			// disconnected.
			if(OctopusWrapper.Instance.GetBTState() == (int)OctEvents.BT_SCAN_STOP
            || OctopusWrapper.Instance.GetBTState() == (int)OctEvents.BT_DISCONNECT_DEVICE)
            {                
                OctopusWrapper.RunConnectionAction += new OctopusWrapper.ConnectionAction(ConnectionActionCBK);
                OctopusWrapper.Instance.OctConnect(sName);
            }
        }

	}


    public void Disconnect()
    {
        Debug.Log("Disconnect status=" + OctopusWrapper.Instance.GetBTState());
		if(OctopusWrapper.Instance.pCurrentDevice != null){
            OctopusWrapper.RunConnectionAction += new OctopusWrapper.ConnectionAction(ConnectionActionCBK);
            OctopusWrapper.Instance.OctDisconnect();
		}
	}




	private void ConnectionActionCBK(bool bShow){
		Debug.Log("ConnectionActionCBK " + bShow);
        OctopusWrapper.RunConnectionAction -= new OctopusWrapper.ConnectionAction(ConnectionActionCBK);
		// On true, the handler is added back so later connection events still reach it. The
		// selected row's connecting animation stops, and a one-shot 1000 ms timer arms the list
		// hide.
		if(bShow){
            OctopusWrapper.RunConnectionAction += new OctopusWrapper.ConnectionAction(ConnectionActionCBK);
			SetBTConnectedIcon();

			DeviceList.GetInstance().EnableConnectingAnimation(false,DeviceList.GetInstance().iPrevSelectIndex);
			DeviceList.GetInstance().EnableCheckedIcon(true,DeviceList.GetInstance().iPrevSelectIndex);

            float fConnectOKHideListTimer = 1;
			ConnectOKHideListTimer = new Timer(new TimerCallback(ConnectOKHideListTimeCBK), this, (int)fConnectOKHideListTimer * 1000, 0);
		}

		// This runs for both values of bShow, so false clears the checked icon on the previously
		// selected row.
		DeviceList.GetInstance().SetTitle();
		DeviceList.GetInstance().EnableCheckedIcon(bShow,DeviceList.GetInstance().iPrevSelectIndex);
	}


    private static void ConnectOKHideListTimeCBK(System.Object Obj)
	{
		Debug.Log("ConnectOKHideListTimeCBK");
		ConnectOKHideListTimer.Dispose();
		bIsConnectOKHide = true;
	}



	private void PopList(){
		Debug.Log("PopList");
		bIsScaned = false;
		DeviceList.GetInstance().PopDeviceList();
	}



	void BTBlink()
	{
		BTBlinkTimer = new Timer(new TimerCallback(BTBlinkTimerCbk), this, 500, 0);
	}
	
	private static void BTBlinkTimerCbk(System.Object Obj)
	{	
		lock(BTBlinkLock){
			// Update may have killed the timer after this callback started.
			if(BTBlinkTimer == null) return;
			BTBlinkTimer.Dispose();
			bBlink = !bBlink;
			// Re-arms with the same state object, scheduling the next 500 ms tick.
			BTBlinkTimer = new Timer(new TimerCallback(BTBlinkTimerCbk), Obj, 500, 0);
		}
	}

	void OnClick(){
		// A true result from GetDevicListInfo starts a scan; otherwise the click hides the device
		// list.
		if(DeviceList.GetInstance().GetDevicListInfo()){
			ScanBtnPress();
		} else {
			DeviceList.GetInstance().HideDeviceList();
		}
	}

}
