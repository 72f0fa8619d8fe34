/*
 * Holds one record parsed from comma-separated ASCII text and stores it through a SQL stored
 * procedure. LoadFile reads a file in 512-byte chunks through MemoryManagement, FromBytes decodes
 * the bytes as ASCII, and ParseText splits the text into fields whose layout depends on an
 * optional version tag. The path and raw bytes are then attached to the record. SaveToDatabase
 * sends the parsed fields, the year texts and the raw bytes as procedure parameters, and SaveAll
 * repeats this over a list. Each getter and setter is a pair of same-named methods rather than a
 * property, and IsValid and IsLoaded record whether parsing and saving succeeded.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SPiComms;
using System.Data.SqlClient;
using System.Data;
using System.Text.RegularExpressions;
using System.Globalization;
using System.IO;

#region class ArchiveRecord

/// <summary>
/// This is a class to represent a single MET file to load.
/// </summary>
public sealed class ArchiveRecord
{
    /// <summary>
    /// Set by ParseText from the tag in the text, and 1 when there is no tag; values above 1 strip
    /// the tag, and values above 3 add a skipped field after the date.
    /// </summary>
    int formatVersion;
    /// <summary>
    /// DateTime.MinValue marks a date that is missing or failed to parse, which HasRecordDate
    /// checks.
    /// </summary>
    DateTime recordDate;
    List<byte> rawContent;
    string filePath;
    string lastName;
    string firstName;
    string address;
    string city;
    string postalCode;

    /// <summary>
    /// Stored as an offset from 1900 and read through BirthYearText; int.MinValue marks a field
    /// that is not an integer.
    /// </summary>
    int birthYear;
    int expiryYear;

    string nationality;
    string gender;

    /// <summary>
    /// Both flags start false, so a record is only valid after ParseText succeeds and only loaded
    /// after SaveToDatabase succeeds.
    /// </summary>
    bool isValid;
    bool isLoaded;

    public ArchiveRecord()
    {
        isValid = false;
        isLoaded = false;
    }

    public int FormatVersion()
    {
        return formatVersion;
    }
    public void FormatVersion(int value)
    {
        formatVersion = value;
    }

    public DateTime RecordDate()
    {
        return recordDate;
    }
    public void RecordDate(DateTime value)
    {
        recordDate = value;
    }
    public string FileName()
    {
        return Path.GetFileName(filePath);
    }
    public List<byte> RawContent()
    {
        return rawContent;
    }
    public void RawContent(List<byte> value)
    {
        rawContent = value;
    }
    public string FilePath()
    {
        return filePath;
    }
    public void FilePath(string value)
    {
        filePath = value;
    }

    public bool HasRecordDate()
    {
        // A record that was never parsed also reports false, because default(DateTime) equals
        // DateTime.MinValue.
        if (recordDate == DateTime.MinValue)
            return false;
        else
            return true;
    }

    public string LastName()
    {
        return lastName;
    }
    public void LastName(string value)
    {
        lastName = value;
    }

    public string FirstName()
    {
        return firstName;
    }
    public void FirstName(string value)
    {
        firstName = value;
    }

    public string Address()
    {
        return address;
    }
    public void Address(string value)
    {
        address = value;
    }

    public string City()
    {
        return city;
    }
    public void City(string value)
    {
        city = value;
    }

    public string PostalCode()
    {
        return postalCode;
    }
    public void PostalCode(string value)
    {
        postalCode = value;
    }

    public int BirthYear()
    {
        return birthYear;
    }
    public void BirthYear(int value)
    {
        birthYear = value;
    }
    public string BirthYearText()
    {
        // Maps the stored value to text: int.MinValue gives "Not Available", 255 gives "n/a", and
        // any other value is added to 1900, so 85 gives "1985".
        if (birthYear == int.MinValue)
            return "Not Available";
        else if (birthYear == 255)
        {
            return "n/a";
        }
        else
            return (birthYear + 1900).ToString();
    }

    public int ExpiryYear()
    {
        return expiryYear;
    }
    public void ExpiryYear(int value)
    {
        expiryYear = value;
    }
    public string ExpiryYearText()
    {
        // Uses the same mapping as BirthYearText, so 30 gives "1930" and 255 gives "n/a".
        if (expiryYear == int.MinValue)
            return "Not Available";
        else if (expiryYear == 255)
        {
            return "n/a";
        }
        else
            return (expiryYear + 1900).ToString();
    }

    public string Nationality()
    {
        return nationality;
    }
    public void Nationality(string value)
    {
        nationality = value;
    }

    public string Gender()
    {
        return gender;
    }
    public void Gender(string value)
    {
        gender = value;
    }

    public bool IsValid()
    {
        return isValid;
    }
    public void IsValid(bool value)
    {
        isValid = value;
    }

    public bool IsLoaded()
    {
        return isLoaded;
    }
    public void IsLoaded(bool value)
    {
        isLoaded = value;
    }

    /// <summary>
    /// Returns false and clears isValid when the text has too few fields, because the index error
    /// is caught. Fields assigned before that point keep their new values.
    /// </summary>
    public bool ParseText(string text)
    {
        int fieldIndex;
        string[] fields;
        int i;
        bool result = false;
        fieldIndex = 0;

        try
        {
            formatVersion = 1;
            // The version tag, for example "<V#4>", may appear anywhere in the text; the fields
            // follow it. Text without a tag is read as version 1.
            Match versionMatch = Regex.Match(text, "<V#\\d+>", RegexOptions.None);
            if (versionMatch.Success)
            {
                // Takes the digits between "<V#" and ">": "<V#4>" has length 5, so Substring(3, 1)
                // gives "4", and "<V#12>" gives "12".
                int.TryParse(versionMatch.Value.Substring(3, versionMatch.Length - 4), out formatVersion);
            }

            if (formatVersion > 1)
            {
                // Only text after the tag is kept, so anything before the tag is dropped; with no
                // tag or a version of 1, the full text is split.
                text = text.Substring(versionMatch.Index + versionMatch.Length);
            }

            fields = text.Split(',');
            for (i = 0; i < fields.Length; i++)
            {
                // Trimming lets fields be separated by ", " as well as ",".
                fields[i] = fields[i].Trim();
            }

            // The first field must match "yyMMdd HH:mm:ss" exactly under the invariant culture;
            // any other form leaves recordDate as MinValue but does not fail the parse.
            if (!DateTime.TryParseExact(fields[fieldIndex++], "yyMMdd HH:mm:ss",
                DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out recordDate))
            {
                recordDate = DateTime.MinValue;
            }

            if (formatVersion > 3)
            {
                // From version 4 the field after the date is skipped, so the text needs 11 fields
                // instead of 10.
                fieldIndex++;
            }

            lastName = fields[fieldIndex++];
            firstName = fields[fieldIndex++];
            address = fields[fieldIndex++];
            city = fields[fieldIndex++];
            postalCode = fields[fieldIndex++];

            // Years that are not integers become int.MinValue, which the year text methods report
            // as "Not Available".
            if (!int.TryParse(fields[fieldIndex++], out birthYear))
            {
                birthYear = int.MinValue;
            }

            if (!int.TryParse(fields[fieldIndex++], out expiryYear))
            {
                expiryYear = int.MinValue;
            }

            nationality = fields[fieldIndex++];
            gender = fields[fieldIndex++];

            isValid = true;
            result = true;
        }
        catch (Exception)
        {
            isValid = false;
            result = false;
        }

        return result;
    }

    public bool ParseBytes(byte[] data)
    {
        ASCIIEncoding encoding = new ASCIIEncoding();

        return ParseText(encoding.GetString(data));
    }

    /// <summary>
    /// This is a function to load a single MET into the sql database.
    /// </summary>
    public bool SaveToDatabase(uint scanNumber, DeviceCommands.DeviceType deviceType, string filePath, string fileName, string computerId, int commandTimeout)
    {
        int recordsLoaded;
        try
        {
            // Every value is passed as a named parameter to the stored procedure, and
            // RecordsLoaded comes back as an output parameter.
            SqlCommand command = new SqlCommand("IPS_ProcessLoadedMetReport");
            command.CommandType = System.Data.CommandType.StoredProcedure;
            command.Connection = SqlConnectionManager.GetConnection();
            // A missing connection returns false without throwing, and the record is marked as not
            // loaded.
            if (command.Connection == null)
            {
                IsLoaded(false);
                return false;
            }

            command.CommandTimeout = commandTimeout;

            command.Parameters.AddWithValue("ScanNumber", scanNumber.ToString());
            command.Parameters.AddWithValue("ScanModuleID", (Int32)((byte)deviceType));
            command.Parameters.AddWithValue("FilePath", filePath);
            command.Parameters.AddWithValue("FileName", fileName);
            command.Parameters.AddWithValue("ComputerID", computerId);
            if (HasRecordDate())
            {
                // A missing record date is sent as DBNull instead of DateTime.MinValue.
                command.Parameters.AddWithValue("TestDateTime", RecordDate());
            }
            else
            {
                command.Parameters.AddWithValue("TestDateTime", DBNull.Value);
            }

            command.Parameters.AddWithValue("DeviceSerialNumber", LastName());
            command.Parameters.AddWithValue("DeviceType", FirstName());
            command.Parameters.AddWithValue("SensorSerialNumber", Address());
            command.Parameters.AddWithValue("SensorType", City());
            command.Parameters.AddWithValue("TriggerSource", PostalCode());
            // The years are sent in their text form, so sentinel values arrive as "Not Available"
            // or "n/a" rather than as numbers.
            command.Parameters.AddWithValue("ManufactureYear", BirthYearText());
            command.Parameters.AddWithValue("ManufactureWeek", ExpiryYearText());
            command.Parameters.AddWithValue("Controller", Nationality());
            command.Parameters.AddWithValue("TemperatureSerialNumber", Gender());
            command.Parameters.AddWithValue("MetFullPath", FileName());
            // RawContent must be set first, as LoadFile does. A record built only by FromText or
            // FromBytes has null content, which throws here and makes the method return false.
            command.Parameters.AddWithValue("FileDataCount", RawContent().Count);
            command.Parameters.AddWithValue("FileData", RawContent().ToArray());
            SqlParameter recordsParam = new SqlParameter();
            recordsParam.ParameterName = "RecordsLoaded";
            recordsParam.SqlDbType = SqlDbType.Int;
            recordsParam.Direction = ParameterDirection.Output;
            command.Parameters.Add(recordsParam);

            command.ExecuteNonQuery();
            if (recordsParam.Value != null)
            {
                int.TryParse(recordsParam.Value.ToString(), out recordsLoaded);
            }

            // The connection is closed only on this success path.
            SqlConnectionManager.CloseConnection();

            IsLoaded(true);
            return true;
        }
        catch (Exception)
        {
            recordsLoaded = 6;
            IsLoaded(false);
            return false;
        }
    }

    /// <summary>
    /// Returns a list holding at most one record. It is empty when the parsed text is not valid,
    /// and a file that cannot be opened throws FileLoadException.
    /// </summary>
    public static List<ArchiveRecord> LoadFile(string path, ref MemoryManagement memory)
    {
        uint offset;
        ArchiveRecord record;
        uint chunkSize;
        List<byte> data;
        uint fileSize;
        List<ArchiveRecord> records = new List<ArchiveRecord>();
        data = new List<byte>();
        if (memory.OpenFile(path))
        {
            offset = 0;
            chunkSize = 0;
            fileSize = memory.FileSize();
            while (offset < fileSize)
            {
                // Reads at most 512 bytes per call; a 1300-byte file is read as 512, 512 and 276
                // bytes.
                if (offset + 512 > fileSize)
                {
                    chunkSize = fileSize - offset;
                }
                else
                {
                    chunkSize = 512;
                }
                byte[] chunk;
                bool readOk;
                chunk = memory.ReadFile(offset, chunkSize, out readOk);
                data.AddRange(chunk);
                offset = offset + chunkSize;
            }
        }
        else
        {
            throw new FileLoadException("Error when opening file", path);
        }
        record = FromBytes(data.ToArray());
        record.FilePath(path);
        // The full byte list is kept with the record so SaveToDatabase can send it and its count
        // as FileData and FileDataCount.
        record.RawContent(data);
        if (record.IsValid())
        {
            records.Add(record);
        }
        return records;
    }

    public static ArchiveRecord FromBytes(byte[] data)
    {
        ASCIIEncoding encoding = new ASCIIEncoding();
        return FromText(encoding.GetString(data));
    }

    /// <summary>
    /// Always returns a record, even when parsing fails, so callers check IsValid.
    /// </summary>
    public static ArchiveRecord FromText(string text)
    {
        ArchiveRecord record = new ArchiveRecord();
        record.ParseText(text);
        return record;
    }

    /// <summary>
    /// Every record is attempted even after a failure. The result is false if any save fails, and
    /// true for an empty list.
    /// </summary>
    public static bool SaveAll(List<ArchiveRecord> records, uint scanNumber, DeviceCommands.DeviceType deviceType, string filePath, string fileName, string computerId, int commandTimeout)
    {
        bool allSaved = true;
        foreach (ArchiveRecord record in records)
        {
            if (!record.SaveToDatabase(scanNumber, deviceType, filePath, fileName, computerId, commandTimeout))
            {
                allSaved = false;
            }
        }
        return allSaved;
    }
}
#endregion
