// Stand-in for the robot's Bluetooth SDK wrapper (OctopusWrapper, OctEvents). Robots "in range" are
// names the host adds with AddRobot. A scan finds them, ends after its seconds in BT_SCAN_STOP and
// raises RunScanAction; connecting succeeds only to a robot in range. Events are raised from the
// frame loop a little later, never inside the call. The connected robot prints each PWM frame it
// receives and keeps them in Received.
using System.Collections.Generic;
using UnityEngine;

public enum OctEvents
{
	BT_POWERED_ON = 0,
	BT_SCAN_STOP = 1,
	BT_CONNECT_DEVICE = 2,
	BT_DISCONNECT_DEVICE = 3
}

public class OctopusWrapper
{
	// States of the stand-in that the SDK's event list has no name for.
	const int BT_SCANNING = 4;
	const int BT_CONNECTING = 5;
	const int BT_DISCONNECTING = 6;

	// Seconds the stand-in robot takes to answer a connect or a disconnect, and to be found.
	public const float AnswerTime = 0.3f;

	public delegate void ScanAction();
	public delegate void ConnectionAction(bool bConnected);

	public static event ScanAction RunScanAction;
	public static event ConnectionAction RunConnectionAction;

	static OctopusWrapper sInstance = new OctopusWrapper();
	public static OctopusWrapper Instance { get { return sInstance; } }

	static readonly List<string> sInRange = new List<string>();

	public string pCurrentDevice;
	public readonly List<int[]> Received = new List<int[]>();

	int mState = (int)OctEvents.BT_POWERED_ON;
	int mScanId;
	readonly List<string> mFound = new List<string>();

	// A robot comes in range (the host's part).
	public static void AddRobot(string name)
	{
		lock (sInRange) { if (!sInRange.Contains(name)) sInRange.Add(name); }
	}

	internal static void Reset()
	{
		lock (sInRange) sInRange.Clear();
		sInstance = new OctopusWrapper();
		RunScanAction = null;
		RunConnectionAction = null;
	}

	static bool InRange(string name) { lock (sInRange) return sInRange.Contains(name); }

	public void OctInit()
	{
	}

	public int GetBTState() { return mState; }

	public List<string> GetSearchedDeviceList() { return mFound; }

	public void OctClearAllDevice() { mFound.Clear(); }

	public void OctScan(float seconds)
	{
		Debug.Log("BT: scan " + seconds + " s");
		mState = BT_SCANNING;
		int scan = ++mScanId;
		Player.Later(AnswerTime, () =>
		{
			if (scan != mScanId) return;
			lock (sInRange)
			{
				foreach (string name in sInRange)
				{
					if (!mFound.Contains(name)) mFound.Add(name);
				}
			}
		});
		Player.Later(seconds, () =>
		{
			if (scan != mScanId) return;
			mState = (int)OctEvents.BT_SCAN_STOP;
			Debug.Log("BT: scan stopped, found " + mFound.Count);
			if (RunScanAction != null) RunScanAction();
		});
	}

	public void OctConnect(string name)
	{
		Debug.Log("BT: connect " + name);
		mScanId++;
		mState = BT_CONNECTING;
		Player.Later(AnswerTime, () =>
		{
			bool ok = InRange(name);
			if (ok) pCurrentDevice = name;
			mState = ok ? (int)OctEvents.BT_CONNECT_DEVICE : (int)OctEvents.BT_DISCONNECT_DEVICE;
			Debug.Log(ok ? "BT: connected " + name : "BT: connect failed " + name);
			if (RunConnectionAction != null) RunConnectionAction(ok);
		});
	}

	public void OctDisconnect()
	{
		Debug.Log("BT: disconnect " + pCurrentDevice);
		mState = BT_DISCONNECTING;
		Player.Later(AnswerTime, () =>
		{
			pCurrentDevice = null;
			mState = (int)OctEvents.BT_DISCONNECT_DEVICE;
			Debug.Log("BT: disconnected");
			if (RunConnectionAction != null) RunConnectionAction(false);
		});
	}

	public void OctSendPWM(int m1Enable, int m1, int m2Enable, int m2, int m3Enable, int m3, int timeout)
	{
		if (pCurrentDevice == null) return;
		int[] frame = new int[] { m1Enable, m1, m2Enable, m2, m3Enable, m3, timeout };
		Received.Add(frame);
		Player.Output.WriteLine("robot " + pCurrentDevice + " PWM: " + string.Join(",", frame));
	}
}
