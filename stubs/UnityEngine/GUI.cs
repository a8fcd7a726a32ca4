// Stand-in for Unity's immediate-mode GUI (GUI, GUIUtility, GUISkin, GUIStyle): nothing is drawn;
// buttons and sliders are hit-tested against the touches through GUI.matrix, and every control is
// recorded for the frame so the host can list what the screen shows.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();

		public GUISkin(string name) { this.name = name; }
	}

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot)
		{
			GUI.sx *= scale.x;
			GUI.sy *= scale.y;
			GUI.tx = pivot.x + scale.x * (GUI.tx - pivot.x);
			GUI.ty = pivot.y + scale.y * (GUI.ty - pivot.y);
		}
	}

	public static class GUI
	{
		// A control drawn in the last frame, its rect in screen pixels with y from the top.
		public struct Control
		{
			public string kind;
			public string text;
			public Rect rect;
		}

		static readonly GUISkin sDefaultSkin = new GUISkin("default");
		static List<Control> sFrame = new List<Control>();
		static List<Control> sLast = new List<Control>();

		// GUI.matrix, kept as a scale and an offset: screen = point * s + t.
		internal static float sx = 1, sy = 1, tx, ty;

		public static GUISkin skin;
		public static Color color = Color.white;

		public static List<Control> lastFrame { get { return sLast; } }

		internal static void Reset() { sFrame = new List<Control>(); sLast = new List<Control>(); }
		internal static void BeginFrame() { sFrame = new List<Control>(); }
		internal static void EndFrame() { sLast = sFrame; }

		internal static void BeginOnGUI()
		{
			sx = 1; sy = 1; tx = 0; ty = 0;
			skin = sDefaultSkin;
			color = Color.white;
		}

		static Rect ToScreen(Rect r)
		{
			return new Rect(r.x * sx + tx, r.y * sy + ty, r.width * sx, r.height * sy);
		}

		// A touch position (y from the bottom) taken into GUI space through the inverse matrix.
		static Vector2 ToGUI(Vector2 touch)
		{
			return new Vector2((touch.x - tx) / sx, (Screen.height - touch.y - ty) / sy);
		}

		static void Record(string kind, Rect r, string text)
		{
			sFrame.Add(new Control { kind = kind, rect = ToScreen(r), text = text });
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("texture", position, image == null ? "" : image.name);
		}

		public static void Label(Rect position, string text)
		{
			Record("label", position, text);
		}

		public static bool Button(Rect position, string text)
		{
			Record("button", position, text.Length > 0 ? text : (skin == null ? "" : "skin " + skin.name));
			foreach (Touch t in Input.touches)
			{
				if (t.phase == TouchPhase.Ended && position.Contains(ToGUI(t.position))) return true;
			}
			return false;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Record("slider", position, value.ToString("F2"));
			foreach (Touch t in Input.touches)
			{
				Vector2 p = ToGUI(t.position);
				if (position.Contains(p))
				{
					return leftValue + (rightValue - leftValue) * (p.x - position.x) / position.width;
				}
			}
			return value;
		}
	}
}
