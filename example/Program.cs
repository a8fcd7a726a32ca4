// The start: plays the engine's part. It registers a builder for each level, starts the first
// one (0_splash, or the level named by the first argument) and reads commands from standard input,
// one a line, feeding the touches and NGUI messages a user would make.
using System;
using System.Globalization;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Levels.Register();
			Player.Start(args.Length > 0 ? args[0] : "0_splash");
			Player.Frame();
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Player.Output.WriteLine("> " + line);
				if (line == "quit") break;
				try
				{
					Commands.Run(line);
				}
				catch (Exception e)
				{
					Player.Output.WriteLine("error: " + e.Message);
				}
			}
			return 0;
		}
	}

	public static class Commands
	{
		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		public static void Run(string line)
		{
			string[] w = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			switch (w[0])
			{
				case "wait":
					Player.Run(F(w[1]));
					break;
				case "tap":
					Input.Feed(0, TouchPhase.Began, F(w[1]), F(w[2]));
					Player.Frame();
					Input.Feed(0, TouchPhase.Ended, F(w[1]), F(w[2]));
					Player.Frame();
					break;
				case "touch":
					Input.Feed(int.Parse(w[1]), (TouchPhase)Enum.Parse(typeof(TouchPhase), w[2], true), F(w[3]), F(w[4]));
					Player.Frame();
					break;
				case "click":
					Send(w[1], "OnPress", true);
					Player.Frame();
					Send(w[1], "OnPress", false);
					Send(w[1], "OnClick", null);
					Player.Frame();
					break;
				case "press":
					Send(w[1], "OnPress", true);
					Player.Frame();
					break;
				case "release":
					Send(w[1], "OnPress", false);
					Player.Frame();
					break;
				case "drag":
					Drag(w[1], F(w[2]), F(w[3]));
					break;
				case "robot":
					OctopusWrapper.AddRobot(w[1]);
					Player.Output.WriteLine("robot " + w[1] + " in range");
					break;
				case "show":
					Show(string.Join(" ", w, 1, w.Length - 1));
					break;
				case "screen":
					Screen();
					break;
				default:
					Player.Output.WriteLine("unknown command: " + w[0]);
					break;
			}
		}

		// The object with this name, or with this path "a/b" at its end; an active one first.
		static GameObject Named(string name)
		{
			string[] parts = name.Split('/');
			GameObject found = null;
			foreach (GameObject go in Player.AllSceneObjects(false))
			{
				Transform t = go.transform;
				bool match = true;
				for (int i = parts.Length - 1; i >= 0 && match; i--, t = t.parent)
				{
					match = t != null && t.name == parts[i];
				}
				if (!match) continue;
				if (go.activeInHierarchy) return go;
				if (found == null) found = go;
			}
			if (found == null) throw new ArgumentException("no object named " + name);
			return found;
		}

		static void Send(string name, string message, object value)
		{
			lock (Player.sync) Named(name).SendMessage(message, value);
		}

		// A press, the drag spread over frames (at most 20 pixels a frame), then the release.
		static void Drag(string name, float dx, float dy)
		{
			Send(name, "OnPress", true);
			Player.Frame();
			int steps = Math.Max(1, (int)Math.Ceiling(Math.Max(Math.Abs(dx), Math.Abs(dy)) / 20f));
			float sentX = 0, sentY = 0;
			for (int i = 1; i <= steps; i++)
			{
				float x = (float)Math.Round(dx * i / steps), y = (float)Math.Round(dy * i / steps);
				Send(name, "OnDrag", new Vector2(x - sentX, y - sentY));
				sentX = x;
				sentY = y;
				Player.Frame();
			}
			Send(name, "OnPress", false);
			Player.Frame();
		}

		static void Show(string name)
		{
			GameObject go = Named(name);
			string text = go.name + ": " + (go.activeInHierarchy ? "active" : "inactive") + ", position " + go.transform.position + ", local " + go.transform.localPosition
				+ ", rotation " + go.transform.rotation;
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null) text += ", sprite " + sprite.spriteName;
			UILabel label = go.GetComponent<UILabel>();
			if (label != null) text += ", label \"" + label.text + "\"";
			UIWidget widget = go.GetComponent<UIWidget>();
			if (widget != null) text += ", color " + widget.color;
			foreach (AudioSource source in go.GetComponents<AudioSource>())
			{
				text += ", audio " + (source.clip == null ? "none" : source.clip.name) + (source.isPlaying ? " playing" : " stopped");
			}
			Player.Output.WriteLine(text);
		}

		// The last frame's GUI controls; rects in screen pixels with the origin bottom-left, as
		// tap takes them.
		static void Screen()
		{
			foreach (GUI.Control c in GUI.lastFrame)
			{
				float bottom = UnityEngine.Screen.height - c.rect.y - c.rect.height;
				Player.Output.WriteLine(c.kind + " \"" + c.text + "\" x " + c.rect.x.ToString("F0") + ".." + (c.rect.x + c.rect.width).ToString("F0")
					+ " y " + bottom.ToString("F0") + ".." + (bottom + c.rect.height).ToString("F0")
					+ " (tap " + (c.rect.x + c.rect.width / 2).ToString("F0") + " " + (bottom + c.rect.height / 2).ToString("F0") + ")");
			}
		}
	}
}
