using System;
using System.IO;
using Example;
using UnityEngine;

// Starts the stand-in player as the example does, with PlayerPrefs in a file of the test's own,
// and the game's shared values as a fresh program has them.
static class Play
{
	public static readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "robot-game-tests-" + Environment.ProcessId + ".txt");
	public static StringWriter Log;

	public static void Fresh(string level) { Fresh(level, false, null); }

	public static void Fresh(string level, bool keepPrefs, Action setup)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", PrefsPath);
		if (!keepPrefs) File.Delete(PrefsPath);
		Log = new StringWriter();
		Player.Output = TextWriter.Synchronized(Log);
		ApplicationData.gIsFirst = 1;
		ApplicationData.gSelectPlane = 0;
		ApplicationData.gSelectCharacter = 0;
		ApplicationData.gAutoMode = 0;
		ApplicationData.gSpeed = 0.4f;
		ApplicationData.gIsPadStatic = 1;
		Screen.width = 2048;
		Screen.height = 1536;
		if (setup != null) setup();
		Levels.Register();
		Player.Start(level);
		Player.Frame();
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands) Commands.Run(c);
	}

	// A robot in range, connected by the Bluetooth stand-in.
	public static void Connect(string name)
	{
		OctopusWrapper.AddRobot(name);
		OctopusWrapper.Instance.OctConnect(name);
		Player.Run(OctopusWrapper.AnswerTime + 0.1f);
	}

	public static int[] LastFrame()
	{
		var frames = OctopusWrapper.Instance.Received;
		return frames.Count == 0 ? null : frames[frames.Count - 1];
	}

	// Whether the last frame's GUI drew a control of this kind with this text.
	public static bool Shows(string kind, string text)
	{
		return GUI.lastFrame.Exists(c => c.kind == kind && c.text == text);
	}

	public static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static string Sprite(string name) { return Find<UISprite>(name).spriteName; }
	public static string Label(string name) { return Find<UILabel>(name).text; }
	public static float X(string name) { return GameObject.Find(name).transform.position.x; }
}
