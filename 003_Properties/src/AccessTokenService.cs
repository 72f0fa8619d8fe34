using System;
using System.Data;
using System.Data.SqlClient;
using SPiComms;

/// <summary>
/// Class to manage silent vehicle communications.
/// </summary>
public static class AccessTokenService
{
  /// <summary>
  /// Download the computerised sat nav start block
  /// </summary>
  /// <param name="ucid">The unit's UCID.</param>
  /// <param name="model">Model.</param>
  /// <param name="CIStatus">The CI status.</param>
  /// <param name="IMSI">The IMSI.</param>
  /// <param name="MSISDN">The MSISDN.</param>
  /// <param name="GSMVersion">The GSM version.</param>
  /// <param name="resultValue">The return code.</param>
  /// <param name="errorString">Error string if exception thrown.</param>
  /// <param name="approvalFlag">The approval flag.</param>
  /// <param name="isAttemptExpired">The is attempt expired.</param>
  /// <param name="onlineMemoryCheckSum">The online memory checksum.</param>
  /// <param name="onlineMemoryChecksumFromServer">The online memory checksum returned by the server.</param>
  /// <returns>
  /// True      Success
  /// False     Exception.
  /// </returns>
  public static bool RequestPincodeToken(UInt32 ucid, DeviceCommands.DeviceType model, string CIStatus, string IMSI, string MSISDN, byte GSMVersion, out int resultValue, out string errorString, out byte approvalFlag, out byte isAttemptExpired, uint onlineMemoryCheckSum, out UInt32 onlineMemoryChecksumFromServer)
  {
    // Every out value is zeroed first so all return paths leave it defined. A resultValue of 0 is
    // also what the success check below tests for.
    resultValue = 0;
    errorString = string.Empty;
    approvalFlag = 0;
    isAttemptExpired = 0;

    onlineMemoryChecksumFromServer = 0;

    SqlDataReader reader = null;

    try
    {
      SqlCommand command = new SqlCommand("p_SILENT_CALLBACK_GetVehicleStartUp");
      command.CommandType = System.Data.CommandType.StoredProcedure;
      command.Connection = SqlConnectionManager.GetConnection();

      // Result code 7 reports a missing connection. The method returns before any parameter is
      // built.
      if (command.Connection == null)
      {
        resultValue = 7;
        return false;
      }

      // The UCID is sent as decimal text. The model is narrowed to a byte before widening to int,
      // so only the low byte of its value reaches the server.
      command.Parameters.AddWithValue("@ucid", ucid.ToString());
      command.Parameters.AddWithValue("@model", (int)(byte)model);
      command.Parameters.AddWithValue("@ciStatus", CIStatus);
      command.Parameters.AddWithValue("@imsi", IMSI);
      command.Parameters.AddWithValue("@msisdn", MSISDN);
      command.Parameters.AddWithValue("@gsmVersion", GSMVersion);

      //server expects checksum in big endian, ie MSB word first followed by LSB word
      //Checksum currently consists of MSB word followed by LSB word
      //so reverse this order and reverse the bytes
      UInt32 swappedChecksum = (onlineMemoryCheckSum << 16) & 0xffff0000;
      // This swaps the two 16-bit words, so 0x12345678 becomes 0x56781234.
      swappedChecksum += (onlineMemoryCheckSum >> 16) & 0x0000ffff;

      // The bytes are stored most significant first, so 0x56781234 is sent as 56 78 12 34.
      byte[] checkSumBytes = new byte[4];
      checkSumBytes[0] = (byte)((swappedChecksum >> 24) & 0xff);
      checkSumBytes[1] = (byte)((swappedChecksum >> 16) & 0xff);
      checkSumBytes[2] = (byte)((swappedChecksum >> 8) & 0xff);
      checkSumBytes[3] = (byte)(swappedChecksum & 0xff);

      command.Parameters.AddWithValue("@onlineMemoryChecksum", new System.Data.SqlTypes.SqlBinary(checkSumBytes));

      SqlParameter approvalFlagParam = new SqlParameter();
      approvalFlagParam.ParameterName = "@flagsToSetMSB";
      approvalFlagParam.SqlDbType = System.Data.SqlDbType.Int;
      approvalFlagParam.Direction = System.Data.ParameterDirection.Output;
      command.Parameters.Add(approvalFlagParam);
      SqlParameter attemptExpiredParam = new SqlParameter();
      attemptExpiredParam.ParameterName = "@flagsToSet";
      attemptExpiredParam.SqlDbType = System.Data.SqlDbType.Int;
      attemptExpiredParam.Direction = System.Data.ParameterDirection.Output;
      command.Parameters.Add(attemptExpiredParam);
      SqlParameter memChecksum = new SqlParameter();
      memChecksum.ParameterName = "@memChecksum";
      memChecksum.SqlDbType = System.Data.SqlDbType.VarBinary;
      memChecksum.Direction = System.Data.ParameterDirection.Output;
      // Size 4 matches the four bytes read back below. A shorter value throws there and is
      // reported as result code 6.
      memChecksum.Size = 4;
      command.Parameters.Add(memChecksum);
      SqlParameter resultParam = new SqlParameter();
      resultParam.ParameterName = "@resultValue";
      resultParam.SqlDbType = System.Data.SqlDbType.Int;
      resultParam.Direction = System.Data.ParameterDirection.Output;
      command.Parameters.Add(resultParam);

      reader = command.ExecuteReader();

      // output parameters are only filled in once the reader is closed
      reader.Close();

      // A NULL result leaves resultValue at 0, so the flags below are still read.
      if (resultParam.Value != null && resultParam.Value != DBNull.Value)
      {
        resultValue = (int)resultParam.Value;
      }

      // Flags and checksum are read only when the server reports 0; otherwise they stay 0. The
      // method still returns true, which means the call completed, not that the unit was approved.
      if (resultValue == 0)
      {
        if (approvalFlagParam.Value != null)
        {
          int outVal;
          // An unparseable value leaves outVal at 0. Only the low byte is kept, so 0x1FF gives
          // 0xFF.
          int.TryParse(approvalFlagParam.Value.ToString(), out outVal);
          approvalFlag = (byte)(outVal & 0x000000ff);
        }

        if (attemptExpiredParam.Value != null)
        {
          int outVal;
          int.TryParse(attemptExpiredParam.Value.ToString(), out outVal);
          isAttemptExpired = (byte)(outVal & 0x000000ff);
        }

        if (memChecksum.Value != null && memChecksum.Value != DBNull.Value)
        {
          byte[] servResult = (byte[])memChecksum.Value;
          // This undoes the send-side encoding. Bytes 56 78 12 34 form 0x56781234, and the word
          // swap below restores 0x12345678.
          UInt32 serverChecksum = (UInt32)servResult[0] << 24;
          serverChecksum += (UInt32)servResult[1] << 16;
          serverChecksum += (UInt32)servResult[2] << 8;
          serverChecksum += servResult[3];

          //server sends checksum big endian, swap the words back to the device order
          onlineMemoryChecksumFromServer = (serverChecksum << 16) & 0xffff0000;
          onlineMemoryChecksumFromServer = onlineMemoryChecksumFromServer + ((serverChecksum >> 16) & 0x0000ffff);
        }
      }

      SqlConnectionManager.CloseConnection();
      return true;
    }
    catch (Exception ex)
    {
      errorString = ex.Message;
      // Result code 6 reports an exception, with its message kept in errorString.
      resultValue = 6;
      SqlConnectionManager.CloseConnection();
      return false;
    }
    finally
    {
      try
      {
        // This closes the reader when an exception came after it was opened. Errors from the close
        // are swallowed so they do not replace the outcome already set.
        if (reader != null)
        {
          reader.Close();
        }
      }
      catch
      {
      }
    }
  }

  /// <summary>
  /// Asks the server for the towbar tokens to apply: the towbar counterpart of
  /// RequestPincodeToken. resultValue 0 means the server answered; 7 means no connection and 6 an
  /// exception, with its message in errorString.
  /// </summary>
  public static bool RequestTowbarTokens(UInt32 ucid, DeviceCommands.DeviceType model, string CIStatus, string IMSI, string MSISDN, byte currentTokens, out int resultValue, out string errorString, out MemoryManagement.SubscriptionType subscription, out byte addedTokens, byte[] subscriptionData, out byte[] tokenData)
  {
    resultValue = 0;
    errorString = string.Empty;
    subscription = MemoryManagement.SubscriptionType.None;
    addedTokens = 0;
    tokenData = new byte[0];

    try
    {
      SqlCommand command = new SqlCommand("p_SILENT_CALLBACK_GetTowbarTokens");
      command.CommandType = System.Data.CommandType.StoredProcedure;
      command.Connection = SqlConnectionManager.GetConnection();

      if (command.Connection == null)
      {
        resultValue = 7;
        return false;
      }

      command.Parameters.AddWithValue("@ucid", ucid.ToString());
      command.Parameters.AddWithValue("@model", (int)(byte)model);
      command.Parameters.AddWithValue("@ciStatus", CIStatus);
      command.Parameters.AddWithValue("@imsi", IMSI);
      command.Parameters.AddWithValue("@msisdn", MSISDN);
      command.Parameters.AddWithValue("@currentTokens", currentTokens);
      command.Parameters.AddWithValue("@subscriptionData", new System.Data.SqlTypes.SqlBinary(subscriptionData));

      SqlParameter subscriptionParam = new SqlParameter("@subscription", System.Data.SqlDbType.Int);
      subscriptionParam.Direction = System.Data.ParameterDirection.Output;
      command.Parameters.Add(subscriptionParam);
      SqlParameter tokensParam = new SqlParameter("@addedTokens", System.Data.SqlDbType.Int);
      tokensParam.Direction = System.Data.ParameterDirection.Output;
      command.Parameters.Add(tokensParam);
      SqlParameter tokenDataParam = new SqlParameter("@tokenData", System.Data.SqlDbType.VarBinary, 8000);
      tokenDataParam.Direction = System.Data.ParameterDirection.Output;
      command.Parameters.Add(tokenDataParam);
      SqlParameter resultParam = new SqlParameter("@resultValue", System.Data.SqlDbType.Int);
      resultParam.Direction = System.Data.ParameterDirection.Output;
      command.Parameters.Add(resultParam);

      command.ExecuteNonQuery();

      if (resultParam.Value != null && resultParam.Value != DBNull.Value)
      {
        resultValue = (int)resultParam.Value;
      }
      if (resultValue == 0)
      {
        if (subscriptionParam.Value != null && subscriptionParam.Value != DBNull.Value)
        {
          subscription = (MemoryManagement.SubscriptionType)(byte)(int)subscriptionParam.Value;
        }
        if (tokensParam.Value != null && tokensParam.Value != DBNull.Value)
        {
          addedTokens = (byte)((int)tokensParam.Value & 0x000000ff);
        }
        if (tokenDataParam.Value != null && tokenDataParam.Value != DBNull.Value)
        {
          tokenData = (byte[])tokenDataParam.Value;
        }
      }

      SqlConnectionManager.CloseConnection();
      return true;
    }
    catch (Exception ex)
    {
      errorString = ex.Message;
      resultValue = 6;
      SqlConnectionManager.CloseConnection();
      return false;
    }
  }

  /// <summary>
  /// Get the sat nav tokens from server
  /// </summary>
  /// <param name="memory">Interface to SPi_DLL</param>
  /// <param name="model">Model of unit</param>
  /// <param name="tokenUnlocked">Indicates whether a device is locked</param>
  /// <returns>
  /// True                        Success
  /// False                       Fail.
  /// </returns>
  public static bool ReadAccessToken(ref MemoryManagement memory, int model, out byte tokenUnlocked)
  {
    bool success = false;

    // Only models 18 and 15 read tokens from the unit. Any other model returns false with
    // tokenUnlocked set to 0.
    if (model == 18)
    {
      uint pincodeTokens;
      tokenUnlocked = memory.GetPincodeAccessTokens(out pincodeTokens);
      success = true;
    }
    else if (model == 15)
    {
      // Model 15 also needs towbar token support; without it the method returns false without
      // reading the unit.
      if (memory.supportsTowbarTokens)
      {
        byte[] towbarTokens;
        tokenUnlocked = memory.GetTowbarTokens(out towbarTokens);
        success = true;
      }
      else
      {
        tokenUnlocked = 0;
        success = false;
      }
    }
    else
    {
      tokenUnlocked = 0;
      success = false;
    }

    return success;
  }
}
