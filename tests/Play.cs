using System;
using System.IO;
using Example;
using UnityEngine;

// Starts the stand-in player as the example does, with PlayerPrefs in a file of the test's own,
// and the game's shared values as a fresh program has them.
static class Play
{
	public static readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "robot-game-tests-" + Environment.ProcessId + ".txt");

	public static void Fresh(string level)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", PrefsPath);
		Player.Output = TextWriter.Null;
		ApplicationData.gIsFirst = 1;
		ApplicationData.gSelectPlane = 0;
		ApplicationData.gSelectCharacter = 0;
		Levels.Register();
		Player.Start(level);
		Player.Frame();
	}

	public static void ClearPrefs()
	{
		File.Delete(PrefsPath);
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands) Commands.Run(c);
	}

	public static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static string Sprite(string name) { return Find<UISprite>(name).spriteName; }
	public static string Label(string name) { return Find<UILabel>(name).text; }
}
