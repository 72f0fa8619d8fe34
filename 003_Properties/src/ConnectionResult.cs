using System;
using System.Collections.Generic;

/// <summary>
/// Raised by the connect screens with what they read from the device.
/// </summary>
public sealed class ConnectionResult : JobCompletedArgs
{
	public uint SerialNumber;

	public DeviceCommands.DeviceType DeviceType;

	public ushort FirmwareMajor;

	public ushort FirmwareMinor;

	public ushort FpgaVersion;

	public string DeviceName;

	public int DeviceModel;

	public string DeviceDescription;

	public string Revision;

	public DateTime FromDate;

	public List<TextRecord> EventLogRange;

	public List<TextRecord> EventList;

	public List<ImportRecord> ImportRecords;

	public List<ArchiveRecord> ArchiveRecords;

	public List<DataFile> DataFiles;

	public uint NetworkState;

	public ProfileSettings[] SpectralSettings;

	public byte AccessTokens;

	public bool HasAccessToken;

	public List<DataFile> OldDataFiles;

	public string Passcode;

	public ConnectionResult(Context controlID, Context controlToLoad, RecordHeader[] entries, uint serialNumber, DeviceCommands.DeviceType deviceType, ushort firmwareMajor, ushort firmwareMinor, ushort fpgaVersion, string deviceName, int deviceModel, string deviceDescription, string revision, DateTime date, List<TextRecord> entries1, List<TextRecord> entries2, List<ImportRecord> imports, List<ArchiveRecord> archives, List<DataFile> dataFiles, uint networkState, ProfileSettings[] storedFiles, int reserved, byte accessTokens, bool hasAccessToken, List<DataFile> extraFiles, List<DataFile> otherFiles, string text)
		: base(controlID, controlToLoad, entries, null, null)
	{
		this.SerialNumber = serialNumber;
		this.DeviceType = deviceType;
		this.FirmwareMajor = firmwareMajor;
		this.FirmwareMinor = firmwareMinor;
		this.FpgaVersion = fpgaVersion;
		this.DeviceName = deviceName;
		this.DeviceModel = deviceModel;
		this.DeviceDescription = deviceDescription;
		this.Revision = revision;
		this.FromDate = date;
		this.EventLogRange = entries1;
		this.EventList = entries2;
		this.ImportRecords = imports;
		this.ArchiveRecords = archives;
		this.DataFiles = dataFiles;
		this.NetworkState = networkState;
		this.SpectralSettings = storedFiles;
		this.AccessTokens = accessTokens;
		this.HasAccessToken = hasAccessToken;
		this.OldDataFiles = extraFiles;
		this.Passcode = text;
	}
}
