/*
 * Runs stored procedures over the connection from SqlConnectionManager and turns their output
 * parameters and return values into plain C# results. Every procedure and parameter name is
 * fetched from StringTable by number. Each method builds a new SqlCommand on GetConnection(), adds
 * its inputs and then its output or return parameters, and calls ExecuteNonQuery. It then reads
 * the outputs and calls CloseConnection on each path, including after an exception. Exceptions are
 * caught inside each method and show only as a false or zero result.
 */
using System;
using System.Data;
using System.Data.SqlClient;

public static class ProcedureRunner
{
    /// <summary>
    /// Returns true only when the procedure's return value parses to a non-zero integer, such as 3.
    /// A return of 0 or NULL, or any exception, gives false even if message or the result ints were
    /// filled. It takes the same five inputs and the same message output as TryExecuteWithMessage,
    /// and adds two int outputs.
    /// </summary>
    public static bool TryExecuteWithResults(int mode, int firstId, int secondId, string details, out string message, out int firstResult, out int secondResult)
    {
        // C# requires out parameters to be assigned on every path, so they are set before the try
        // and keep these defaults when an exception leads to false.
        message = string.Empty;
        firstResult = 0;
        secondResult = 0;

        try
        {
            SqlCommand command = new SqlCommand()
            {
                CommandText = StringTable.LookupString(1125038752),
                CommandType = CommandType.StoredProcedure,
                Connection = SqlConnectionManager.GetConnection(),
                CommandTimeout = 10
            };

            // The ids are sent as strings through ToString(), so AddWithValue infers a text type
            // for them. The mode value on the last input stays an int.
            command.Parameters.AddWithValue(StringTable.LookupString(1125038741), firstId.ToString());
            command.Parameters.AddWithValue(StringTable.LookupString(1125038825), secondId.ToString());
            command.Parameters.AddWithValue(StringTable.LookupString(1125033166), LocalizedResources.GetString32());
            command.Parameters.AddWithValue(StringTable.LookupString(1125033794), details);
            command.Parameters.AddWithValue(StringTable.LookupString(1125038845), mode);

            SqlParameter messageParameter = new SqlParameter();
            messageParameter.ParameterName = StringTable.LookupString(1125038803);
            messageParameter.SqlDbType = SqlDbType.NVarChar;
            // A variable-length output parameter needs a Size, and text returned through it is
            // limited to 255 characters.
            messageParameter.Size = 255;
            messageParameter.Direction = ParameterDirection.Output;
            command.Parameters.Add(messageParameter);

            SqlParameter firstResultParameter = new SqlParameter();
            firstResultParameter.ParameterName = StringTable.LookupString(1125038628);
            firstResultParameter.SqlDbType = SqlDbType.Int;
            firstResultParameter.Direction = ParameterDirection.Output;
            command.Parameters.Add(firstResultParameter);

            SqlParameter secondResultParameter = new SqlParameter();
            secondResultParameter.ParameterName = StringTable.LookupString(1125038649);
            secondResultParameter.SqlDbType = SqlDbType.Int;
            secondResultParameter.Direction = ParameterDirection.Output;
            command.Parameters.Add(secondResultParameter);

            // ReturnValue direction receives the integer from the procedure's RETURN statement,
            // not an output parameter.
            SqlParameter returnParameter = new SqlParameter();
            returnParameter.ParameterName = StringTable.LookupString(1125032290);
            returnParameter.SqlDbType = SqlDbType.Int;
            returnParameter.Direction = ParameterDirection.ReturnValue;
            command.Parameters.Add(returnParameter);

            command.ExecuteNonQuery();

            // Only null is tested here. A NULL message arrives as DBNull, whose ToString() is an
            // empty string, so message stays empty.
            if (messageParameter.Value != null)
            {
                message = messageParameter.Value.ToString();
            }
            // The DBNull test matters because casting DBNull.Value to int throws. That exception
            // would be caught and turn the whole call into false.
            if (firstResultParameter.Value != null && firstResultParameter.Value != DBNull.Value)
            {
                firstResult = (int)firstResultParameter.Value;
            }
            if (secondResultParameter.Value != null && secondResultParameter.Value != DBNull.Value)
            {
                secondResult = (int)secondResultParameter.Value;
            }

            int returnCode;
            // The return value is parsed from its text rather than cast, so a NULL return fails
            // TryParse and gives false instead of throwing.
            if (
                returnParameter.Value != null 
                && int.TryParse(returnParameter.Value.ToString(), out returnCode) 
                && returnCode != 0
            )
            {
                SqlConnectionManager.CloseConnection();
                return true;
            }
            SqlConnectionManager.CloseConnection();
            return false;
        }
        catch (Exception ex)
        {
            ex.ToString();
            SqlConnectionManager.CloseConnection();
            return false;
        }
    }
    /// <summary>
    /// Calls a different procedure with the same five inputs and the same true-on-non-zero-return
    /// rule as TryExecuteWithResults. It reads only the message output and uses the default command
    /// timeout.
    /// </summary>
    public static bool TryExecuteWithMessage(int mode, int firstId, int secondId, string details, out string message)
    {
        message = string.Empty;

        try
        {
            SqlCommand command = new SqlCommand()
            {
                CommandText = StringTable.LookupString(1125038606),
                CommandType = CommandType.StoredProcedure,
                Connection = SqlConnectionManager.GetConnection()
            };

            command.Parameters.AddWithValue(StringTable.LookupString(1125038741), firstId.ToString());
            command.Parameters.AddWithValue(StringTable.LookupString(1125038825), secondId.ToString());
            command.Parameters.AddWithValue(StringTable.LookupString(1125033166), LocalizedResources.GetString32());
            command.Parameters.AddWithValue(StringTable.LookupString(1125033794), details);
            command.Parameters.AddWithValue(StringTable.LookupString(1125038845), mode);

            SqlParameter messageParameter = new SqlParameter();
            messageParameter.ParameterName = StringTable.LookupString(1125038803);
            messageParameter.SqlDbType = SqlDbType.NVarChar;
            messageParameter.Size = 255;
            messageParameter.Direction = ParameterDirection.Output;
            command.Parameters.Add(messageParameter);

            SqlParameter returnParameter = new SqlParameter();
            returnParameter.ParameterName = StringTable.LookupString(1125032290);
            returnParameter.SqlDbType = SqlDbType.Int;
            returnParameter.Direction = ParameterDirection.ReturnValue;
            command.Parameters.Add(returnParameter);

            command.ExecuteNonQuery();

            if (messageParameter.Value != null)
            {
                message = messageParameter.Value.ToString();
            }

            int returnCode;
            if (
                returnParameter.Value != null
                && int.TryParse(returnParameter.Value.ToString(), out returnCode)
                && returnCode != 0
            )
            {
                SqlConnectionManager.CloseConnection();
                return true;
            }
            SqlConnectionManager.CloseConnection();
            return false;
        }
        catch (Exception ex)
        {
            ex.ToString();
            SqlConnectionManager.CloseConnection();
            return false;
        }
    }

    /// <summary>
    /// Returns true only when the procedure leaves its error output at 0 or NULL. Any other value is
    /// copied to errorCode and gives false. An exception also gives false, with errorCode at 0.
    /// </summary>
    public static bool TryApplyChange(int firstId, int secondId, string firstValue, string secondValue, string note, string details, out int errorCode)
    {
        // result stays 0 unless the error output comes back with a non-NULL value, and the return
        // value is decided from it.
        int result = 0;
        errorCode = 0;

        try
        {
            SqlCommand command = new SqlCommand()
            {
                CommandText = StringTable.LookupString(1125038713),
                CommandType = CommandType.StoredProcedure,
                Connection = SqlConnectionManager.GetConnection()
            };

            command.Parameters.AddWithValue(StringTable.LookupString(1125033718), firstValue);
            command.Parameters.AddWithValue(StringTable.LookupString(1125033675), secondValue);
            command.Parameters.AddWithValue(StringTable.LookupString(1125038683), firstId.ToString());
            command.Parameters.AddWithValue(StringTable.LookupString(1125038505), secondId.ToString());
            command.Parameters.AddWithValue(StringTable.LookupString(1125033794), details);
            // A parameter whose Value is null is not sent to the server at all, so a null note is
            // replaced with an empty string to make sure a value is passed.
            if (note == null)
            {
                note = string.Empty;
            }
            command.Parameters.AddWithValue(StringTable.LookupString(1125038527), note);

            SqlParameter errorParameter = new SqlParameter();
            errorParameter.ParameterName = StringTable.LookupString(1125033384);
            errorParameter.SqlDbType = SqlDbType.Int;
            errorParameter.Direction = ParameterDirection.Output;
            command.Parameters.Add(errorParameter);

            command.ExecuteNonQuery();

            if (errorParameter.Value != null && errorParameter.Value != DBNull.Value)
            {
                result = (int)errorParameter.Value;
                errorCode = result;
            }

            // The connection is closed before result is tested, so both the true and false
            // outcomes release it.
            SqlConnectionManager.CloseConnection();
            if (result != 0)
            {
                return false;
            }
            return true;
        }
        catch (Exception ex)
        {
            ex.ToString();
            SqlConnectionManager.CloseConnection();
            return false;
        }
    }
    /// <summary>
    /// Returns true only when the output parameter is exactly 1. Values such as 0 or 2, a NULL, or
    /// an exception all give false. Here the finally block does the closing, so it runs on every
    /// path.
    /// </summary>
    public static bool QueryFlag()
    {
        bool flag = false;
        int value = 0;
        try
        {
            // The procedure name goes through the constructor instead of the initializer, which
            // sets CommandText the same way.
            SqlCommand command = new SqlCommand(StringTable.LookupString(1125038483))
            {
                CommandType = CommandType.StoredProcedure,
                Connection = SqlConnectionManager.GetConnection()
            };

            SqlParameter flagParameter = new SqlParameter();
            flagParameter.ParameterName = StringTable.LookupString(1125039407);
            flagParameter.SqlDbType = SqlDbType.Int;
            flagParameter.Direction = ParameterDirection.Output;
            command.Parameters.Add(flagParameter);

            command.ExecuteNonQuery();

            // A NULL output becomes an empty string through ToString(), which fails TryParse, so
            // flag stays false.
            if (flagParameter.Value != null
                && int.TryParse(flagParameter.Value.ToString(), out value)
                && value == 1
            ) { flag = true; }
        }
        catch (Exception ex) { ex.ToString(); }
        finally { SqlConnectionManager.CloseConnection(); }
        return flag;
    }

    /// <summary>
    /// Returns the procedure's int output for the given id, or 0 when the call throws. Unlike the
    /// other methods, the id is passed as an int rather than as a string.
    /// </summary>
    public static int GetResultCode(int id)
    {
        int result = 0;
        try
        {
            SqlCommand command = new SqlCommand()
            {
                CommandText = StringTable.LookupString(1125038568),
                CommandType = CommandType.StoredProcedure,
                Connection = SqlConnectionManager.GetConnection(),
                CommandTimeout = 10
            };
            command.Parameters.AddWithValue(StringTable.LookupString(1125033841), id);

            SqlParameter resultParameter = new SqlParameter();
            resultParameter.ParameterName = StringTable.LookupString(1125038532);
            resultParameter.SqlDbType = SqlDbType.Int;
            resultParameter.Direction = ParameterDirection.Output;
            command.Parameters.Add(resultParameter);

            command.ExecuteNonQuery();

            // Only null is tested. A NULL output arrives as DBNull, the cast then throws, and the
            // catch leaves result at 0.
            if (resultParameter.Value != null)
            {
                result = (int)resultParameter.Value;
            }
        }
        catch (Exception ex)
        {
            ex.ToString();
        }
        finally { SqlConnectionManager.CloseConnection(); }
        return result;
    }

}
