/*
 * Synchronizes license records from a SQL Server stored procedure and throttles the sync with a
 * timestamp kept under HKEY_CURRENT_USER. CheckAndLoad is the main path: it compares the stored
 * time against a two-hour window, checks reachability by DNS, loads four connection values from
 * RegistrySettings into static fields, passes them to FetchRecords, and maps the outcome to a
 * SyncStatus. The timestamp is written only after a successful, non-rejected fetch or by
 * RefreshIfStale. When MainForm.offlineMode is set, reachability, fetching and code validation all
 * succeed without contacting a server, and FetchRecords returns one locally built record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Net;

public static partial class LicenseManager
{
    public partial struct LicenseRecord
    {
        /// <summary>
        /// The record's data lives in eight private fields, so FetchRecords fills each record only
        /// through calls to the struct's own methods.
        /// </summary>
        private int fa;
        private string fb;
        private int fc;
        private int fd;
        private string fe;
        private DateTime ff;
        private int fg;
        private bool fh;
    }

    /// <summary>
    /// LoadRegistration fills these shared static fields and CheckAndLoad reads them, so they must
    /// be loaded before FetchRecords is called, and each load overwrites the previous values.
    /// </summary>
    private static string registeredUser;
    private static string registeredKey;
    private static string registeredOption1;
    private static string registeredOption2;

    /// <summary>
    /// Every non-success exit sets records to an empty array, so callers never receive null. The
    /// server is contacted only when more than two hours have passed since the stored check time or
    /// force is true; otherwise Failed is returned with no lookup. Example: a stored time 90
    /// minutes old with force false returns Failed, while 150 minutes old goes on to the
    /// reachability test.
    /// </summary>
    public static SyncStatus CheckAndLoad(out LicenseRecord[] records, bool force, out string message)
    {
        DateTime now = DateTime.Now;
        message = string.Empty;

        if (now - GetLastCheckTime() > TimeSpan.FromHours(2) || force)
        {
            if (IsServerReachable())
            {
                if (LoadRegistration())
                {
                    int resultCode =0;
                    // The stored server name and database name go in as the user and key
                    // arguments, and the user name and token as the two options, in that order.
                    if( FetchRecords( registeredUser, registeredKey, registeredOption1, registeredOption2, out records, out resultCode, out message ) )
                    {
                        // FetchRecords succeeded but the procedure reported code 1, so any records
                        // are discarded and the check time is not saved, which lets the next call
                        // retry.
                        if( resultCode == 1 )
                        {
                            records = new LicenseRecord[0];
                            return SyncStatus.Rejected;
                        }

                        // Saving only here restarts the two-hour window on success; failed or
                        // rejected attempts leave the old time in place.
                        SaveLastCheckTime();
                        return SyncStatus.Success;
                    }
                    
                        
                    records = new LicenseRecord[0];
                    return SyncStatus.Failed;
                }
                else
                {
                    records = new LicenseRecord[0];
                    return SyncStatus.NotRegistered;
                }
            }

            records = new LicenseRecord[0];
            return SyncStatus.ServerUnreachable;
        }

        records = new LicenseRecord[0];
        return SyncStatus.Failed;
    }

    /// <summary>
    /// Unlike CheckAndLoad, this uses a one-hour threshold and contacts nothing: if the stored time
    /// is older than an hour, it stamps the current time and returns true. Example: a check 70
    /// minutes ago returns true, and a second call within the next hour returns false.
    /// </summary>
    public static bool RefreshIfStale()
    {
        if( DateTime.Now - GetLastCheckTime() > TimeSpan.FromHours(1) )
        {
            SaveLastCheckTime();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Opens or creates the settings subkey and parses the stored text with DateTime.Parse in the
    /// current culture, matching the DateTime.Now.ToString() format written by SaveLastCheckTime. A
    /// missing value makes GetValue return null, so ToString throws and the catch returns the fixed
    /// fallback time; a parse failure, for instance after a culture change, takes the same path.
    /// </summary>
    private static DateTime GetLastCheckTime()
    {
        try
        {
            Microsoft.Win32.RegistryKey currentUser = Microsoft.Win32.Registry.CurrentUser;
            Microsoft.Win32.RegistryKey settingsKey = currentUser.CreateSubKey(StringTable.fv(186367143) + LocalizedResources.GetString07() + StringTable.fv(186367127) + LocalizedResources.GetString16() + StringTable.fv(186366946));
            string storedValue = settingsKey.GetValue(StringTable.fv(186366923)).ToString();
            currentUser.Close();
            settingsKey.Close();
            return DateTime.Parse(storedValue);
        }
        catch
        {
            return DateTime.Parse(StringTable.fv(186366907));
        }
    }

    /// <summary>
    /// Writes the current local time as text under the same subkey and value name that
    /// GetLastCheckTime reads; any registry error is swallowed and reported as false, which the
    /// callers here ignore.
    /// </summary>
    private static bool SaveLastCheckTime()
    {
        try
        {
            Microsoft.Win32.RegistryKey currentUser = Microsoft.Win32.Registry.CurrentUser;
            Microsoft.Win32.RegistryKey settingsKey = currentUser.CreateSubKey(StringTable.fv(186367143) + LocalizedResources.GetString07() + StringTable.fv(186367127) + LocalizedResources.GetString16() + StringTable.fv(186366946));
            settingsKey.SetValue(StringTable.fv(186366923), DateTime.Now.ToString());
            currentUser.Close();
            settingsKey.Close();
        }
        catch
        {            
            return false;
        }
        return true;
    }

    public static bool IsServerReachable()
    {
        // When MainForm.offlineMode is set, no lookup is made and the server counts as reachable.
        if( MainForm.offlineMode )
        {
            return true;
        }

        // Reachability means only that the host name resolves through DNS; no database connection
        // is attempted, and any resolution exception yields false.
        try
        {
            Dns.GetHostEntry(StringTable.fv(186366888));
        }
        catch
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// resultCode stays 0 on a normal fetch, is 7 when no connection could be obtained, and is 6
    /// when any exception is thrown, in which case errorMessage holds the exception text and false
    /// is returned. Any other value comes from the procedure's integer output parameter.
    /// </summary>
    public static bool FetchRecords(string user, string key, string option1, string option2, out LicenseRecord[] records, out int resultCode, out string errorMessage)
    {
        List<LicenseRecord> list = new List<LicenseRecord>();
        resultCode = 0;
        errorMessage = string.Empty;

        if (!MainForm.offlineMode)
        {
            SqlDataReader reader = null;

            try
            {
                SqlCommand command = new SqlCommand(StringTable.fv(186366877)) { CommandType = CommandType.StoredProcedure, Connection = SqlConnectionManager.GetConnection() };

                if (command.Connection == null)
                {
                    resultCode = 7;
                    records = new LicenseRecord[0];
                    return false;
                }

                command.CommandTimeout = 60;
                command.Parameters.AddWithValue(StringTable.fv(186366589), user);
                command.Parameters.AddWithValue(StringTable.fv(186366560), key);
                command.Parameters.AddWithValue(StringTable.fv(186366544), option1);
                command.Parameters.AddWithValue(StringTable.fv(186366531), option2);
                SqlParameter resultParameter = new SqlParameter();
                resultParameter.ParameterName = StringTable.fv(186366515);
                resultParameter.SqlDbType = SqlDbType.Int;
                resultParameter.Direction = ParameterDirection.Output;
                command.Parameters.Add(resultParameter);
                reader = command.ExecuteReader();

                if( resultParameter.Value != null )
                {
                    resultCode = ( int ) resultParameter.Value;
                }

                // Rows are read only when the code is still 0. A nonzero code returns true with an
                // empty list, which CheckAndLoad treats as Rejected when the code is 1 and as
                // Success otherwise.
                if( resultCode == 0 )
                {
                    while( reader.Read() )
                    {
                        LicenseRecord record = new LicenseRecord();
                        record.fi(SqlConnectionManager.GetInt(ref reader, StringTable.fv(186366502)));
                        record.fi(SqlConnectionManager.GetString(ref reader, StringTable.fv(186366495)));
                        record.fj(( int ) SqlConnectionManager.GetLong(ref reader, StringTable.fv(186366473)));
                        record.fk(( int ) SqlConnectionManager.GetLong(ref reader, StringTable.fv(186366719)));
                        record.fj(SqlConnectionManager.GetString(ref reader, StringTable.fv(186366700)));
                        record.fi(SqlConnectionManager.GetDateTime(ref reader, StringTable.fv(186366681)));
                        record.fl(( int ) SqlConnectionManager.GetLong(ref reader, StringTable.fv(186366669)));
                        record.fi(false);
                        list.Add(record);
                    }
                }

                reader.Close();
                SqlConnectionManager.CloseConnection();
            }
            catch( Exception ex )
            {
                resultCode = 6;
                records = new LicenseRecord[0];
                errorMessage = ex.Message;
                return false;
            }
            finally
            {
                // Reader and connection are closed again here so they are released even when an
                // exception skipped the closes above; an error from closing the reader is ignored.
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
                SqlConnectionManager.CloseConnection();
            }
        }

        // This is a separate check rather than an else. When MainForm.offlineMode is set, the SQL
        // block is skipped and exactly one locally built record is returned.
        if (MainForm.offlineMode)
        {
            LicenseRecord demoRecord = new LicenseRecord();
            demoRecord.fi(0);

            // Falls back to a fixed string when LocalizedResources.GetString09 returns null or
            // empty.
            if (LocalizedResources.GetString09() != null && LocalizedResources.GetString09().Length > 0)
            {
                demoRecord.fi(LocalizedResources.GetString09());
            }
            else
            {
                demoRecord.fi(StringTable.fv(186366654));
            }

            demoRecord.fi(demoRecord.hh() + StringTable.fv(186366606));
            demoRecord.fj(0);
            demoRecord.fk(3);
            demoRecord.fj(LocalizedResources.GetString19());
            demoRecord.fi(DateTime.Now);
            demoRecord.fl(1);
            demoRecord.fi(false);
            list.Add(demoRecord);
        }

        records = list.ToArray();
        return true;
    }

    /// <summary>
    /// Sends the code as a string parameter and reads the procedure's return value; only a value
    /// that parses as a nonzero integer gives true. Zero, null or an unparseable value gives false,
    /// and any exception is discarded and also gives false. Example: a return value of 5 gives
    /// true, and 0 gives false.
    /// </summary>
    public static bool ValidateCode( int code )
    {
        if( !MainForm.offlineMode )
        {
            try
            {
                SqlCommand command = new SqlCommand( StringTable.fv( 186366285 ) )
                {
                    CommandType = CommandType.StoredProcedure,
                    Connection = SqlConnectionManager.GetConnection()
                };
                command.Parameters.AddWithValue( StringTable.fv( 186366243 ), code.ToString() );
                SqlParameter returnParameter = new SqlParameter();
                returnParameter.ParameterName = StringTable.fv( 186366233 );
                returnParameter.SqlDbType = SqlDbType.Int;
                returnParameter.Direction = ParameterDirection.ReturnValue;
                command.Parameters.Add( returnParameter );
                command.ExecuteNonQuery();
                {
                    if( returnParameter.Value != null )
                    {
                        int result;
                        if( Int32.TryParse( returnParameter.Value.ToString(), out result ) )
                        {
                            if( result != 0 )
                            {
                                SqlConnectionManager.CloseConnection();
                                return true;
                            }
                        }
                    }
                }

                SqlConnectionManager.CloseConnection();
                return false;
            }
            catch( Exception ex )
            {
                ex.ToString();
                return false;
            }
            finally
            {
                // Runs on every exit, so the connection is closed even after an exception; on the
                // normal paths it is closed a second time.
                SqlConnectionManager.CloseConnection();
            }
        }

        // When MainForm.offlineMode is set, every code is accepted without a server call.
        return true;
    }

    /// <summary>
    /// Refills all four shared fields from RegistrySettings on every call and reports registration
    /// only when both the server name and the database name are non-empty; the user name and token
    /// may be empty. Example: a server name with an empty database name returns false, so
    /// CheckAndLoad reports NotRegistered.
    /// </summary>
    private static bool LoadRegistration()
    {
        Boolean bExistingRegKeyValues = false;
        registeredUser = RegistrySettings.LoadServerName();
        registeredKey = RegistrySettings.LoadDatabaseName();
        registeredOption1 = RegistrySettings.LoadUserName();
        registeredOption2 = RegistrySettings.LoadAuthToken();

        if (registeredUser.Length > 0 && registeredKey.Length > 0)
            bExistingRegKeyValues = true;

        return bExistingRegKeyValues;
    }
}
