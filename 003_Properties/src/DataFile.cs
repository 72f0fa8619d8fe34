using System;
using System.Collections.Generic;
using SPiComms;

/// <summary>
/// A file on the device held whole in memory: read from the device by its path, written back under
/// its name, or deleted there. The name is the file's path on the device.
/// </summary>
public sealed class DataFile
{
	private string fileName;

	private List<byte> contents;

	private bool isLoaded;

	public DataFile()
	{
		fileName = string.Empty;
		contents = new List<byte>();
		isLoaded = false;
	}

	public string FileName()
	{
		return fileName;
	}

	public void FileName(string value)
	{
		fileName = value;
	}

	public List<byte> Contents()
	{
		return contents;
	}

	public void SetContents(byte[] data)
	{
		contents = new List<byte>(data);
	}

	public byte[] ToBytes()
	{
		return contents.ToArray();
	}

	/// <summary>
	/// Set once the file has been stored on the server.
	/// </summary>
	public void IsLoaded(bool value)
	{
		isLoaded = value;
	}

	/// <summary>
	/// Reads the whole file in chunks of at most 512 bytes. False when the file can't be opened or a
	/// chunk can't be read; the contents are then left as they were.
	/// </summary>
	public bool LoadFrom(string path, ref MemoryManagement memory)
	{
		List<byte> data = new List<byte>();
		if (!memory.OpenFile(path))
		{
			return false;
		}
		uint size = memory.FileSize();
		for (uint offset = 0u; offset < size; )
		{
			uint length = Math.Min(512u, size - offset);
			bool success;
			byte[] chunk = memory.ReadFile(offset, length, out success);
			if (!success)
			{
				memory.CloseFile();
				return false;
			}
			data.AddRange(chunk);
			offset += length;
		}
		memory.CloseFile();
		fileName = path;
		contents = data;
		return true;
	}

	/// <summary>
	/// Replaces the file of this name on the device with the contents, in chunks of at most 512
	/// bytes.
	/// </summary>
	public bool SaveTo(ref MemoryManagement memory)
	{
		if (memory.FileExists(fileName) && memory.DeleteFile(fileName) != 1)
		{
			return false;
		}
		if (memory.CreateFile(fileName) != 1 || !memory.OpenFile(fileName))
		{
			return false;
		}
		byte[] data = contents.ToArray();
		for (uint offset = 0u; offset < data.Length; )
		{
			byte[] chunk = new byte[Math.Min(512, data.Length - (int)offset)];
			Array.Copy(data, (int)offset, chunk, 0, chunk.Length);
			if (!memory.WriteFile(offset, chunk))
			{
				memory.CloseFile();
				return false;
			}
			offset += (uint)chunk.Length;
		}
		memory.CloseFile();
		return true;
	}

	public bool Delete(ref MemoryManagement memory)
	{
		return memory.DeleteFile(fileName) == 1;
	}

	public bool ContainsFile(List<DataFile> files)
	{
		foreach (DataFile file in files)
		{
			if (file.FileName() == fileName)
			{
				return true;
			}
		}
		return false;
	}
}
