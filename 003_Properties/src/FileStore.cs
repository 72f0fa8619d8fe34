/*
 * Keeps a list of named records, each a name with a 32-bit code, in one fixed-layout file in
 * device memory. It also converts that list to and from ProfileSettings objects, which pair a file
 * path with a Crc value. On file each record takes 54 bytes: 50 bytes of name, one character per
 * byte and zero-padded, then the code lowest byte first. The by-name helpers edit the list in
 * memory, and WriteRecordsToFile replaces the whole file from it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using SPiComms;

public static class FileStore
{
	public static ProfileSettings[] LoadStoredFiles(ref MemoryManagement memory)
	{
		Label statusLabel = null;
		return LoadStoredFiles(ref memory, ref statusLabel);
	}

	public static ProfileSettings[] LoadStoredFiles(ref MemoryManagement memory, ref Label statusLabel)
	{
		List<DeviceTag> records = null;
		return LoadStoredFiles(ref memory, ref statusLabel, ref records);
	}

	/// <summary>
	/// The records argument is replaced by the list read from the file, so callers get both the
	/// converted settings and the raw records. The label, when given, shows a status text before
	/// reading starts.
	/// </summary>
	public static ProfileSettings[] LoadStoredFiles(ref MemoryManagement memory, ref Label statusLabel, ref List<DeviceTag> records)
	{
		List<ProfileSettings> list = new List<ProfileSettings>();
		records = new List<DeviceTag>();
		if (statusLabel != null)
		{
			statusLabel.Text = StringTable.LookupString(1125032557);
		}
		records = ReadRecordsFromFile(ref memory);
		foreach (DeviceTag record in records)
		{
			ProfileSettings settings = new ProfileSettings();
			settings.FilePath(record.GetName());
			settings.Crc(record.GetCode());
			list.Add(settings);
		}
		return list.ToArray();
	}

	public static String JoinStoredFiles(ProfileSettings[] settings)
	{
		String text = string.Empty;
		foreach (ProfileSettings entry in settings)
		{
			// The separator follows every field, including the last, so two entries give path,
			// sep, crc, sep, path, sep, crc, sep; an empty array gives an empty string.
			text = text + entry.FilePath() + StringTable.LookupString(1125032526) + entry.Crc().ToString() + StringTable.LookupString(1125032526);
		}
		return text;
	}

	public static uint FindValueByName(List<DeviceTag> records, string name)
	{
		// A missing name returns 0, which callers cannot tell apart from a record whose code is 0.
		uint code = 0u;
		foreach (DeviceTag record in records)
		{
			if (record.GetName() == name)
			{
				code = record.GetCode();
				break;
			}
		}
		return code;
	}

	public static void SetValueByName(ref List<DeviceTag> records, String name, uint code)
	{
		bool found = false;
		DeviceTag existing = default(DeviceTag);
		foreach (DeviceTag record in records)
		{
			if (record.GetName() == name)
			{
				existing = record;
				found = true;
				break;
			}
		}
		if (found)
		{
			// The old record is removed and the new one appended, so an updated name moves to the
			// end of the list.
			records.Remove(existing);
		}
		DeviceTag added = default(DeviceTag);
		added.SetName(name);
		added.SetCode(code);
		records.Add(added);
	}

	public static void RemoveByName(ref List<DeviceTag> records, String name)
	{
		foreach (DeviceTag record in records)
		{
			if (record.GetName() == name)
			{
				records.Remove(record);
				// Returning right after the removal matters, because continuing a foreach over a
				// List that has just changed throws.
				return;
			}
		}
	}

	public static List<DeviceTag> ConvertToRecords(ProfileSettings[] settings)
	{
		List<DeviceTag> list = new List<DeviceTag>();
		foreach (ProfileSettings entry in settings)
		{
			DeviceTag record = default(DeviceTag);
			record.SetName(entry.FilePath());
			record.SetCode(entry.Crc());
			list.Add(record);
		}
		return list;
	}

	private static void CopyBytesToChars(byte[] source, ref char[] target, int sourceIndex, int targetIndex, int count)
	{
		// No bounds are checked; callers pass counts that fit both arrays, here always 50 or less.
		for (int i = 0; i < count; i++)
		{
			target[targetIndex + i] = (char)source[sourceIndex + i];
		}
	}

	private static void CopyCharsToBytes(char[] source, ref byte[] target, int sourceIndex, int targetIndex, int count)
	{
		for (int i = 0; i < count; i++)
		{
			target[targetIndex + i] = (byte)source[sourceIndex + i];
		}
	}

	public static List<DeviceTag> ReadRecordsFromFile(ref MemoryManagement memory)
	{
		byte[] buffer;
		uint offset;
		List<DeviceTag> list = new List<DeviceTag>();
		uint size = 0u;
		buffer = new byte[54];
		char[] nameChars = new char[50];
		int nameLength = 0;
		if (memory.OpenFile(StringTable.LookupString(1125032534)))
		{
			size = memory.FileSize();
			// Only whole 54-byte records are read. With a file of 120 bytes, offsets 0 and 54 are
			// read and the 12 trailing bytes are skipped.
			for (offset = 0u; offset + 54u <= size; offset += 54u)
			{
				DeviceTag record = default(DeviceTag);
				bool success;
				buffer = memory.ReadFile(offset, 54u, out success);
				CopyBytesToChars(buffer, ref nameChars, 0, 0, 50);
				// The name ends at the first zero character; a name filling all 50 bytes has none
				// and keeps its full length.
				nameLength = Array.IndexOf<char>(nameChars, '\0');
				if (nameLength < 0)
				{
					nameLength = 50;
				}
				record.SetName(new string(nameChars, 0, nameLength));
				// Bytes 50 to 53 hold the code lowest byte first, so the hex bytes 78 56 34 12
				// give 0x12345678.
				record.SetCode(((uint)buffer[53] << 24) + ((uint)buffer[52] << 16) + ((uint)buffer[51] << 8) + buffer[50]);
				list.Add(record);
			}
			memory.CloseFile();
		}
		return list;
	}

	public static bool WriteRecordsToFile(ref MemoryManagement memory, List<DeviceTag> records)
	{
		uint offset;
		byte[] data;
		uint chunkLength;
		int i;
		bool done = true;
		byte[] chunk;
		char[] nameChars = new char[50];
		// A new array starts zeroed, so names shorter than 50 characters are padded with zeros,
		// which ReadRecordsFromFile takes as the end of the name.
		data = new byte[54 * records.Count];
		if (memory.FileExists(StringTable.LookupString(1125032534)) && memory.DeleteFile(StringTable.LookupString(1125032534)) != 1)
		{
			done = false;
		}
		if (done)
		{
			memory.CreateFile(StringTable.LookupString(1125032534));
			if (memory.OpenFile(StringTable.LookupString(1125032534)))
			{
				offset = 0u;
				foreach (DeviceTag record in records)
				{
					nameChars = record.GetName().ToCharArray();
					// Names longer than 50 characters are cut to 50, and each character keeps only
					// its low 8 bits.
					CopyCharsToBytes(nameChars, ref data, 0, (int)offset, Math.Min(nameChars.Length, 50));
					data[(int)offset + 50] = (byte)(record.GetCode() & 255u);
					data[(int)offset + 51] = (byte)(record.GetCode() >> 8 & 255u);
					data[(int)offset + 52] = (byte)(record.GetCode() >> 16 & 255u);
					data[(int)offset + 53] = (byte)(record.GetCode() >> 24 & 255u);
					offset += 54u;
				}
				offset = 0u;
				chunkLength = 0u;
				// The data is written in pieces of at most 512 bytes. For example, 10 records make
				// 540 bytes, written as 512 bytes at offset 0 and then 28 bytes at offset 512.
				while (offset < data.Length)
				{
					if (data.Length - offset < 512L)
					{
						chunkLength = (uint)data.Length - offset;
						chunk = new byte[(int)chunkLength];
					}
					else
					{
						chunk = new byte[512];
						chunkLength = 512u;
					}
					for (i = 0; i < chunkLength; i++)
					{
						chunk[i] = data[offset + i];
					}
					if (!memory.WriteFile(offset, chunk))
					{
						memory.CloseFile();
						return false;
					}
					offset += chunkLength;
				}
			}
			else
			{
				done = false;
			}
			memory.CloseFile();
		}
		return done;
	}

	public static String ReadSettingsText(ref MemoryManagement memory)
	{
		String text = string.Empty;
		String fileName = StringTable.LookupString(1125032358);
		DataFile dataFile = new DataFile();
		if (memory.FileExists(fileName) && dataFile.LoadFrom(fileName, ref memory))
		{
			// Returns an empty string when the file is missing or cannot be loaded; otherwise the
			// bytes are decoded as ASCII.
			text = Encoding.ASCII.GetString(dataFile.ToBytes());
		}
		return text;
	}
}
