using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using SPiComms;

/// <summary>
/// A job file in the device's root folder. The device marks a file it has written and not yet
/// sent with attribute bit 0x80; a file the program has stored from the server carries bit 0x40
/// (JobLogForm sets 0x40 under the mask 0xC0).
/// </summary>
public sealed class FilePathRecord
{
	public string FilePath;

	public List<byte> Data;

	public bool hasData;

	public string GetFileName()
	{
		return Path.GetFileName(FilePath.Replace('\\', '/'));
	}

	/// <summary>
	/// The files waiting to be sent, with their contents.
	/// </summary>
	public static void FindPendingRecords(ref MemoryManagement memory, out List<FilePathRecord> records)
	{
		records = Find(ref memory, 0x80);
	}

	/// <summary>
	/// The files already stored from the server.
	/// </summary>
	public static void FindCompletedRecords(ref MemoryManagement memory, out List<FilePathRecord> records)
	{
		records = Find(ref memory, 0x40);
	}

	private static List<FilePathRecord> Find(ref MemoryManagement memory, int attribute)
	{
		List<FilePathRecord> records = new List<FilePathRecord>();
		foreach (FolderInfo item in FileListReader.ListFiles("\\", ref memory))
		{
			if ((item.Folder.Attributes & attribute) != 0)
			{
				DataFile file = new DataFile();
				FilePathRecord record = new FilePathRecord();
				record.FilePath = item.Path;
				record.Data = file.LoadFrom(item.Path, ref memory) ? file.Contents() : new List<byte>();
				record.hasData = record.Data.Count > 0;
				records.Add(record);
			}
		}
		return records;
	}

	/// <summary>
	/// Sends a job file to the server, which answers with a file to store on the device: its name
	/// and contents. True when the call completed; errorNumber 0 then means the file was taken, and
	/// any other number is the server's error. errorNumber 6 reports an exception, with its message.
	/// </summary>
	public static bool SaveRecord(uint terminalId, string productionPath, string url, string stamp, byte swActive, bool tokenValid, string filePath, byte[] data, out int errorNumber, out string errorMessage, out string clientName, out byte[] clientData)
	{
		errorNumber = 0;
		errorMessage = string.Empty;
		clientName = string.Empty;
		clientData = new byte[0];
		try
		{
			SqlCommand command = new SqlCommand("p_SaveJobFile")
			{
				CommandType = CommandType.StoredProcedure,
				Connection = SqlConnectionManager.GetConnection()
			};
			if (command.Connection == null)
			{
				errorNumber = 7;
				return false;
			}
			command.Parameters.AddWithValue("@terminalId", terminalId.ToString());
			command.Parameters.AddWithValue("@productionPath", productionPath);
			command.Parameters.AddWithValue("@url", url);
			command.Parameters.AddWithValue("@stamp", stamp);
			command.Parameters.AddWithValue("@swActive", swActive);
			command.Parameters.AddWithValue("@tokenValid", tokenValid);
			command.Parameters.AddWithValue("@filePath", filePath);
			command.Parameters.AddWithValue("@data", data);
			SqlParameter errorParameter = command.Parameters.Add("@errorNumber", SqlDbType.Int);
			errorParameter.Direction = ParameterDirection.Output;
			SqlParameter nameParameter = command.Parameters.Add("@clientName", SqlDbType.NVarChar, 255);
			nameParameter.Direction = ParameterDirection.Output;
			SqlParameter dataParameter = command.Parameters.Add("@clientData", SqlDbType.VarBinary, -1);
			dataParameter.Direction = ParameterDirection.Output;
			command.ExecuteNonQuery();
			if (errorParameter.Value != null && errorParameter.Value != DBNull.Value)
			{
				errorNumber = (int)errorParameter.Value;
			}
			if (nameParameter.Value != null && nameParameter.Value != DBNull.Value)
			{
				clientName = (string)nameParameter.Value;
			}
			if (dataParameter.Value != null && dataParameter.Value != DBNull.Value)
			{
				clientData = (byte[])dataParameter.Value;
			}
			SqlConnectionManager.CloseConnection();
			return true;
		}
		catch (Exception ex)
		{
			errorMessage = ex.Message;
			errorNumber = 6;
			return false;
		}
	}
}
