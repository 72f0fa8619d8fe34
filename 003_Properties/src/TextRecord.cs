using SPiComms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

public sealed class TextRecord
{
	private int _version;

	private DateTime _dateTime;

	private List<byte> _rawData;

	private string _fname;

	private string _money;

	private string _active;

	private string _flags;

	private string _kWhReg13;

	private string _kVARhReg24;

	private int _lastMonthTDUnits;

	private int _lastMonthTDPrice;

	private string _lastMonthTDCost;

	private string _remark;

	private bool _statusIsOk;

	private bool _oldEST;

	public TextRecord()
	{
	}

	public List<byte> GetRawBytes()
	{
		return this._rawData;
	}

	public void SetRawBytes(List<byte> value)
	{
		this._rawData = value;
	}

	public string GetFileName()
	{
		return this._fname;
	}

	public void SetFileName(string value)
	{
		this._fname = value;
	}

	public bool GetValid()
	{
		return this._statusIsOk;
	}

	public void SetValid(bool value)
	{
		this._statusIsOk = value;
	}

	public bool ParseLine(string csvText)
	{
		int field;
		string[] fields;
		int i;
		bool parsed = false;
		field = 0;
		try
		{
			this._version = 1;
			Match match = Regex.Match(csvText, StringTable.LookupString(1125032604), RegexOptions.None);
			if (match.Success)
			{
				int.TryParse(match.Value.Substring(1, 2), out this._version);
			}
			if (this._version > 1)
			{
				csvText = csvText.Substring(3, csvText.Length - 3);
			}
			fields = csvText.Split(new char[] { ',' }, StringSplitOptions.None);
			for (i = 0; i < fields.Length; i++)
			{
				fields[i] = fields[i].Trim();
			}
			if (!DateTime.TryParseExact(fields[field++], StringTable.LookupString(1125032686), DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out this._dateTime))
			{
				this._dateTime = DateTime.MinValue;
			}
			if (this._version > 3)
			{
				field++;
			}
			this._money = fields[field++];
			this._active = fields[field++];
			this._flags = fields[field++];
			this._kWhReg13 = fields[field++];
			this._kVARhReg24 = fields[field++];
			if (!int.TryParse(fields[field++], out this._lastMonthTDUnits))
			{
				this._lastMonthTDUnits = int.MinValue;
			}
			if (!int.TryParse(fields[field++], out this._lastMonthTDPrice))
			{
				this._lastMonthTDPrice = int.MinValue;
			}
			this._lastMonthTDCost = fields[field++];
			this._remark = fields[field++];
			this._statusIsOk = true;
			parsed = true;
		}
		catch (Exception)
		{
			this._statusIsOk = false;
			parsed = false;
		}
		return parsed;
	}

	public bool ParseBytes(byte[] dataBlock)
	{
		ASCIIEncoding encoding = new ASCIIEncoding();
		return this.ParseLine(encoding.GetString(dataBlock));
	}

	public static bool SaveRecord(DataFile dataFile, uint dSN, DeviceCommands.DeviceType devType, string siteID, string buildingID, string plantID, int timeOut, out int sqlImportErrorCode)
	{
		sqlImportErrorCode = 0;
		try
		{
			SqlCommand sqlCommand = new SqlCommand(StringTable.LookupString(1125032647))
			{
				CommandType = CommandType.StoredProcedure,
				Connection = SqlConnectionManager.GetConnection()
			};
			if (sqlCommand.Connection == null)
			{
				sqlCommand.Dispose();
				return false;
			}
			sqlCommand.CommandTimeout = timeOut;
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125033629), dSN.ToString(CultureInfo.InvariantCulture));
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125033841), (int)devType);
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125033718), siteID);
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125033675), buildingID);
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125033691), plantID);
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125032487), dataFile.FileName());
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125032503), dataFile.Contents().Count);
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125032455), dataFile.Contents().ToArray());
			SqlParameter sqlParameter = new SqlParameter()
			{
				ParameterName = StringTable.LookupString(1125033384),
				SqlDbType = SqlDbType.Int,
				Direction = ParameterDirection.Output
			};
			sqlCommand.Parameters.Add(sqlParameter);
			sqlCommand.ExecuteNonQuery();
			if (sqlParameter.Value != null && !int.TryParse(sqlParameter.Value.ToString(), out sqlImportErrorCode))
			{
				sqlImportErrorCode = -1;
				sqlCommand.Dispose();
				return false;
			}
			SqlConnectionManager.CloseConnection();
			sqlCommand.Dispose();
			return true;
		}
		catch (Exception)
		{
			sqlImportErrorCode = 6;
			return false;
		}
	}

	public static bool SaveRecord(ref List<DataFile> dataFiles, uint dSN, DeviceCommands.DeviceType devType, string siteID, string buildingID, string plantID, int timeOut, out int sqlImportErrorCode)
	{
		bool allSaved = true;
		int errorCode = 0;
		sqlImportErrorCode = 0;
		for (int i = 0; i < dataFiles.Count; i++)
		{
			if (TextRecord.SaveRecord(dataFiles[i], dSN, devType, siteID, buildingID, plantID, timeOut, out errorCode))
			{
				dataFiles[i].IsLoaded(true);
			}
			else
			{
				allSaved = false;
				dataFiles[i].IsLoaded(false);
				if (errorCode != 0)
				{
					sqlImportErrorCode = errorCode;
				}
			}
		}
		return allSaved;
	}

	public static List<TextRecord> LoadFile(string fileName, ref MemoryManagement memory)
	{
		uint offset;
		TextRecord record;
		uint length;
		List<byte> data;
		uint size;
		List<TextRecord> records = new List<TextRecord>();
		data = new List<byte>();
		if (memory.OpenFile(fileName))
		{
			offset = 0;
			length = 0;
			size = memory.FileSize();
			while (offset < size)
			{
				if (offset + 512 > size)
				{
					length = size - offset;
				}
				else
				{
					length = 512;
				}
				bool readOk;
				byte[] chunk = memory.ReadFile(offset, length, out readOk);
				data.AddRange(chunk);
				offset += length;
			}
		}
		else
		{
			throw new FileLoadException(StringTable.LookupString(1125032471), fileName);
		}
		record = TextRecord.FromBytes(data.ToArray());
		record.SetFileName(fileName);
		record.SetRawBytes(data);
		if (record.GetValid())
		{
			records.Add(record);
		}
		return records;
	}

	public static TextRecord FromBytes(byte[] dataBlock)
	{
		return TextRecord.FromText(new ASCIIEncoding().GetString(dataBlock));
	}

	public static TextRecord FromText(string csvText)
	{
		TextRecord record = new TextRecord();
		record.ParseLine(csvText);
		return record;
	}

	public static bool ValidateAll(List<TextRecord> records, uint dSN, DeviceCommands.DeviceType devType, string siteID, string buildingID, string plantID, int timeOut)
	{
		bool valid = true;
		foreach (TextRecord record in records)
		{
		}
		return valid;
	}
}
