using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using SPiComms;

/// <summary>
/// Class implements comms related methods
/// </summary>
public static class RtcClockSync
{
  /// <summary>
  /// Get the server date and time that will be used to ensure the DUG and server
  /// date are in sync.
  /// </summary>
  /// <param name="serverTime">The server time</param>
  /// <returns>
  /// True        Success
  /// False       Failure.
  /// </returns>
  public static bool TryGetServerDateTime(out DateTime serverTime)
  {
    // serverTime starts at DateTime.MinValue so callers get a defined value on every false return,
    // including the exception path.
    serverTime = DateTime.MinValue;

    try
    {
      SqlCommand command = new SqlCommand("SYNC.p_SYNC_GetServerTime")
      {
        CommandType = System.Data.CommandType.StoredProcedure,
        Connection = SqlConnectionManager.GetConnection()
      };

      SqlParameter parameter = new SqlParameter();
      parameter.ParameterName = "@dtmServerTime";
      parameter.SqlDbType = System.Data.SqlDbType.DateTime;
      parameter.Direction = System.Data.ParameterDirection.Output;
      command.Parameters.Add(parameter);

      command.ExecuteNonQuery();

      // A missing output value, or text that does not parse as a date, fails the call rather than
      // handing back MinValue as a real server time.
      if (parameter.Value == null || !DateTime.TryParse(parameter.Value.ToString(), out serverTime))
      {
        SqlConnectionManager.CloseConnection();
        return false;
      }

      SqlConnectionManager.CloseConnection();
      return true;
    }
    catch (Exception exc)
    {
      exc.ToString();
      return false;
    }
  }

  /// <summary>
  /// Ensure the DUG and server times are in sync
  /// </summary>
  /// <param name="memory">Interface to SPi_DLL</param>
  /// <returns>
  /// True        Success
  /// False       Failure.
  /// </returns>
  public static bool SyncRtc(ref MemoryManagement memory)
  {
    bool synced = false;
    DateTime serverDateTime;

    // The unit clock is written only when the server time was read; otherwise synced stays false
    // and the unit is left untouched.
    if (TryGetServerDateTime(out serverDateTime))
    {
      DateTime dugDateTime = DateTime.Now;

      //when the PC time lies within 24 hours of the server time set the DUG clock to the PC time
      if (AppCleanup.IsWithinWindow(serverDateTime, dugDateTime, new TimeSpan(24, 0, 0)))
      {
        // The server time only gates the write. The value written is the PC's local time, read
        // again here, not the server's.
        memory.SetRTCDateTime(DateTime.Now);
        synced = true;
      }
    }

    return synced;
  }
}
