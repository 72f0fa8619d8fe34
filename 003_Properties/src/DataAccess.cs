/*
 * Saves and queries records through stored procedures on the shared connection from
 * SqlConnectionManager, closes that connection in a finally block and turns any exception into a
 * false result. RecordState holds the fields of one record. SaveRecord sends them and copies back
 * the start and end times the procedure returns. TryLoadRecord looks up a timestamp by id, code
 * and name and also reports the result code the procedure returns.
 */
using System;
using System.Data;
using System.Data.SqlClient;

public static partial class DataAccess
{
	public partial struct RecordState
	{
		private int id;

		private int typeId;

		public RecordHelpers.MixedRecord Owner;

		/// <summary>
		/// Sent to the database only when the record reports that it has a reference number.
		/// </summary>
		public long ReferenceNumber;

		private string code;

		private DateTime startTime;

		private DateTime endTime;

		private DateTime lastUpdate;

		private int count;

		private DateTime confirmTime;

		private int total;

		private int status;

		private bool isConfirmed;

		private bool hasReferenceNumber;

		private DateTime createdAt;

		private DateTime modifiedAt;

		private string note;
	}

	/// <summary>
	/// The record is passed by ref so that the start and end times written back after the call
	/// reach the caller's struct. A struct passed by value would lose them.
	/// </summary>
	public static bool SaveRecord(ref RecordState record)
	{
		SqlConnection connection = null;
		try
		{
			connection = SqlConnectionManager.GetConnection();
			SqlCommand command = new SqlCommand(StringTable.LookupString(1125033277), connection);
			command.CommandType = CommandType.StoredProcedure;
			command.Parameters.AddWithValue(StringTable.LookupString(1125033312), record.GetId());
			command.Parameters.AddWithValue(StringTable.LookupString(1125033334), record.Owner.ToDbValue());
			// Without a reference number the parameter is still sent, as DBNull, rather than left
			// out.
			if (record.HasReferenceNumber())
			{
				command.Parameters.AddWithValue(StringTable.LookupString(1125033629), record.ReferenceNumber);
			}
			else
			{
				command.Parameters.AddWithValue(StringTable.LookupString(1125033629), DBNull.Value);
			}
			command.Parameters.AddWithValue(StringTable.LookupString(1125033718), record.GetProjectName());
			// The start and end times are InputOutput parameters with an explicit DateTime type,
			// so the procedure can replace the values that were sent.
			SqlParameter startTimeParameter = new SqlParameter();
			startTimeParameter.ParameterName = StringTable.LookupString(1125033288);
			startTimeParameter.SqlDbType = SqlDbType.DateTime;
			startTimeParameter.Direction = ParameterDirection.InputOutput;
			startTimeParameter.Value = record.GetStartTime();
			command.Parameters.Add(startTimeParameter);
			SqlParameter endTimeParameter = new SqlParameter();
			endTimeParameter.ParameterName = StringTable.LookupString(1125033311);
			endTimeParameter.SqlDbType = SqlDbType.DateTime;
			endTimeParameter.Direction = ParameterDirection.InputOutput;
			endTimeParameter.Value = record.GetEndTime();
			command.Parameters.Add(endTimeParameter);
			command.Parameters.AddWithValue(StringTable.LookupString(1125033128), record.GetCount());
			command.Parameters.AddWithValue(StringTable.LookupString(1125033151), record.GetTotal());
			command.Parameters.AddWithValue(StringTable.LookupString(1125033100), record.GetCount());
			command.Parameters.AddWithValue(StringTable.LookupString(1125033187), record.GetTotal());
			command.Parameters.AddWithValue(StringTable.LookupString(1125033200), record.GetStatus());
			command.Parameters.AddWithValue(StringTable.LookupString(1125033166), record.GetTypeId());
			command.Parameters.AddWithValue(StringTable.LookupString(1125032992), record.IsConfirmed());
			command.Parameters.AddWithValue(StringTable.LookupString(1125033013), record.GetNote());
			command.ExecuteNonQuery();
			// The record keeps its own time when the procedure returns null for that parameter.
			if (startTimeParameter.Value != null && startTimeParameter.Value != DBNull.Value)
			{
				record.SetStartTime((DateTime)startTimeParameter.Value);
			}
			if (endTimeParameter.Value != null && endTimeParameter.Value != DBNull.Value)
			{
				record.SetEndTime((DateTime)endTimeParameter.Value);
			}
		}
		catch (Exception ex)
		{
			ex.ToString();
			return false;
		}
		finally
		{
			// Runs on both the true and false paths, so the shared connection is always closed.
			SqlConnectionManager.CloseConnection();
		}
		return true;
	}

	/// <summary>
	/// Returns true only when the procedure returns a row and a result code of 0. Otherwise
	/// timestamp stays default, and resultCode holds the procedure's value, or 0 if the procedure
	/// set none. Example: a row with result code 2 gives false, a default timestamp and resultCode
	/// 2.
	/// </summary>
	public static bool TryLoadRecord(uint id, string code, string name, out DateTime timestamp, out int resultCode)
	{
		bool result = false;
		SqlDataReader sqlDataReader = null;
		timestamp = default(DateTime);
		resultCode = 0;
		try
		{
			SqlCommand sqlCommand = new SqlCommand(StringTable.LookupString(1125032962))
			{
				CommandType = CommandType.StoredProcedure,
				Connection = SqlConnectionManager.GetConnection()
			};
			// The numeric id is sent as decimal text.
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125033629), id.ToString());
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125033718), code);
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125033675), name);
			SqlParameter resultParameter = new SqlParameter();
			resultParameter.ParameterName = StringTable.LookupString(1125033384);
			resultParameter.SqlDbType = SqlDbType.Int;
			resultParameter.Direction = ParameterDirection.Output;
			sqlCommand.Parameters.Add(resultParameter);
			sqlDataReader = sqlCommand.ExecuteReader();
			// The output parameter is filled only once the reader is closed, so the row is read
			// before the close and resultCode after it.
			bool hasRow = sqlDataReader.Read();
			// The named column is read only when a row exists.
			DateTime rowTime = hasRow ? SqlConnectionManager.GetDateTime(ref sqlDataReader, StringTable.LookupString(1125033064)) : default(DateTime);
			sqlDataReader.Close();
			if (resultParameter.Value != null && resultParameter.Value != DBNull.Value)
			{
				resultCode = (int)resultParameter.Value;
			}
			if (hasRow && resultCode == 0)
			{
				timestamp = rowTime;
				result = true;
			}
		}
		catch (Exception ex)
		{
			ex.ToString();
		}
		finally
		{
			SqlConnectionManager.CloseConnection();
		}
		return result;
	}
}
