using System;
using System.IO;
using System.Reflection;
using SPiComms;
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
	public void ARecordReadFromTheDeviceIsNotSavedWhenTheServerCantBeReached()
	{
		string folder = Harness.NewDevice("serial=123456", "model=15");
		MemoryManagement memory = new MemoryManagement();
		string message;
		memory.Connect(out message);
		File.WriteAllText(Path.Combine(folder, "storage", "card.met"), "240506 07:08:09,Doe,Jane,1 Street,Town,AB1,85,30,GB,F");
		ArchiveRecord record = ArchiveRecord.LoadFile("\\card.met", ref memory)[0];
		Assert.False(record.SaveToDatabase(123456u, DeviceCommands.DeviceType.SPi, "\\card.met", "card.met", AppCleanup.IsWithinWindow(), 10));
	}
}
