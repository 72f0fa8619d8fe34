/*
 * Looks up devices by serial number and records by id through stored procedures on the connection
 * that SqlConnectionManager hands out, and maps device types and protocol strings to numbers. The
 * two device queries share one pattern. Each builds a stored-procedure command with output
 * parameters, runs and closes a reader so those outputs are filled, and copies them into out
 * arguments only when the returned status is 1. Every database method ends by calling
 * SqlConnectionManager.CloseConnection, on success and on failure alike. In trial mode the device
 * queries answer from LocalizedResources without touching the database. GetProtocolCode and
 * GetToolCategory are plain table lookups that keep no state.
 */
using System;
using System.Data.SqlClient;
using System.Data;

public sealed class DeviceCommands
{
    #region Enums
    /// <summary>
    /// Byte-backed enum, so every value fits 0 to 255. Members without an explicit value take the
    /// previous value plus one, and the gaps between explicit values have no names. A cast from a
    /// number outside the named set still yields a DeviceType, because enum casts are not checked
    /// against the declared members.
    /// </summary>
    public enum DeviceType : byte
    {
        MAP_DESTROYED = 0,
        /// <summary>
        /// Setting MAP to 3 leaves 1 and 2 without a name.
        /// </summary>
        MAP = 3,
        /// <summary>
        /// Ford is implicitly 4 and EOBD is 5.
        /// </summary>
        Ford,
        EOBD,
        /// <summary>
        /// G2 restarts the sequence at 14, so SPi is 15.
        /// </summary>
        G2 = 14,
        SPi,
        /// <summary>
        /// VST is 18, which puts WestfaliaAutoCode at 19, DE3222 at 20 and so on up to AlcarTech100
        /// at 53.
        /// </summary>
        VST = 18,
        WestfaliaAutoCode,
        DE3222,
        NyquistSPi,
        ServiceScan,
        KeyScan,
        EECDPF,
        ECPDPF,
        STMAT,
        ExideBRT12,
        LaseriMAT,
        MotorscanMAT,
        YuasaYuFit,
        HalfordsMAT,
        SPDMAT,
        BannerBBST,
        MarshallPowerBRT12MP,
        PlatinumConnectTool,
        TABBatteryReplacementTool,
        GSYuFit,
        AlbaMAT,
        ManbatEcobatBatteryValidationTool,
        CenturyYuFit,
        PagidMAT,
        BartecQST300,
        WestfaliaAutocodeMini,
        DiagnosticBoxTDB1000,
        BartecTech100,
        SPDSDMAT,
        CooperDPFTool,
        HaymanReeseSmartCode,
        BUSAQST,
        WestfaliaAutoCodeV3,
        PlusQuipEQP061,
        ReviveServiceScan,
        AlcarTech100,
        /// <summary>
        /// Jumping to 56 leaves 54 and 55 unnamed.
        /// </summary>
        NyquistSDMAT = 56,
        /// <summary>
        /// After 59 the implicit sequence runs RandJBatteriesRedMAT 60, RAMCAR 61, TAGPCT01 62,
        /// CenturyYuFitSDMAT 63 and UNKNOWN 64.
        /// </summary>
        AssociatedEquipment120200 = 59,
        RandJBatteriesRedMAT,
        RAMCAR,
        TAGPCT01,
        CenturyYuFitSDMAT,
        UNKNOWN,
        /// <summary>
        /// 0xFF is 255, the largest value a byte-backed member can hold.
        /// </summary>
        NOT_SET = 0xFF
    }
    #endregion Enums

    #region Methods
    //------------------------------------------------------------------------------------------
    #region GetDeviceStatus(uint, out string, out DeviceCommands.DeviceType)
    public static bool GetDeviceStatus(uint serialNumber, out string name, out DeviceCommands.DeviceType deviceType)
    {
        // Stays false unless the procedure reports status 1 and no exception is thrown.
        bool result = false;
        // These defaults are what a caller sees after a failed lookup, or after an exception
        // thrown before the out values are overwritten.
        deviceType = DeviceCommands.DeviceType.UNKNOWN;
        name = string.Empty;
        byte typeValue;
        SqlDataReader reader = null;
        SqlCommand command; SqlParameter nameParam, typeParam, statusParam;
        // Trial mode returns true without a query. The type comes from a resource string parsed as
        // a byte, so non-numeric text gives UNKNOWN, while "21" gives NyquistSPi.
        if (MainForm.trialMode)
        {
            name = LocalizedResources.GetString09();
            if (byte.TryParse(LocalizedResources.GetString17(), out typeValue))
                deviceType = (DeviceCommands.DeviceType)typeValue;
            else
                deviceType = DeviceCommands.DeviceType.UNKNOWN;
            return true;
        }
        try
        {
            command                  = new SqlCommand(StringTable.LookupString(1125038368));
            command.CommandType      = CommandType.StoredProcedure;
            // The connection comes from the shared manager and is released through CloseConnection
            // rather than by disposing the command.
            command.Connection       = SqlConnectionManager.GetConnection();
            // The command may run for up to 600 seconds before the client gives up.
            command.CommandTimeout   = 600;
            // The serial number is sent as its decimal text, so 1234 becomes "1234".
            command.Parameters.AddWithValue(StringTable.LookupString(1125033629), serialNumber.ToString());
            typeParam                  = new SqlParameter();
            typeParam.ParameterName    = StringTable.LookupString(1125038393);
            // The device type comes back as an Int and is later cast to the byte-backed enum.
            typeParam.SqlDbType        = SqlDbType.Int;
            typeParam.Direction        = ParameterDirection.Output;
            command.Parameters.Add(typeParam);
            nameParam                  = new SqlParameter();
            nameParam.ParameterName    = StringTable.LookupString(1125038341);
            // Name output is VarChar limited to 50 characters. GetDeviceDetails uses NVarChar for
            // the same value.
            nameParam.SqlDbType        = SqlDbType.VarChar;
            nameParam.Size             = 50;
            nameParam.Direction        = ParameterDirection.Output;
            command.Parameters.Add(nameParam);
            statusParam                  = new SqlParameter();
            statusParam.ParameterName    = StringTable.LookupString(1125032879);
            // The status output decides whether any other output is used.
            statusParam.SqlDbType        = SqlDbType.TinyInt;
            statusParam.Direction        = ParameterDirection.Output;
            command.Parameters.Add(statusParam);

            // Only output parameters are read here, so the reader is opened just to run the
            // procedure and is closed at once.
            reader = command.ExecuteReader();
            // Output parameters are only filled once the reader is closed.
            reader.Close();

            // Only a status of exactly 1 counts as success. A database NULL comes back as DBNull,
            // whose text is empty, so int.Parse throws and the catch turns the call into false.
            if (statusParam.Value != null && int.Parse(statusParam.Value.ToString()) == 1) result = true;
            if (result)
                if (typeParam.Value != null)
                    deviceType = (DeviceCommands.DeviceType)int.Parse(typeParam.Value.ToString());
            if (result == true)
                if (nameParam.Value != null)
                    name = nameParam.Value.ToString();
            // Closes the shared connection on the success path. The catch does the same on
            // failure.
            SqlConnectionManager.CloseConnection();
        }
        catch (Exception ex)
        {
            // The inner try keeps an exception from Close from escaping the handler.
            try
            {
                if (reader != null) reader.Close();
            }
            catch { }
            SqlConnectionManager.CloseConnection();
            // The exception text is built and dropped, so the only sign of a failure is the false
            // result.
            ex.ToString();
            // Any out value assigned before the throw keeps that value. For example, if name
            // conversion never runs, name stays empty.
            result = false;
        }
        finally
        {
            // Runs on every path. The reader may already have been closed above.
            if (reader != null) reader.Close();
        }

        return result;
    }
    #endregion

    #region GetDeviceDetails(uint, out string, out DeviceCommands.DeviceType, out int, out string)
    /// <summary>
    /// Same flow as GetDeviceStatus, with two more outputs: a numeric category and a description.
    /// All four out values are set only when the status is 1.
    /// </summary>
    public static bool GetDeviceDetails(uint serialNumber, out string name, out DeviceCommands.DeviceType deviceType, out int category, out string description)
    {
        bool result = false;
        deviceType = DeviceCommands.DeviceType.UNKNOWN;
        name = string.Empty;
        category = 0;
        description = string.Empty;
        byte typeValue;
        SqlDataReader reader = null;
        SqlCommand command; SqlParameter nameParam, typeParam, categoryParam, descriptionParam, statusParam;
        // Trial mode also fills category and description from resources. A non-numeric category
        // string leaves category at 0.
        if (MainForm.trialMode)
        {
            name = LocalizedResources.GetString09();
            if (byte.TryParse(LocalizedResources.GetString17(), out typeValue))
                deviceType = (DeviceCommands.DeviceType)typeValue;
            else
                deviceType = DeviceCommands.DeviceType.UNKNOWN;
            if (!int.TryParse(LocalizedResources.GetString18(), out category))
                category = 0;
            description = LocalizedResources.GetString19();
            return true;
        }
        try
        {
            // Runs a different stored procedure from GetDeviceStatus, but sends the serial number
            // under the same parameter name.
            command                  = new SqlCommand(StringTable.LookupString(1125038353));
            command.CommandType      = CommandType.StoredProcedure;
            command.Connection       = SqlConnectionManager.GetConnection();
            command.CommandTimeout   = 600;
            command.Parameters.AddWithValue(StringTable.LookupString(1125033629), serialNumber.ToString());
            typeParam                  = new SqlParameter();
            typeParam.ParameterName    = StringTable.LookupString(1125038393);
            typeParam.SqlDbType        = SqlDbType.Int;
            typeParam.Direction        = ParameterDirection.Output;
            command.Parameters.Add(typeParam);
            nameParam                  = new SqlParameter();
            nameParam.ParameterName    = StringTable.LookupString(1125038341);
            // The name here is NVarChar(50), so non-ASCII text is kept.
            nameParam.SqlDbType        = SqlDbType.NVarChar;
            nameParam.Size             = 50;
            nameParam.Direction        = ParameterDirection.Output;
            command.Parameters.Add(nameParam);
            categoryParam                  = new SqlParameter();
            // The category comes back as an Int. A NULL causes the same parse failure described
            // for the status.
            categoryParam.ParameterName    = StringTable.LookupString(1125038845);
            categoryParam.SqlDbType        = SqlDbType.Int;
            categoryParam.Direction        = ParameterDirection.Output;
            command.Parameters.Add(categoryParam);
            descriptionParam                  = new SqlParameter();
            descriptionParam.ParameterName    = StringTable.LookupString(1125038455);
            descriptionParam.SqlDbType        = SqlDbType.NVarChar;
            // Description output holds up to 255 characters.
            descriptionParam.Size             = 255;
            descriptionParam.Direction        = ParameterDirection.Output;
            command.Parameters.Add(descriptionParam);
            statusParam                  = new SqlParameter();
            statusParam.ParameterName    = StringTable.LookupString(1125032879);
            statusParam.SqlDbType        = SqlDbType.TinyInt;
            statusParam.Direction        = ParameterDirection.Output;
            command.Parameters.Add(statusParam);

            reader = command.ExecuteReader();
            // Output parameters are only filled once the reader is closed.
            reader.Close();

            // Status 1 is again the only value that enables copying the outputs.
            if (statusParam.Value != null && int.Parse(statusParam.Value.ToString()) == 1) result = true;

            if (result == true)
                if (typeParam.Value != null)
                    deviceType = (DeviceCommands.DeviceType)int.Parse(typeParam.Value.ToString());

            if (result == true)
                if (nameParam.Value != null)
                    name = nameParam.Value.ToString();

            if (result == true)
                if (categoryParam.Value != null)
                    category = int.Parse(categoryParam.Value.ToString());

            if (result == true)
                if (descriptionParam.Value != null)
                    description = descriptionParam.Value.ToString();
            // Closes the shared connection on success. The catch closes it on failure.
            SqlConnectionManager.CloseConnection();
        }
        catch (Exception ex)
        {
            try
            {
                if (reader != null) reader.Close();
            }
            catch { }
            SqlConnectionManager.CloseConnection();
            ex.ToString();
            // On failure any outputs already copied are kept, and the result is false.
            result = false;
        }
        finally
        {
            if (reader != null)
                reader.Close();
        }

        return result;
    }
    #endregion

    #region GetProtocolCode(string)
    /// <summary>
    /// Maps a protocol string to a number with ordinal, case-sensitive equality, testing each
    /// candidate in order and stopping at the first match. A null or unmatched string returns 0.
    /// The results 15, 18, 19, 20, 21, 22, 23 and 33 equal the DeviceType values of SPi, VST,
    /// WestfaliaAutoCode, DE3222, NyquistSPi, ServiceScan, KeyScan and BannerBBST.
    /// </summary>
    public static int GetProtocolCode(string protocol)
    {
        int code = 0;
        if (protocol == StringTable.LookupString(1125038411))
        {
            code = 15;
        }
        else if (protocol == StringTable.LookupString(1125038417))
        {
            code = 18;
        }
        else if (protocol == StringTable.LookupString(1125038431))
        {
            code = 19;
        }
        else if (protocol == StringTable.LookupString(1125038255))
        {
            code = 20;
        }
        else if (protocol == StringTable.LookupString(1125038266))
        {
            code = 21;
        }
        else if (protocol == StringTable.LookupString(1125038216))
        {
            code = 22;
        }
        else if (protocol == StringTable.LookupString(1125038237))
        {
            code = 23;
        }
        else if (protocol == StringTable.LookupString(1125038318))
        {
            code = 33;
        }
        // Stays 0 when no comparison matched.
        return code;
    }
    #endregion GetProtocolCode(string)
    //------------------------------------------------------------------------------------------
    #region LookupRecordName(long, out string)
    public static bool LookupRecordName(long recordId, out string name)
    {
        // True only when the procedure returns at least one row.
        bool result = false;
        name = string.Empty;
        SqlDataReader reader = null;
        try
        {
            var command = new SqlCommand(StringTable.LookupString(1125038331));
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = SqlConnectionManager.GetConnection();
            command.CommandTimeout = 600;
            // The record id is sent as decimal text, under its own parameter name.
            command.Parameters.AddWithValue(StringTable.LookupString(1125032253), recordId.ToString());
            reader = command.ExecuteReader();
            // Only the first row is read. Any further rows are ignored.
            if (reader.Read())
            {
                // The named column is read through the manager's helper, which takes the reader by
                // reference.
                name = SqlConnectionManager.GetString(ref reader, StringTable.LookupString(1125038296));
                result = true;
            }
        }

        catch (Exception e)
        {
            // The exception is discarded, so a failed query just returns false with an empty name.
            e.ToString();
        }
        finally
        {
            // Unlike the device queries, cleanup of both the reader and the connection happens
            // only here in finally, on every path.
            if (reader != null)
                reader.Close();
            SqlConnectionManager.CloseConnection();
        }

        return result;
    }
    #endregion LookupRecordName(long, out string)
    //------------------------------------------------------------------------------------------
    #region GetToolCategory(DeviceCommands.DeviceType, out int)
    public static bool GetToolCategory(DeviceCommands.DeviceType deviceType, out int category)
    {
        // Maps a device type to its tool category. MAP_DESTROYED, MAP, UNKNOWN, NOT_SET and any
        // raw value without a case leave category at 0 and give false. Many types share a
        // category, so the category alone cannot tell the type back.
        bool result = false;
        category = 0;
        // Categories used are 10 (G2), 11 (Ford), 14 (EOBD), 15, 17 and 18. Each case sets a fixed
        // number, and no case falls through.
        switch (deviceType)
        {
            case DeviceCommands.DeviceType.AlbaMAT:
                category = 17;
                break;
            case DeviceCommands.DeviceType.AlcarTech100:
                category = 18;
                break;
            case DeviceCommands.DeviceType.AssociatedEquipment120200:
                category = 18;
                break;
            case DeviceCommands.DeviceType.BannerBBST:
                category = 15;
                break;
            case DeviceCommands.DeviceType.BartecQST300:
                category = 18;
                break;
            case DeviceCommands.DeviceType.BartecTech100:
                category = 18;
                break;
            case DeviceCommands.DeviceType.BUSAQST:
                category = 18;
                break;
            case DeviceCommands.DeviceType.CenturyYuFit:
                category = 17;
                break;
            case DeviceCommands.DeviceType.CenturyYuFitSDMAT:
                category = 18;
                break;
            case DeviceCommands.DeviceType.CooperDPFTool:
                category = 17;
                break;
            case DeviceCommands.DeviceType.DE3222:
                category = 15;
                break;
            case DeviceCommands.DeviceType.DiagnosticBoxTDB1000:
                category = 18;
                break;
            case DeviceCommands.DeviceType.ECPDPF:
                category = 17;
                break;
            case DeviceCommands.DeviceType.EECDPF:
                category = 17;
                break;
            case DeviceCommands.DeviceType.EOBD:
                // EOBD is the only type in category 14.
                category = 14;
                break;
            case DeviceCommands.DeviceType.ExideBRT12:
                category = 17;
                break;
            case DeviceCommands.DeviceType.Ford:
                category = 11;
                break;
            case DeviceCommands.DeviceType.G2:
                // G2 is the only type in category 10.
                category = 10;
                break;
            case DeviceCommands.DeviceType.GSYuFit:
                category = 17;
                break;
            case DeviceCommands.DeviceType.HalfordsMAT:
                category = 17;
                break;
            case DeviceCommands.DeviceType.HaymanReeseSmartCode:
                category = 18;
                break;
            case DeviceCommands.DeviceType.KeyScan:
                category = 15;
                break;
            case DeviceCommands.DeviceType.LaseriMAT:
                category = 17;
                break;
            case DeviceCommands.DeviceType.ManbatEcobatBatteryValidationTool:
                category = 17;
                break;
            case DeviceCommands.DeviceType.MarshallPowerBRT12MP:
                category = 17;
                break;
            case DeviceCommands.DeviceType.MotorscanMAT:
                category = 17;
                break;
            case DeviceCommands.DeviceType.NyquistSDMAT:
                category = 18;
                break;
            case DeviceCommands.DeviceType.NyquistSPi:
                category = 15;
                break;
            case DeviceCommands.DeviceType.PagidMAT:
                category = 17;
                break;
            case DeviceCommands.DeviceType.PlatinumConnectTool:
                category = 17;
                break;
            case DeviceCommands.DeviceType.PlusQuipEQP061:
                category = 18;
                break;
            case DeviceCommands.DeviceType.RAMCAR:
                category = 18;
                break;
            case DeviceCommands.DeviceType.RandJBatteriesRedMAT:
                category = 18;
                break;
            case DeviceCommands.DeviceType.ReviveServiceScan:
                // ReviveServiceScan (52) shares category 15 with the types whose values
                // GetProtocolCode returns, but no protocol string maps to 52.
                category = 15;
                break;
            case DeviceCommands.DeviceType.ServiceScan:
                category = 15;
                break;
            case DeviceCommands.DeviceType.SPDMAT:
                category = 17;
                break;
            case DeviceCommands.DeviceType.SPDSDMAT:
                category = 18;
                break;
            case DeviceCommands.DeviceType.SPi:
                category = 15;
                break;
            case DeviceCommands.DeviceType.STMAT:
                category = 17;
                break;
            case DeviceCommands.DeviceType.TABBatteryReplacementTool:
                category = 17;
                break;
            case DeviceCommands.DeviceType.TAGPCT01:
                category = 18;
                break;
            case DeviceCommands.DeviceType.VST:
                category = 15;
                break;
            case DeviceCommands.DeviceType.WestfaliaAutoCode:
                category = 15;
                break;
            case DeviceCommands.DeviceType.WestfaliaAutoCodeV3:
                category = 18;
                break;
            case DeviceCommands.DeviceType.WestfaliaAutocodeMini:
                category = 18;
                break;
            case DeviceCommands.DeviceType.YuasaYuFit:
                category = 17;
                break;
        }
        // Success is inferred from a non-zero category. For example, WestfaliaAutoCodeV3 gives 18
        // and true, and MAP falls through to 0 and false.
        result = category != 0;
        return result;
    }
    #endregion
    #endregion
}
