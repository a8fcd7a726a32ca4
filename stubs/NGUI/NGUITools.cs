// Stand-in for NGUI's NGUITools helpers the game calls.
using UnityEngine;

public static class NGUITools
{
	// A copy of the prefab under the parent, at local position zero.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		lock (Player.sync)
		{
			GameObject go = (GameObject)Object.Instantiate(prefab);
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			go.layer = parent.layer;
			return go;
		}
	}

	// Activates or deactivates the object and, when activating, all its children.
	public static void SetActive(GameObject go, bool state)
	{
		if (state) SetActiveChildren(go, true);
		go.SetActive(state);
	}

	public static void SetActiveChildren(GameObject go, bool state)
	{
		foreach (Transform child in go.transform)
		{
			SetActiveChildren(child.gameObject, state);
			child.gameObject.SetActive(state);
		}
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T c = t.gameObject.GetComponent<T>();
			if (c != null) return c;
		}
		return null;
	}
}
