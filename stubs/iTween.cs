// Stand-in for the iTween animation library: MoveTo only. A move runs over frames from where the
// object is to the target (world or local with "islocal"); time 0 moves at once. When it ends,
// onCompleteTarget (default: the moved object) gets the onComplete message. A new move on an
// object replaces the one running on it.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 mFrom;
	Vector3 mTo;
	bool mLocal;
	float mTime;
	float mStart;
	string mOnComplete;
	GameObject mOnCompleteTarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween;
		lock (Player.sync)
		{
			tween = target.GetComponent<iTween>();
			if (tween == null) tween = target.AddComponent<iTween>();
			tween.mLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
			tween.mTo = (Vector3)args["position"];
			tween.mTime = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
			tween.mOnComplete = args["onComplete"] as string;
			tween.mOnCompleteTarget = args.ContainsKey("onCompleteTarget") ? (GameObject)args["onCompleteTarget"] : target;
			tween.mFrom = tween.mLocal ? target.transform.localPosition : target.transform.position;
			tween.mStart = Time.time;
			tween.enabled = tween.mTime > 0;
		}
		if (tween.mTime <= 0) tween.Finish();
	}

	void Update()
	{
		float t = (Time.time - mStart) / mTime;
		if (t >= 1)
		{
			enabled = false;
			Finish();
			return;
		}
		Place(Vector3.Lerp(mFrom, mTo, t));
	}

	void Place(Vector3 p)
	{
		if (mLocal) transform.localPosition = p;
		else transform.position = p;
	}

	void Finish()
	{
		Place(mTo);
		if (!string.IsNullOrEmpty(mOnComplete) && mOnCompleteTarget != null) mOnCompleteTarget.SendMessage(mOnComplete);
	}
}
