using System;
using System.Reflection;
using Xunit;

public class ServerSideTests
{
	private static object Private(string method)
	{
		return typeof(LicenseManager).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
	}

	[Fact]
	public void TheLicenceCheckRunsAtMostEveryTwoHours()
	{
		Harness.NewMainForm();
		Private("SaveLastCheckTime");
		LicenseManager.LicenseRecord[] records;
		string message;
		Assert.Equal(SyncStatus.Failed, LicenseManager.CheckAndLoad(out records, false, out message));
		Assert.Empty(records);
		Assert.Equal(string.Empty, message);
	}

	[Fact]
	public void AMappedDeviceTypeGivesItsToolCategory()
	{
		int category;
		Assert.True(DeviceCommands.GetToolCategory(DeviceCommands.DeviceType.SPi, out category));
		Assert.Equal(15, category);
		Assert.False(DeviceCommands.GetToolCategory(DeviceCommands.DeviceType.UNKNOWN, out category));
		Assert.Equal(0, category);
	}
}
