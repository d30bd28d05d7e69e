using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootSceneHandsOverToTheSplashScreen()
	{
		string output = PlayerRun.Run("wait 0.2\nscreen");
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("texture \"Splash_2_DornezaTeam\"", output);
	}
}
