/*
 * Records one audit entry by running a stored procedure on the shared connection from
 * SqlConnectionManager and reports the outcome as a bool instead of throwing. The serial number is
 * sent as its decimal text, and the access-token parameter goes along only when accessTokenRead is
 * set. The shared connection is closed after success and after any exception, so callers never
 * close it.
 */
using System;
using System.Data;
using System.Data.SqlClient;

public static class AuditWriter
{
	public static bool WriteAuditEntry(uint serialNumber, DeviceCommands.DeviceType deviceType, string code, string name, string details, int value, byte accessToken, bool accessTokenRead)
	{
		try
		{
			SqlCommand sqlCommand = new SqlCommand(StringTable.LookupString(1125039554));
			sqlCommand.CommandType = CommandType.StoredProcedure;
			sqlCommand.Connection = SqlConnectionManager.GetConnection();
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125033629), serialNumber.ToString());
			// The enum is narrowed to a byte and then widened to int, so the procedure receives
			// the device type's number and not its name.
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125033841), (int)(byte)deviceType);
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125033718), code);
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125033675), name);
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125039578), details);
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125039407), value);
			// Without accessTokenRead the parameter is left out of the call entirely, not sent as
			// zero.
			if (accessTokenRead)
			{
				sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125039421), accessToken);
			}
			sqlCommand.ExecuteNonQuery();
			SqlConnectionManager.CloseConnection();
		}
		catch (Exception ex)
		{
			ex.ToString();
			SqlConnectionManager.CloseConnection();
			// A failure anywhere, including opening the connection, ends here as false.
			return false;
		}
		return true;
	}
}
