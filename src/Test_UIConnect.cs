/*
 * Debug screen for the device link, scaled to a 1024×768 layout. It scans, lists found devices
 * until one is connected, then shows the connected device and a disconnect button. Another button
 * hands control to ui_controller, and a third cycles the motor speed factor of the RC_4Button
 * script, stored in ApplicationData.gSpeed.
 */
using UnityEngine;

public class Test_UIConnect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI() {
		GUI.skin.button.fontSize = 32;
		GUI.skin.label.fontSize = 32;
		GUIUtility.ScaleAroundPivot (new Vector2 ((float)Screen.width / 1024, (float)Screen.height / 768), Vector2.zero);
		
		if(GUI.Button(new Rect(50.0f, 50.0f, 200.0f, 75.0f), "Scan")) {
			OctopusWrapper.Instance.OctScan(2.0f);
		}
		
		// Device buttons appear only while nothing is connected. They are stacked 100 pixels
		// apart.
		if (OctopusWrapper.Instance.pCurrentDevice == null && OctopusWrapper.Instance.GetSearchedDeviceList().Count != 0) {
			System.Collections.Generic.List<string> list = OctopusWrapper.Instance.GetSearchedDeviceList();

			int c = 0;
			foreach(string s in list) {
				if(GUI.Button(new Rect(300.0f, 50 + c*100, 400.0f, 75.0f), s)) {
					OctopusWrapper.Instance.OctConnect(s);
				}
				++c;
			}
		}

		if (OctopusWrapper.Instance.pCurrentDevice != null) {
			if(GUI.Button(new Rect(650.0f, 50.0f, 200.0f, 75.0f), "Disconnect ")) {
				OctopusWrapper.Instance.OctDisconnect();
			}

			GUI.Label(new Rect(650, 150, 200, 75), OctopusWrapper.Instance.pCurrentDevice);
		}

		if (GUI.Button(new Rect(900, 50, 100, 75), " CH ")) {
			// Shows the controller object and hides this screen.
			ui_controller.gameObject.SetActive(true);
			gameObject.SetActive(false);
		}

		// The label shows the first three characters of the factor. Each press adds 0.101: 0.3,
		// 0.401, …, 1.007, and the next value, 1.108, wraps back to 0.3.
		if (GUI.Button(new Rect(50.0f, 375.0f, 200.0f, 100.0f), ui_script.motorFactor.ToString().Substring(0, 3))) {
			ui_script.motorFactor += 0.101f;

			if (ui_script.motorFactor >= 1.1f) {
				ui_script.motorFactor = 0.3f;
			}
			ApplicationData.gSpeed = ui_script.motorFactor;
		}
	}

	public Transform ui_controller;

	public RC_4Button ui_script;
}
