using System;
using SPiComms;

public static class DataAccess2
{
	/// <summary>
	/// The device model that keeps its files on an SD card (model 15): its stored files are read at
	/// connect, and its upgrade copies files as well as firmware.
	/// </summary>
	public static bool HasStoredFiles(int model)
	{
		return model == 15;
	}

	/// <summary>
	/// Records in the storage area when the device was upgraded and when its record was last
	/// synchronised: two 8-byte binary dates in one file.
	/// </summary>
	public static void WriteDateRecord(ref MemoryManagement memory, DateTime now, DateTime lastSync, RecordHeader.StorageArea area)
	{
		byte[] data = new byte[16];
		BitConverter.GetBytes(now.ToBinary()).CopyTo(data, 0);
		BitConverter.GetBytes(lastSync.ToBinary()).CopyTo(data, 8);
		DataFile file = new DataFile();
		file.FileName("\\DATES.BIN");
		file.SetContents(data);
		file.SaveTo(ref memory);
	}

	/// <summary>
	/// Tells the server the record's update interval after an upgrade.
	/// </summary>
	public static bool ApplyStatusChange(uint id, string name, string artist, int interval)
	{
		return SqlConnectionManager.ExecuteProcedure("p_ApplyStatusChange", "@id", id.ToString(), "@name", name, "@artist", artist, "@interval", interval);
	}
}
