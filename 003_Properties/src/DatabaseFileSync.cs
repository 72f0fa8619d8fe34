/*
 * Exchanges one device-memory file with a SQL Server database through a stored procedure. The
 * file's current contents, if any, are sent along with the device's identity. Any file the
 * procedure hands back then replaces the stored one. Results come back mainly through errorCode;
 * errorMessage is set only when the database call throws, and statusCode comes from an output
 * parameter. The database step, including closing its connection, finishes before the device file
 * is rewritten.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Globalization;
using SPiComms;

public static class DatabaseFileSync
{
	/// <summary>
	/// Returns false only when no connection is available or the database call throws. When memory
	/// is null or rewriting the file fails it still returns true, so callers must check errorCode,
	/// which is 0 on success.
	/// </summary>
	public static bool SyncStoredFileWithDatabase(ref MemoryManagement memory, uint serialNumber, DeviceCommands.DeviceType deviceType, string projectName, string siteName, string locationName, out int errorCode, out string errorMessage, out byte statusCode)
	{
		errorCode = 0;
		errorMessage = string.Empty;
		statusCode = 0;
		SqlCommand command;
		string fileName = StringTable.LookupString(1125037758);
		SqlParameter fileParameter, statusParameter, resultParameter;
		SqlDataReader reader;
		byte[] receivedData;
		// Stays empty when the file is missing, cannot be opened or has size 0, so the procedure
		// then receives a zero-length binary value.
		byte[] storedData = Array.Empty<byte>();
		receivedData = Array.Empty<byte>();
		if (memory != null)
		{
			if (memory.FileExists(fileName) && memory.OpenFile(fileName))
			{
				uint size = memory.FileSize();
				if (size > 0u)
				{
					storedData = memory.ReadFile(0u, size);
				}
			}
			reader = null;
			try
			{
				command = new SqlCommand(StringTable.LookupString(1125037719));
				command.CommandType = CommandType.StoredProcedure;
				command.Connection = SqlConnectionManager.GetConnection();
				if (command.Connection == null)
				{
					errorCode = 7;
					return false;
				}
				command.Parameters.AddWithValue(StringTable.LookupString(1125033629), serialNumber.ToString(CultureInfo.InvariantCulture));
				command.Parameters.AddWithValue(StringTable.LookupString(1125033841), (int)(byte)deviceType);
				command.Parameters.AddWithValue(StringTable.LookupString(1125033718), projectName);
				command.Parameters.AddWithValue(StringTable.LookupString(1125033675), siteName);
				command.Parameters.AddWithValue(StringTable.LookupString(1125033691), locationName);
				command.Parameters.AddWithValue(StringTable.LookupString(1125037812), new SqlBinary(storedData));
				statusParameter = new SqlParameter();
				statusParameter.ParameterName = StringTable.LookupString(1125033254);
				statusParameter.SqlDbType = SqlDbType.Int;
				statusParameter.Direction = ParameterDirection.Output;
				command.Parameters.Add(statusParameter);
				fileParameter = new SqlParameter();
				fileParameter.ParameterName = StringTable.LookupString(1125037774);
				fileParameter.SqlDbType = SqlDbType.VarBinary;
				fileParameter.Direction = ParameterDirection.Output;
				// A size of int.MaxValue lets the output binary be of any length, so a returned
				// file is not cut short.
				fileParameter.Size = int.MaxValue;
				command.Parameters.Add(fileParameter);
				resultParameter = new SqlParameter();
				resultParameter.ParameterName = StringTable.LookupString(1125033384);
				resultParameter.SqlDbType = SqlDbType.Int;
				resultParameter.Direction = ParameterDirection.Output;
				command.Parameters.Add(resultParameter);
				// The procedure runs through a reader that is closed at once, because output
				// parameter values are only filled in after the reader is closed.
				reader = command.ExecuteReader();
				reader.Close();
				if (resultParameter.Value != null && resultParameter.Value != DBNull.Value)
				{
					errorCode = (int)resultParameter.Value;
				}
				if (errorCode == 0)
				{
					if (statusParameter.Value != null)
					{
						int status;
						if (int.TryParse(statusParameter.Value.ToString(), out status))
						{
							// Only the low byte is kept: a status of 300 becomes 300 & 255 = 44.
							// Text that does not parse as an int gives 0.
							statusCode = (byte)(status & 255);
						}
						else
						{
							statusCode = 0;
						}
					}
					if (fileParameter.Value != null && fileParameter.Value != DBNull.Value)
					{
						receivedData = (byte[])fileParameter.Value;
					}
				}
				command.Dispose();
				SqlConnectionManager.CloseConnection();
			}
			catch (Exception ex)
			{
				errorMessage = ex.Message;
				errorCode = 6;
				SqlConnectionManager.CloseConnection();
				return false;
			}
			finally
			{
				try
				{
					if (reader != null)
					{
						reader.Close();
					}
				}
				catch
				{
				}
			}
			// The device file is replaced only when the procedure reported no error and returned a
			// non-empty file; otherwise the stored file is left as it was.
			if (errorCode == 0 && receivedData.Length != 0)
			{
				if (memory.FileExists(fileName))
				{
					// An existing file is deleted and created again so the new contents start on
					// an empty file; any failed step sets errorCode to 108 and skips the write.
					if (memory.DeleteFile(fileName) != 1 || memory.CreateFile(fileName) != 1)
					{
						errorCode = 108;
					}
				}
				else if (memory.CreateFile(fileName) != 1)
				{
					errorCode = 108;
				}
				if (errorCode == 0)
				{
					if (memory.OpenFile(fileName))
					{
						if (!memory.SDWriteFile(0u, receivedData))
						{
							errorCode = 108;
						}
					}
					else
					{
						errorCode = 108;
					}
				}
			}
		}
		else
		{
			errorCode = 100;
		}
		return true;
	}
}
