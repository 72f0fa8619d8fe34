using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

/// <summary> Implement server calls. </summary>
public sealed class LookupQueries
{
    /// <summary> Country/region entry. </summary>
    public struct RegionItem
    {
        public int regionId;
        public string name;

        /// <summary> Used when returned for display. </summary>
        public string DisplayID
        {
            get { return this.regionId.ToString(); }
        }

        /// <summary> Used when returned for display. </summary>
        public string DisplayName
        {
            get { return this.name; }
        }
    }

    /// <summary> Language entry. </summary>
    public struct LanguageItem
    {
        public int languageId;
        public string name;
        public string nativeName;

        /// <summary> Used when returned for display. </summary>
        public string DisplayID
        {
            get { return this.languageId.ToString(); }
        }

        /// <summary> Used when returned for display. </summary>
        public string DisplayName
        {
            get { return this.name; }
        }

        /// <summary> Used when returned for display. </summary>
        public string DisplayNativeName
        {
            get { return this.nativeName; }
        }
    }

    /// <summary> Category entry. </summary>
    public struct CategoryItem
    {
        public int categoryId;
        public string name;

        /// <summary> Used when returned for display. </summary>
        public string DisplayID
        {
            get { return this.categoryId.ToString(); }
        }

        /// <summary> Used when returned for display. </summary>
        public string DisplayName
        {
            get { return this.name; }
        }
    }

    public LookupQueries()
    { // Empty initialiser
    }

    /// <summary>
    /// Returns the list of Countries/Regions that are on the server, for the specified language.
    /// </summary>
    public static List<RegionItem> LoadRegions(string language)
    {
        // On success the reader and the shared connection are closed before returning. On an
        // exception the rows read so far are returned and both are closed too. Closing an already
        // closed reader in finally has no effect.
        SqlDataReader reader = null;
        List<RegionItem> result = new List<RegionItem>();

        try
        {
            // Get a connection and command ready.
            SqlCommand command = new SqlCommand(StringTable.LookupString(1125038125))
                             {
                                 CommandType      = CommandType.StoredProcedure,
                                 Connection          = SqlConnectionManager.GetConnection()
                             };

            command.Parameters.AddWithValue(StringTable.LookupString(1125033794), language);

            reader = command.ExecuteReader();
            while (reader.Read())
            {
                RegionItem item;
                // A missing id becomes int.MinValue and a missing name becomes empty. The row is
                // still added.
                item.regionId = SqlConnectionManager.GetInt(ref reader, StringTable.LookupString(1125038094));
                item.name = SqlConnectionManager.GetString(ref reader, StringTable.LookupString(1125038101));

                result.Add(item);
            }

            reader.Close();
            SqlConnectionManager.CloseConnection();

            return result;
        }
        catch (Exception ex)
        {
            try
            {
                if (reader != null) reader.Close();
            }
            catch { }

            ex.ToString();
            SqlConnectionManager.CloseConnection();
        }

        finally
        {
            if (reader != null) reader.Close();
        }

        return result;
    }

    /// <summary>
    /// Returns the list of Languages that are on the server.
    /// </summary>
    public static List<LanguageItem> LoadLanguages()
    {
        SqlDataReader reader = null;
        List<LanguageItem> result = new List<LanguageItem>();

        try
        {
            // Get a connection and command ready.
            SqlCommand command = new SqlCommand(StringTable.LookupString(1125038178))
                             {
                                 CommandType = CommandType.StoredProcedure,
                                 Connection = SqlConnectionManager.GetConnection()
                             };

            // The parameter is a fixed localized value, not caller input, so every call sends the
            // same language.
            command.Parameters.AddWithValue(StringTable.LookupString(1125033166), LocalizedResources.GetString32());

            reader = command.ExecuteReader();
            while (reader.Read())
            {
                LanguageItem item;
                item.languageId = SqlConnectionManager.GetInt(ref reader, StringTable.LookupString(1125038094));
                item.name = SqlConnectionManager.GetString(ref reader, StringTable.LookupString(1125038101));
                item.nativeName = SqlConnectionManager.GetString(ref reader, StringTable.LookupString(1125038200));

                result.Add(item);
            }

            reader.Close();
            SqlConnectionManager.CloseConnection();

            return result;
        }
        catch (Exception ex)
        {
            try
            {
                if (reader != null) reader.Close();
            }
            catch { }

            ex.ToString();
            SqlConnectionManager.CloseConnection();
        }

        finally
        {
            if (reader != null) reader.Close();
        }

        return result;
    }

    /// <summary>
    /// Returns the list of categories that are on the server, for the specified language.
    /// </summary>
    public static List<CategoryItem> LoadCategories(string language)
    {
        SqlDataReader reader = null;
        List<CategoryItem> result = new List<CategoryItem>();

        try
        {
            // Get a connection and command ready.
            SqlCommand command = new SqlCommand(StringTable.LookupString(1125038159))
                             {
                                 CommandType = CommandType.StoredProcedure,
                                 Connection = SqlConnectionManager.GetConnection()
                             };

            command.Parameters.AddWithValue(StringTable.LookupString(1125033794), language);

            reader = command.ExecuteReader();
            while (reader.Read())
            {
                CategoryItem item;
                item.categoryId = SqlConnectionManager.GetInt(ref reader, StringTable.LookupString(1125038094));
                item.name = SqlConnectionManager.GetString(ref reader, StringTable.LookupString(1125038101));

                result.Add(item);
            }

            reader.Close();
            SqlConnectionManager.CloseConnection();

            return result;
        }
        catch (Exception ex)
        {
            try
            {
                if (reader != null) reader.Close();
            }
            catch { }

            ex.ToString();
            SqlConnectionManager.CloseConnection();
        }

        finally
        {
            if (reader != null) reader.Close();
        }

        return result;
    }

    /// <summary>
    /// Looks up the display string for the specified ID.
    /// </summary>
    public static bool TryGetDisplayName(int id, out string displayName)
    {
        bool success = false;

        SqlDataReader reader = null;
        int returnCode = -1;
        displayName = String.Empty;

        try
        {
            // Get a connection and command ready.
            SqlCommand command = new SqlCommand(StringTable.LookupString(1125038003))
                             {
                                 CommandType = CommandType.StoredProcedure,
                                 Connection = SqlConnectionManager.GetConnection()
                             };

            command.Parameters.AddWithValue(StringTable.LookupString(1125033312), id);

            // Output parameter values are filled in only after the reader is closed, which is why
            // returnCode is read after reader.Close().
            SqlParameter returnParameter = new SqlParameter();
            returnParameter.ParameterName = StringTable.LookupString(1125033384);
            returnParameter.SqlDbType = SqlDbType.Int;
            returnParameter.Direction = ParameterDirection.Output;

            command.Parameters.Add(returnParameter);

            reader = command.ExecuteReader();

            if (reader.Read())
            {
                displayName = SqlConnectionManager.GetString(ref reader, StringTable.LookupString(1125037968));
            }

            reader.Close();

            // A value that is not an int throws here and the method ends with false.
            if (returnParameter.Value != null) returnCode = (int) returnParameter.Value;

            // Success needs both a non-empty name and return code 0. A name with a non-zero code
            // still comes back in displayName while the method returns false.
            if (displayName.Length > 0 && returnCode == 0)
            {
                success = true;
            }

            SqlConnectionManager.CloseConnection();
        }
        catch (Exception ex)
        {
            try
            {
                if (reader != null) reader.Close();
            }
            catch { }

            ex.ToString();
            SqlConnectionManager.CloseConnection();
        }

        finally
        {
            if (reader != null) reader.Close();
        }

        return success;
    }

    /// <summary>
    /// Looks up the flag stored for the specified hardware number.
    /// </summary>
    public static bool TryGetFlag(uint number, out bool flag)
    {
        bool found = false;
        flag = false;

        SqlDataReader reader = null;

        // Trial mode reports a found flag of false without contacting the server.
        if (MainForm.trialMode)
        {
            flag = false;
            return true;
        }

        try
        {
            // Get a connection and command ready.
            SqlCommand command = new SqlCommand(StringTable.LookupString(1125038063))
                             {
                                 CommandType = CommandType.StoredProcedure,
                                 Connection = SqlConnectionManager.GetConnection()
                             };

            // The hardware number is sent as a decimal string, e.g. 1234 becomes "1234".
            command.Parameters.AddWithValue(StringTable.LookupString(1125033629), number.ToString());

            reader = command.ExecuteReader();
            // Only the first row is used. When there are no rows, found and flag both stay false.
            if (reader.Read())
            {
                flag = SqlConnectionManager.GetBool(ref reader, StringTable.LookupString(1125038024));
                found = true;
            }

            reader.Close();
            SqlConnectionManager.CloseConnection();
        }
        catch (Exception ex)
        {
            try
            {
                if (reader != null) reader.Close();
            }
            catch { }

            ex.ToString();
            SqlConnectionManager.CloseConnection();
        }

        finally
        {
            if (reader != null) reader.Close();
        }

        // A true result means a row existed. The flag then carries its value, with NULL read as
        // false.
        return found;
    }
}
