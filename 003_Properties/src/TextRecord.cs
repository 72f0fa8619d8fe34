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
		int num;
		string[] strArrays;
		int num2;
		bool flag = false;
		num = 0;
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
			strArrays = csvText.Split(new char[] { ',' }, StringSplitOptions.None);
			for (num2 = 0; num2 < strArrays.Length; num2++)
			{
				strArrays[num2] = strArrays[num2].Trim();
			}
			if (!DateTime.TryParseExact(strArrays[num++], StringTable.LookupString(1125032686), DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out this._dateTime))
			{
				this._dateTime = DateTime.MinValue;
			}
			if (this._version > 3)
			{
				num++;
			}
			this._money = strArrays[num++];
			this._active = strArrays[num++];
			this._flags = strArrays[num++];
			this._kWhReg13 = strArrays[num++];
			this._kVARhReg24 = strArrays[num++];
			if (!int.TryParse(strArrays[num++], out this._lastMonthTDUnits))
			{
				this._lastMonthTDUnits = int.MinValue;
			}
			if (!int.TryParse(strArrays[num++], out this._lastMonthTDPrice))
			{
				this._lastMonthTDPrice = int.MinValue;
			}
			this._lastMonthTDCost = strArrays[num++];
			this._remark = strArrays[num++];
			this._statusIsOk = true;
			flag = true;
		}
		catch (Exception)
		{
			this._statusIsOk = false;
			flag = false;
		}
		return flag;
	}

	public bool ParseBytes(byte[] dataBlock)
	{
		ASCIIEncoding aSCIIEncoding = new ASCIIEncoding();
		return this.ParseLine(aSCIIEncoding.GetString(dataBlock));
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
		bool flag = true;
		int num = 0;
		sqlImportErrorCode = 0;
		for (int i = 0; i < dataFiles.Count; i++)
		{
			if (TextRecord.SaveRecord(dataFiles[i], dSN, devType, siteID, buildingID, plantID, timeOut, out num))
			{
				dataFiles[i].IsLoaded(true);
			}
			else
			{
				flag = false;
				dataFiles[i].IsLoaded(false);
				if (num != 0)
				{
					sqlImportErrorCode = num;
				}
			}
		}
		return flag;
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
		bool flag = true;
		foreach (TextRecord record in records)
		{
		}
		return flag;
	}
}
