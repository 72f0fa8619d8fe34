/*
 * Turns comma-separated text records into ImportRecord objects and writes each one to SQL Server
 * through a stored procedure. LoadFile reads a file through MemoryManagement in chunks of up to
 * 512 bytes. FromBytes decodes the bytes as ASCII, ParseText splits them into lines, and ParseLine
 * fills one record per line. LoadFile then tags every record with the file name. SaveAll calls
 * SaveToDatabase for each record, and each call gets a connection from SqlConnectionManager and
 * closes it again. Values that fail to parse are stored as sentinels, DateTime.MinValue or
 * int.MinValue, which HasDate and the year-text methods turn into DBNull or a table string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using SPiComms;

/// <summary>
/// Holds one parsed line, with a getter and a setter method of the same name for each value instead
/// of a property.
/// </summary>
public sealed class ImportRecord
{
    public ImportRecord()
    {
    }

    public DateTime Date()
    {
        return this.date;
    }

    public void Date(DateTime value)
    {
        this.date = value;
    }

    public string Label()
    {
        return this.label;
    }

    public void Label(string value)
    {
        this.label = value;
    }

    public string Owner()
    {
        return this.owner;
    }

    public void Owner(string value)
    {
        this.owner = value;
    }

    public string Site()
    {
        return this.site;
    }

    public void Site(string value)
    {
        this.site = value;
    }

    public string Source()
    {
        return this.source;
    }

    public void Source(string value)
    {
        this.source = value;
    }

    public string Code()
    {
        return this.code;
    }

    public void Code(string value)
    {
        this.code = value;
    }

    public int StartYear()
    {
        return this.startYear;
    }

    public void StartYear(int value)
    {
        this.startYear = value;
    }

    /// <summary>
    /// The stored year counts from 1900, so 95 gives "1995" and 123 gives "2023"; int.MinValue, set
    /// when parsing fails, and 255 each return a fixed lookup string instead of a number.
    /// </summary>
    public string StartYearText()
    {
        if (this.startYear == int.MinValue)
        {
            return StringTable.LookupString(1125037600);
        }
        else if (this.startYear == 255)
        {
			return StringTable.LookupString(1125037608);
        }
        else
        {
            return (this.startYear + 1900).ToString();
        }
    }

    public int EndYear()
    {
        return this.endYear;
    }

    public void EndYear(int value)
    {
        this.endYear = value;
    }

    /// <summary>
    /// Follows the same rules as StartYearText, applied to endYear.
    /// </summary>
    public string EndYearText()
    {
        if (this.endYear == int.MinValue)
        {
            return StringTable.LookupString(1125037600);
        }
        else if (this.endYear == 255)
        {
			return StringTable.LookupString(1125037608);
        }
        else
        {
            return (this.endYear + 1900).ToString();
        }
    }

    public string Note()
    {
        return this.note;
    }

    public void Note(string value)
    {
        this.note = value;
    }

    public string Remark()
    {
        return this.remark;
    }

    public void Remark(string value)
    {
        this.remark = value;
    }

    public string Tag()
    {
        return this.tag;
    }

    public void Tag(string value)
    {
        this.tag = value;
    }

    /// <summary>
    /// This is false only for the DateTime.MinValue sentinel, which is also the value of a record
    /// that has never been parsed.
    /// </summary>
    public bool HasDate()
    {
        if (this.date == DateTime.MinValue)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns false and leaves every field unchanged unless the line splits into exactly ten
    /// fields. A comma inside a value shifts the count and rejects the line.
    /// </summary>
    public bool ParseLine(string line)
    {
        string[] fields = line.Split(',');
        for (int i = 0; i < fields.Length; i++)
        {
            fields[i] = fields[i].Trim();
        }

        if (fields.Length != 10)
        {
            return false;
        }

        // The first field must match the table format exactly, using invariant culture.
        if (!DateTime.TryParseExact(fields[0], StringTable.LookupString(1125032686), System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None, out date))
        {
            this.date = DateTime.MinValue;
        }

        this.label = fields[1];
        this.owner = fields[2];
        this.site = fields[3];
        this.source = fields[4];
        this.code = fields[5];
        // int.TryParse leaves 0 on failure, so the next line replaces it with int.MinValue.
        // Without that, "abc" would later print as "1900" instead of the lookup string.
        if (!int.TryParse(fields[6], out startYear))
        {
            this.startYear = int.MinValue;
        }

        if (!int.TryParse(fields[7], out endYear))
        {
            this.endYear = int.MinValue;
        }

        this.note = fields[8];
        this.remark = fields[9];
        return true;
    }

    /// <summary>
    /// ASCII decoding turns each byte above 127 into '?' before parsing.
    /// </summary>
    public bool ParseBytes(byte[] data)
    {
        ASCIIEncoding enc = new ASCIIEncoding();
        return this.ParseLine(enc.GetString(data));
    }

    /// <summary>
    /// Sends one stored-procedure call carrying the caller's device and location values plus this
    /// record's fields, but not Tag. Returns true once the call completes.
    /// </summary>
    public bool SaveToDatabase(uint deviceId, DeviceCommands.DeviceType deviceType, string projectName, string siteName, string locationName, int commandTimeout)
    {
        try
        {
            SqlCommand command = new SqlCommand(StringTable.LookupString(1125027240));
            command.CommandType = CommandType.StoredProcedure;
            command.Connection = SqlConnectionManager.GetConnection();
            // Returns here when no connection is available, before any parameter is added and
            // without calling CloseConnection.
            if (command.Connection == null)
            {
                return false;
            }

            command.CommandTimeout = commandTimeout;
            command.Parameters.AddWithValue(StringTable.LookupString(1125033629), deviceId.ToString());
            command.Parameters.AddWithValue(StringTable.LookupString(1125033841), (int)deviceType);
            command.Parameters.AddWithValue(StringTable.LookupString(1125033718), projectName);
            command.Parameters.AddWithValue(StringTable.LookupString(1125033675), siteName);
            command.Parameters.AddWithValue(StringTable.LookupString(1125033691), locationName);
            // A missing date goes to the database as NULL rather than as DateTime.MinValue, which
            // SQL datetime cannot hold.
            if (this.HasDate())
            {
                command.Parameters.AddWithValue(StringTable.LookupString(1125037582), this.Date());
            }
            else
            {
                command.Parameters.AddWithValue(StringTable.LookupString(1125037582), DBNull.Value);
            }

            command.Parameters.AddWithValue(StringTable.LookupString(1125033586), this.Label());
            command.Parameters.AddWithValue(StringTable.LookupString(1125033543), this.Owner());
            command.Parameters.AddWithValue(StringTable.LookupString(1125037669), this.Site());
            command.Parameters.AddWithValue(StringTable.LookupString(1125037691), this.Source());
            command.Parameters.AddWithValue(StringTable.LookupString(1125037645), this.Code());
            // Years are sent as display text from StartYearText and EndYearText, not as raw
            // offsets.
            command.Parameters.AddWithValue(StringTable.LookupString(1125037476), this.StartYearText());
            command.Parameters.AddWithValue(StringTable.LookupString(1125037501), this.EndYearText());
            command.Parameters.AddWithValue(StringTable.LookupString(1125037456), this.Note());
            command.Parameters.AddWithValue(StringTable.LookupString(1125037551), this.Remark());
            // The int output parameter has to be in the collection before ExecuteNonQuery, so that
            // the procedure can set its value.
            SqlParameter outputParameter = new SqlParameter();
            outputParameter.ParameterName = StringTable.LookupString(1125033384);
            outputParameter.SqlDbType = SqlDbType.Int;
            outputParameter.Direction = ParameterDirection.Output;
            command.Parameters.Add(outputParameter);
            command.ExecuteNonQuery();
            if (outputParameter.Value != null)
            {
                int.TryParse(outputParameter.Value.ToString(), out int result);
            }

            SqlConnectionManager.CloseConnection();
            return true;
        }
        catch (Exception)
        {
            // Any exception, including one from ExecuteNonQuery, still closes the shared
            // connection before returning false.
            SqlConnectionManager.CloseConnection();
            return false;
        }
    }

    /// <summary>
    /// Throws FileLoadException when OpenFile fails. Otherwise it reads the whole file, parses it,
    /// and tags each resulting record with fileName.
    /// </summary>
    public static List<ImportRecord> LoadFile(string fileName, ref MemoryManagement memory)
    {
        List<ImportRecord> result = new List<ImportRecord>();
        List<byte> data = new List<byte>();
        if (memory.OpenFile(fileName))
        {
            uint index = 0;
            uint chunkSize = 0;
            uint size = memory.FileSize();

            while (index < size)
            {
                // The last chunk is cut down to whatever remains. A 1200-byte file is read as 512,
                // 512 and then 176 bytes, so no read goes past FileSize.
                if (index + 512 > size)
                {
                    chunkSize = size - index;
                }
                else
                {
                    chunkSize = 512;
                }

                byte[] buffer = memory.ReadFile(index, chunkSize, out bool status);
                data.AddRange(buffer);

                index += chunkSize;
            }
        }
        else
        {
            throw new FileLoadException(StringTable.LookupString(1125032471), fileName);
        }

        // Parsing waits until every chunk has been joined, so a line that crosses a 512-byte
        // boundary stays whole.
        result = FromBytes(data.ToArray());

        for (int i = 0; i < result.Count; i++)
        {
            // ParseLine never sets Tag, so this is the only place a loaded record gets its origin.
            result[i].Tag(fileName);
        }

        return result;
    }

    public static List<ImportRecord> FromBytes(byte[] data)
    {
        ASCIIEncoding enc = new ASCIIEncoding();
        return ParseText(enc.GetString(data));
    }

    /// <summary>
    /// Splitting on '\n' and then trimming also strips the '\r' from CRLF line endings. Empty
    /// entries are dropped, and a line of only spaces gives one field and is rejected.
    /// </summary>
    public static List<ImportRecord> ParseText(string text)
    {
        List<ImportRecord> result = new List<ImportRecord>();

        string[] lines = text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < lines.Length; i++)
        {
            lines[i] = lines[i].Trim();
            ImportRecord record = new ImportRecord();
            // Lines that do not have ten fields are skipped without any error, so the list can be
            // shorter than the line count.
            if (record.ParseLine(lines[i]))
            {
                result.Add(record);
            }
        }

        return result;
    }

    /// <summary>
    /// Keeps saving after a failure and returns false if any record failed. An empty list returns
    /// true.
    /// </summary>
    public static bool SaveAll(List<ImportRecord> records, uint deviceId, DeviceCommands.DeviceType deviceType, string projectName, string siteName, string locationName, int commandTimeout)
    {
        bool result = true;
        foreach (ImportRecord item in records)
        {
            if (!item.SaveToDatabase(deviceId, deviceType, projectName, siteName, locationName, commandTimeout))
            {
                result = false;
            }
        }

        return result;
    }

    /// <summary>
    /// Left at DateTime.MinValue until ParseLine or the Date setter sets it, which makes HasDate
    /// false for a new record.
    /// </summary>
    private DateTime date;
    private string label;
    private string owner;
    private string site;
    private string source;
    private string code;
    private int startYear;
    private int endYear;
    private string note;
    private string remark;
    private string tag;
}
