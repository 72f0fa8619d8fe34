using Xunit;

public class SettingsTests
{
	[Fact]
	public void TheTimeoutIsKeptInTheRegistry()
	{
		Harness.NewMainForm();
		RegistrySettings.SaveTimeout(900);
		Assert.Equal(900, RegistrySettings.LoadTimeout());
		RegistrySettings.SaveTimeout(1200);
		Assert.Equal(1200, RegistrySettings.LoadTimeout());
	}
}
