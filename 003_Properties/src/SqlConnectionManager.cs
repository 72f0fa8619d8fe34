/*
 * Keeps one shared static SqlConnection plus helpers that run stored procedures and read typed
 * column values. GetConnection builds a new connection whenever the cached one is missing or not
 * Open. Because of this, callers call CloseConnection after each query, and the next GetConnection
 * opens a fresh one. The column readers return a fixed fallback value, such as int.MinValue or
 * String.Empty, instead of throwing on null or mismatched data.
 */
using System;
using System.Data.SqlClient;

// Manages SQL connections.
public static class SqlConnectionManager
{
    /// <summary>
    /// Stays null until the first GetConnection call, and is set to null whenever CreateConnection
    /// fails.
    /// </summary>
    private static SqlConnection connection = null;

    public static SqlConnection GetConnection()
    {
        // A closed connection is replaced, never reopened. After CloseConnection its State is
        // Closed, so this line creates a new object. If CreateConnection returns null, null is
        // returned here and the next call tries again.
        if ((connection == null) || (connection.State != System.Data.ConnectionState.Open))
        {
            connection = CreateConnection();
        }

        return connection;
    }

    /// <summary>
    /// Keeps the closed object, and its Closed state is what makes GetConnection replace it.
    /// </summary>
    public static void CloseConnection()
    {
        if (connection != null)
        {
            connection.Close();
        }
    }

    /// <summary>
    /// Runs a stored procedure that returns nothing, with parameters given as name, value pairs.
    /// False when no connection opens or the call throws.
    /// </summary>
    public static bool ExecuteProcedure(string procedure, params object[] parameters)
    {
        try
        {
            SqlCommand command = new SqlCommand(procedure)
                                 {
                                     CommandType = System.Data.CommandType.StoredProcedure,
                                     Connection = GetConnection()
                                 };
            // Null here means CreateConnection could not open a connection.
            if (command.Connection == null)
            {
                return false;
            }
            // Parameters are read as name/value pairs, and an odd trailing item is ignored. For
            // example, ("@a", 1, "@b") adds only @a. A name that is not a string throws an
            // InvalidCastException, which makes the method return false.
            for (int i = 0; i + 1 < parameters.Length; i += 2)
            {
                command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1]);
            }
            command.ExecuteNonQuery();
            CloseConnection();
            return true;
        }
        catch (Exception ex)
        {
            ex.ToString();
            CloseConnection();
        }

        return false;
    }

    // Private methods
    private static SqlConnection CreateConnection()
    {
        // The connection keywords and values come from the string table, except one value taken
        // from MainForm.appFooterKey. A failure to open is swallowed and returns null.
        SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder
                                     {
                                         [StringTable.LookupString(1125040007)] = MainForm.appFooterKey,
                                         [StringTable.LookupString(1125040018)] = StringTable.LookupString(1125040100),
                                         [StringTable.LookupString(1125040118)] = StringTable.LookupString(1125040064),
                                         [StringTable.LookupString(1125040083)] = StringTable.LookupString(1125040092),
                                         [StringTable.LookupString(1125039917)] = StringTable.LookupString(1125039876),
                                         [StringTable.LookupString(1125039891)] = StringTable.LookupString(1125034316),
                                         [StringTable.LookupString(1125039901)] = StringTable.LookupString(1125034367)
                                     };

        try
        {
            SqlConnection newConnection = new SqlConnection(builder.ConnectionString);
            newConnection.Open();

            return newConnection;
        }
        catch (Exception ex)
        {
            ex.ToString();
        }

        return null;
    }

    /// <summary>
    /// The first GetBytes call, with a null buffer, returns the field's total length. The second
    /// call copies that many bytes. An empty field gives a zero-length array. This reader has no
    /// try, so its errors reach the caller.
    /// </summary>
    public static byte[] GetBytes(ref SqlDataReader reader, string column)
    {
        int ordinal = reader.GetOrdinal(column);

        byte[] buffer = new byte[reader.GetBytes(ordinal, 0, null, 0, int.MaxValue)];
        reader.GetBytes(ordinal, 0, buffer, 0, buffer.Length);

        return buffer;
    }

    public static byte GetByte(ref SqlDataReader reader, string column)
    {
        try
        {
            return reader.GetByte(reader.GetOrdinal(column));
        }
        catch
        { }

        return 0;
    }

    public static short GetShort(ref SqlDataReader reader, string column)
    {
        try
        {
            return reader.GetInt16(reader.GetOrdinal(column));
        }
        catch
        { }

        // short.MinValue, like the int.MinValue and long.MinValue fallbacks below, lets callers
        // tell a failed read apart from ordinary values such as 0.
        return short.MinValue;
    }

    public static int GetInt(ref SqlDataReader reader, string column)
    {
        try
        {
            return reader.GetInt32(reader.GetOrdinal(column));
        }
        catch
        { }

        return int.MinValue;
    }

    public static long GetLong(ref SqlDataReader reader, string column)
    {
        try
        {
            return reader.GetInt64(reader.GetOrdinal(column));
        }
        catch
        { }

        return long.MinValue;
    }

    public static bool GetBoolAt(ref SqlDataReader reader, int ordinal)
    {
        try
        {
            // Both a DB null and a failed read give false, so a false result cannot be told apart
            // from a stored false.
            if (reader.IsDBNull(ordinal) == false)
                return reader.GetBoolean(ordinal);
            else
                return false;
        }
        catch (Exception ex)
        {
            ex.ToString();
        }

        return false;
    }

    public static bool GetBool(ref SqlDataReader reader, string column)
    {
        // GetOrdinal runs outside GetBoolAt's try, so an unknown column name throws to the caller
        // instead of returning false.
        return GetBoolAt(ref reader, reader.GetOrdinal(column));
    }

    public static string GetString(ref SqlDataReader reader, string column)
    {
        try
        {
            return reader.GetString(reader.GetOrdinal(column));
        }
        catch
        { }

        return String.Empty;
    }

    public static DateTime GetDateTime(ref SqlDataReader reader, string column)
    {
        try
        {
            return reader.GetDateTime(reader.GetOrdinal(column));
        }
        catch
        { }

        // DateTime.MinValue is returned for a null, missing or non-date column.
        return DateTime.MinValue;
    }
}
