using System;

/// <summary>
/// Small helpers shared by several screens; each one is described where it is declared.
/// </summary>
public static class AppCleanup
{
	/// <summary>
	/// Units for showing a byte count, each 1024 times the one before.
	/// </summary>
	public enum ByteUnit
	{
		Bytes,
		KB,
		MB,
		GB
	}

	/// <summary>
	/// Run just before the program exits to let an updater take over. The exit that follows sets
	/// MainForm.exitCode to 1, which makes OnFormClosing skip its closing work, so the retry count
	/// that OnFormClosing puts back to 0 (MainForm sets it to 1 at start) is reset here instead.
	/// </summary>
	public static void Cleanup()
	{
		RegistrySettings.SaveRetryCount(0);
	}

	/// <summary>
	/// CRC-32 (polynomial 0xEDB88320, start value and final XOR 0xFFFFFFFF) of the whole array:
	/// the firmware image checksum written with the image, and the checksum a download is checked
	/// against. The empty array gives 0; "123456789" in ASCII gives 0xCBF43926.
	/// </summary>
	public static uint ComputeCrc32(byte[] data)
	{
		uint crc = 0xFFFFFFFFu;
		for (int i = 0; i < data.Length; i++)
		{
			crc ^= data[i];
			for (int bit = 0; bit < 8; bit++)
			{
				if ((crc & 1u) != 0)
				{
					crc = (crc >> 1) ^ 0xEDB88320u;
				}
				else
				{
					crc >>= 1;
				}
			}
		}
		return ~crc;
	}

	/// <summary>
	/// The largest unit the byte count reaches at least once: 1023 gives Bytes, 1024 gives KB,
	/// 5,000,000 gives MB. GB is the largest unit.
	/// </summary>
	public static ByteUnit GetByteUnit(long bytes)
	{
		ByteUnit unit = ByteUnit.Bytes;
		while (unit < ByteUnit.GB && bytes >= 1024L)
		{
			bytes /= 1024L;
			unit++;
		}
		return unit;
	}

	/// <summary>
	/// The byte count shown in the given unit: whole bytes, or one decimal place for the larger
	/// units (1536 in KB gives 1.5 in the current culture). withUnit appends a space and the
	/// unit's name.
	/// </summary>
	public static string FormatByteCount(long bytes, ByteUnit unit, bool withUnit)
	{
		string text;
		if (unit == ByteUnit.Bytes)
		{
			text = bytes.ToString();
		}
		else
		{
			text = (bytes / Math.Pow(1024.0, (int)unit)).ToString("0.0");
		}
		if (withUnit)
		{
			text = text + " " + unit.ToString();
		}
		return text;
	}

	/// <summary>
	/// The name of this computer, sent with the token and job-file requests to say which PC made
	/// them.
	/// </summary>
	public static string GetMachineName()
	{
		return Environment.MachineName;
	}

	/// <summary>
	/// True when the two times are at most window apart, in either order. The bound is inclusive.
	/// </summary>
	public static bool IsWithinWindow(DateTime first, DateTime second, TimeSpan window)
	{
		return (first - second).Duration() <= window;
	}
}
