// Stand-in for NGUI's widgets (UIWidget, UISprite, UILabel), UIGrid, UIRoot and UIDraggablePanel:
// only the members the game calls. Nothing is drawn; the values are kept for the host to show.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public int width = 100;
}

public class UILabel : UIWidget
{
	public string text = "";
}

// Lays its active children out in order along x, cellWidth apart.
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200;
	public bool repositionNow;

	public void Reposition()
	{
		repositionNow = false;
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(i * cellWidth, 0, child.localPosition.z);
			i++;
		}
	}
}

public class UIRoot : MonoBehaviour
{
	public float pixelSizeAdjustment = 1;
}

// Dragging moves the panel by the drag's delta times scale; the release calls onDragFinished.
public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();

	public Vector3 scale = new Vector3(1, 0, 0);
	public OnDragFinished onDragFinished;

	void OnDrag(Vector2 delta)
	{
		transform.localPosition += new Vector3(delta.x * scale.x, delta.y * scale.y, 0);
	}

	void OnPress(bool isPressed)
	{
		if (!isPressed && onDragFinished != null) onDragFinished();
	}
}
