using Xunit;

public class Start
{
	[Fact]
	public void StudioLogoFadesInAndOutThenLoadsPreferences()
	{
		Trace t = Host.Run("logo.scene");
		Assert.Equal(1, t.Frame("[gui] mitevik"));
		Assert.Equal(151, t.Frame("[gui] loading preferences"));
	}
}
