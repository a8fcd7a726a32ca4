using UnityEngine;

public class UtilRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Spins about world up at one radian per second, independent of frame rate.
		transform.RotateAround (Vector3.up, Time.deltaTime);

	}
}
