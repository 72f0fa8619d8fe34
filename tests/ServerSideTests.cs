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
}
