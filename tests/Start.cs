/*
 * Runs the start-up scenes and checks the frame where each first screen or load appears.
 */
using System.IO;
using Xunit;

public class Start
{
	[Fact]
	public void ReadmeStartSceneOpensTheMainMenu()
	{
		// Scene joins the name to the tests' scenes folder, so the two parent steps reach the
		// scenes folder beside the tests folder.
		Trace t = Host.Run(Path.Combine("..", "..", "scenes", "main-menu.scene"));
		Assert.Equal(1, t.Frame("[gui] menu-background | menu-play"));
	}

	[Fact]
	public void StudioLogoFadesInAndOutThenLoadsPreferences()
	{
		Trace t = Host.Run("start/logo.scene");
		Assert.Equal(1, t.Frame("[gui] mitevik"));
		Assert.Equal(151, t.Frame("[gui] loading preferences"));
	}

	[Fact]
	public void ContinueLoadsTheStoredMissionKeepingWhatAsksToBeKept()
	{
		Trace t = Host.Run("start/menu-continue.scene");
		Assert.Equal(5, t.Frame("[load] stage-001-opening"));
		Assert.Equal(8, t.Frame("[show] Ads pos="));
		Assert.Equal(8, t.Frame("[show] Player (none)"));
	}
}
