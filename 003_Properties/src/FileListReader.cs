using System;
using System.Collections.Generic;
using System.Text;
using SPiComms;

public static class FileListReader
{
	/// <summary>
	/// Lists a folder on the device. A folder opened as a file reads as 54-byte entries: the name,
	/// NUL-padded to 50 bytes, then the attribute bits little-endian in bytes 50 to 53. Each entry's
	/// path is the folder's path, one backslash and its name.
	/// </summary>
	public static List<FolderInfo> ListFiles(string path, ref MemoryManagement memory)
	{
		List<FolderInfo> list = new List<FolderInfo>();
		if (memory.OpenFile(path))
		{
			uint size = memory.FileSize();
			for (uint offset = 0u; offset + 54u <= size; offset += 54u)
			{
				bool success;
				byte[] entry = memory.ReadFile(offset, 54u, out success);
				if (!success)
				{
					break;
				}
				int length = Array.IndexOf<byte>(entry, 0, 0, 50);
				FolderInfo info = default(FolderInfo);
				info.Folder = new FolderList();
				info.Folder.FileName = Encoding.ASCII.GetString(entry, 0, length < 0 ? 50 : length);
				info.Folder.Attributes = entry[50] | entry[51] << 8 | entry[52] << 16 | entry[53] << 24;
				info.Path = path.TrimEnd('\\') + "\\" + info.Folder.FileName;
				list.Add(info);
			}
			memory.CloseFile();
		}
		return list;
	}
}
