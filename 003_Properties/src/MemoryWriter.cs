using System;
using SPiComms;

/// <summary>
/// Writes the firmware image, its checksum and its version to the device's card, each in a file
/// of its own, before the firmware is installed; and saves an upgraded device's settings on the
/// server.
/// </summary>
public static class MemoryWriter
{
	public static bool WriteFirmwareData(ref MemoryManagement memory, byte[] data)
	{
		return WriteFile(ref memory, "\\FIRMWARE.BIN", data);
	}

	public static bool WriteChecksum(ref MemoryManagement memory, uint checksum)
	{
		return WriteFile(ref memory, "\\FIRMWARE.CRC", BitConverter.GetBytes(checksum));
	}

	public static bool WriteVersion(ref MemoryManagement memory, ushort major, ushort minor)
	{
		byte[] data = new byte[4];
		BitConverter.GetBytes(major).CopyTo(data, 0);
		BitConverter.GetBytes(minor).CopyTo(data, 2);
		return WriteFile(ref memory, "\\FIRMWARE.VER", data);
	}

	/// <summary>
	/// The device's serial number, its firmware version and the customer's first two login fields.
	/// </summary>
	public static bool SaveSettings(uint serialNumber, ushort firmwareMajor, ushort firmwareMinor, string projectName, string siteName)
	{
		return SqlConnectionManager.ExecuteProcedure("p_SaveUpgradeSettings", "@serial", serialNumber.ToString(), "@firmwareMajor", (int)firmwareMajor, "@firmwareMinor", (int)firmwareMinor, "@project", projectName, "@site", siteName);
	}

	private static bool WriteFile(ref MemoryManagement memory, string path, byte[] data)
	{
		DataFile file = new DataFile();
		file.FileName(path);
		file.SetContents(data);
		return file.SaveTo(ref memory);
	}
}
