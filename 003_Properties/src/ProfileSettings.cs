/*
 * Holds the settings of one profile entry behind paired getter and setter methods. A new entry
 * starts with fixed default strings, today's date, an empty payload and zeroed numbers and flags.
 * Only the FilePath setter marks the entry as modified, and nothing here clears that mark.
 * ParsedKey reads the hex key as a number, and GetParentFolders splits the file path into its
 * ancestor folders.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public sealed class ProfileSettings
{
	private int id;

	private string hexKey;

	private string filePath;

	private int sequence;

	private DateTime created;

	private int flags;

	private uint crc;

	private int length;

	private string label;

	private string description;

	private byte[] payload;

	private byte level;

	private bool isHidden;

	private byte priority;

	private bool isReadOnly;

	private bool isModified;

	public ProfileSettings()
	{
		id = 0;
		hexKey = StringTable.LookupString(1125037828);
		filePath = StringTable.LookupString(1125037926);
		sequence = 0;
		created = DateTime.Today;
		flags = 0;
		crc = 0u;
		length = 0;
		label = StringTable.LookupString(1125037888);
		description = StringTable.LookupString(1125037728);
		payload = new byte[0];
		level = 0;
		isHidden = false;
		priority = 0;
		isReadOnly = false;
		isModified = false;
	}

	public int Id()
	{
		return id;
	}

	public void Id(int value)
	{
		id = value;
	}

	public string HexKey()
	{
		return hexKey;
	}

	public void HexKey(string value)
	{
		hexKey = value;
	}

	public string FilePath()
	{
		return filePath;
	}

	public void FilePath(string value)
	{
		filePath = value;
		isModified = true;
	}

	public int Sequence()
	{
		return sequence;
	}

	public void Sequence(int value)
	{
		sequence = value;
	}

	public DateTime Created()
	{
		return created;
	}

	public void Created(DateTime value)
	{
		created = value;
	}

	public int Flags()
	{
		return flags;
	}

	public void Flags(int value)
	{
		flags = value;
	}

	public uint Crc()
	{
		return crc;
	}

	public void Crc(uint value)
	{
		crc = value;
	}

	public int Length()
	{
		return length;
	}

	public void Length(int value)
	{
		length = value;
	}

	public string Label()
	{
		return label;
	}

	public void Label(string value)
	{
		label = value;
	}

	public string Description()
	{
		return description;
	}

	public void Description(string value)
	{
		description = value;
	}

	public byte[] Payload()
	{
		return payload;
	}

	public void Payload(byte[] value)
	{
		payload = value;
	}

	/// <summary>
	/// The key is parsed on each call as hex digits without a prefix, so "1F" gives 31. Non-hex
	/// text throws FormatException, and a value above uint.MaxValue throws OverflowException.
	/// </summary>
	public uint ParsedKey()
	{
		return uint.Parse(HexKey(), NumberStyles.HexNumber);
	}

	public byte Level()
	{
		return level;
	}

	public void Level(byte value)
	{
		level = value;
	}

	public bool IsHidden()
	{
		return isHidden;
	}

	public void IsHidden(bool value)
	{
		isHidden = value;
	}

	public byte Priority()
	{
		return priority;
	}

	public void Priority(byte value)
	{
		priority = value;
	}

	public bool IsReadOnly()
	{
		return isReadOnly;
	}

	public void IsReadOnly(bool value)
	{
		isReadOnly = value;
	}

	public bool IsModified()
	{
		return isModified;
	}

	/// <summary>
	/// Returns the ancestors from shortest to longest. For example, "C:\a\b\f.txt" gives "C:",
	/// "C:\a" and "C:\a\b". A path with no backslash throws, because Remove receives -1.
	/// </summary>
	public string[] GetParentFolders()
	{
		List<string> list = new List<string>();
		string text = filePath.Remove(filePath.LastIndexOf('\\'));
		list.Add(text);
		while (true)
		{
			int index = text.LastIndexOf('\\');
			if (index < 0)
			{
				break;
			}
			// Cutting filePath itself works because text is always a prefix of it.
			text = filePath.Remove(index);
			// A leading backslash ends the loop without adding an empty entry: "\a\f" gives only
			// "\a".
			if (text.Length == 0)
			{
				break;
			}
			list.Add(text);
		}
		list.Reverse();
		return list.ToArray();
	}
}
