/*
 * These tests check the ApplicationData save and load through the PlayerPrefs file that Play.Fresh
 * points at, and the shape of two assembly data classes.
 */
using UnityEngine;
using Xunit;

public class DataTests
{
	[Fact]
	public void SettingsSavedComeBackInAFreshStart()
	{
		Play.Fresh("0_splash");
		ApplicationData.gAutoMode = 10;
		ApplicationData.gSpeed = 0.7f;
		ApplicationData.gIsPadStatic = 0;
		ApplicationData.Save();

		// Passing true keeps the prefs file while Fresh still resets the shared values, so the
		// asserted values can only come from Load.
		Play.Fresh("0_splash", true, null);
		ApplicationData.Load();

		Assert.Equal(10, ApplicationData.gAutoMode);
		Assert.Equal(0.7f, ApplicationData.gSpeed);
		Assert.Equal(0, ApplicationData.gIsPadStatic);
	}

	[Fact]
	public void LoadWithoutSavedSettingsGivesTheDefaults()
	{
		Play.Fresh("0_splash");
		ApplicationData.gAutoMode = 5;
		ApplicationData.gIsPadStatic = 0;
		ApplicationData.Load();

		Assert.Equal(0, ApplicationData.gAutoMode);
		Assert.Equal(0.4f, ApplicationData.gSpeed);
		Assert.Equal(1, ApplicationData.gIsPadStatic);
	}

	[Theory]
	[InlineData(typeof(FootbotsData0201))]
	[InlineData(typeof(GreenMechData0101))]
	public void AssemblyDataGivesAMovementPerBlockAndEndsAtTheLastBlock(System.Type type)
	{
		IBMLData data = (IBMLData)System.Activator.CreateInstance(type);

		int[] ends = data.getStepsEnd();
		Assert.Equal(data.getTotalBlock(), data.getMovement().Length);
		Assert.Equal(data.getTotalSteps(), ends.Length);
		// The last step's end equals the number of blocks minus one, so step ends are zero-based
		// block indices.
		Assert.Equal(data.getTotalBlock() - 1, ends[ends.Length - 1]);
		Assert.Equal(CBML.MOVEDIR.noMove, data.getMovement()[0]);
	}
}
