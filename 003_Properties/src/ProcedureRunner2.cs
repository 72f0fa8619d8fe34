public static class ProcedureRunner2
{
	public static bool ExecuteLookup(uint id, DeviceCommands.DeviceType deviceType, string plyr, string pinUsr, string pinBlk, string newPin, out int isValidPin, out string errorMsgGlbl, out byte failedAttVal, uint installId, out uint rovid, out string pinGlb, byte blockPinStatus)
	{

		isValidPin = 0;
		errorMsgGlbl = string.Empty;
		failedAttVal = 0;
		rovid = 0;
		int createValue;
		System.Data.SqlClient.SqlCommand cmd;
		System.Data.SqlClient.SqlParameter prmptOutCreate, prmptOutRovid;
		System.Data.SqlClient.SqlParameter prmptOutOkPin;

		uint swappedInstallId;
		System.Data.SqlClient.SqlParameter prmptOutErrorMsgGlbl;

		uint rawRovid;
		byte[] installIdBytes = new byte[4];
		// Returned unchanged unless a status-0 call yields an @outErrorMsgGlbl value, which is
		// then upper-cased with the invariant culture.
		pinGlb = StringTable.LookupString (1125027219);
		System.Data.SqlClient.SqlDataReader sqlReader = null;
		try
		{
			// Stored Procedure
			cmd = new System.Data.SqlClient.SqlCommand ("setPinForm");
			cmd.CommandType = System.Data.CommandType.StoredProcedure;
			cmd.Connection = SqlConnectionManager.GetConnection ();
			// Without a connection the procedure is never run, and status 7 is returned.
			if (cmd.Connection == null)
			{
				isValidPin = 7;
				return false;
			}

			// 1st
			cmd.Parameters.AddWithValue ("@id", id.ToString (System.Globalization.CultureInfo.InvariantCulture));

			// 2nd
			cmd.Parameters.AddWithValue ("@Fueltype_id", ((int)deviceType));

			// 3rd
			cmd.Parameters.AddWithValue ("@plyr", plyr);

			// 4th
			cmd.Parameters.AddWithValue ("@pinUsr", pinUsr);

			// 5th
			cmd.Parameters.AddWithValue ("@pinBlk", pinBlk);

			// 6th
			cmd.Parameters.AddWithValue ("@pinNew", newPin);

			// 7th
			cmd.Parameters.AddWithValue ("@blockPin", blockPinStatus.ToString (System.Globalization.CultureInfo.InvariantCulture));

			// 8th Install Id
			swappedInstallId = installId << 16 & 0xFFFF0000;
			swappedInstallId = swappedInstallId + (installId >> 16 & 0x0000FFFF);
			installIdBytes [0] = (byte)((swappedInstallId >> 0x18) & 0xFF);
			installIdBytes [1] = (byte)((swappedInstallId >> 0x10) & 0xFF);
			installIdBytes [2] = (byte)((swappedInstallId >> 0x08) & 0xFF);
			installIdBytes [3] = (byte)(swappedInstallId & 0xFF);
			cmd.Parameters.AddWithValue ("@installid", new System.Data.SqlTypes.SqlBinary (installIdBytes));

			// 9st create output parameter
			prmptOutCreate = new System.Data.SqlClient.SqlParameter ();
			prmptOutCreate.ParameterName = "@outCreate";
			prmptOutCreate.SqlDbType = System.Data.SqlDbType.Int;
			prmptOutCreate.Direction = System.Data.ParameterDirection.Output;
			cmd.Parameters.Add (prmptOutCreate);

			// 10th create output parameter
			prmptOutRovid = new System.Data.SqlClient.SqlParameter ();
			prmptOutRovid.ParameterName = "@outRovid";
			prmptOutRovid.SqlDbType = System.Data.SqlDbType.VarBinary;
			prmptOutRovid.Direction = System.Data.ParameterDirection.Output;
			prmptOutRovid.Size = 4;
			cmd.Parameters.Add (prmptOutRovid);

			// 11th create output parameter
			prmptOutOkPin = new System.Data.SqlClient.SqlParameter ();
			prmptOutOkPin.ParameterName = "@outOkPin";
			prmptOutOkPin.SqlDbType = System.Data.SqlDbType.Int;
			prmptOutOkPin.Direction = System.Data.ParameterDirection.Output;
			cmd.Parameters.Add (prmptOutOkPin);

			// 12th
			prmptOutErrorMsgGlbl = new System.Data.SqlClient.SqlParameter ();
			prmptOutErrorMsgGlbl.ParameterName = "@outErrorMsgGlbl";
			prmptOutErrorMsgGlbl.SqlDbType = System.Data.SqlDbType.NVarChar;
			prmptOutErrorMsgGlbl.Size = 10;
			prmptOutErrorMsgGlbl.Direction = System.Data.ParameterDirection.Output;
			cmd.Parameters.Add (prmptOutErrorMsgGlbl);

			// Execute SP
			sqlReader = cmd.ExecuteReader ();
			// Output parameters are only filled once the reader is closed
			sqlReader.Close ();

			// Only status 0 leads to reading the other outputs. A nonzero code leaves them at
			// their defaults, yet the method still returns true.
			if (prmptOutOkPin.Value != null) isValidPin = (int)prmptOutOkPin.Value;
			if (isValidPin == 0)
			{
				// Process output parameter
				if (prmptOutCreate.Value != null && int.TryParse (prmptOutCreate.Value.ToString (), out createValue))
				{
					// Only the low byte is kept: 300 becomes 44.
					failedAttVal = (byte)(createValue & 0xFF);
				}
				// Marshal result to int
				if (prmptOutRovid.Value != null)
				{
					byte[] rovidBytes = (byte[])(prmptOutRovid.Value);
					// Reverses the @installid encoding: bytes 56 78 12 34 assemble to 0x56781234,
					// and the half swap below gives 0x12345678.
					rawRovid = (uint)(rovidBytes [0] << 24);
					rawRovid += (uint)(rovidBytes [1] << 16);
					rawRovid += (uint)(rovidBytes [2] << 8);
					rawRovid += (uint)(rovidBytes [3]);
					rovid = rawRovid << 16 & 0xFFFF0000;
					rovid = rovid + (rawRovid >> 16 & 0x0000FFFF);
				}

				if (prmptOutErrorMsgGlbl.Value != null)
				{
					pinGlb = (string)prmptOutErrorMsgGlbl.Value;
					pinGlb = pinGlb.ToUpperInvariant ();
				}
			}

			sqlReader.Close ();
			SqlConnectionManager.CloseConnection ();
			cmd.Dispose ();
			return true;
		}
		catch (System.Exception ex)
		{
			// Any exception becomes status 6 with its message in errorMsgGlbl. The connection is
			// closed here because the success path's close was skipped.
			errorMsgGlbl = ex.Message;
			isValidPin = 6;
			SqlConnectionManager.CloseConnection ();
			return false;
		}
		finally
		{
			// Closes the reader on every path and swallows errors from that close, so they do not
			// replace the result already decided.
			try
			{
				if (sqlReader != null) sqlReader.Close ();
			}
			catch { }
		}
	}
}
