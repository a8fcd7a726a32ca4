using UnityEngine;

/// <summary>
/// Values shared between scenes: the world and character picked on the select screen and the
/// settings page's choices, which Load and Save keep in PlayerPrefs.
/// </summary>
public static class ApplicationData {
	public static int gIsFirst = 1;
	public static int gSelectPlane = 0;
	public static int gSelectCharacter = 0;
	public static int gAutoMode = 0;
	public static float gSpeed = 0.4f;
	public static int gIsPadStatic = 1;
	public static int gProgrammingNormalSpeed = 10;

	public static void Load() {
		gAutoMode = PlayerPrefs.GetInt("AutoMode", 0);
		gSpeed = PlayerPrefs.GetFloat("Speed", 0.4f);
		gIsPadStatic = PlayerPrefs.GetInt("IsPadStatic", 1);
	}

	public static void Save() {
		PlayerPrefs.SetInt("AutoMode", gAutoMode);
		PlayerPrefs.SetFloat("Speed", gSpeed);
		PlayerPrefs.SetInt("IsPadStatic", gIsPadStatic);
		PlayerPrefs.Save();
	}
}
