using System;
using System.Collections.Generic;
using SPiComms;

public sealed class SyncProgressForm : BaseForm
{
	public SyncProgressForm(Context current, Context next, Context previous, uint keyCode, DeviceCommands.DeviceType connectionType, string projectName, string siteName, string locationName, ushort jobNo, ushort itemNo, ushort formId, int versionMajor, int versionMinor, int connectionTimeout, string commId, int portSpeed, string portPassword, List<TextRecord> eventLogRange, List<TextRecord> eventList, List<ImportRecord> importRecords, List<ArchiveRecord> archiveRecords, List<DataFile> oldDataFiles, uint serialNumber, bool negotiateActive, ProfileSettings[] spectralSettings, byte standardType, bool acuType, string passcode, MemoryManagement memory) : base(current, next, previous)
	{
	}

	private ProgressHandler handler;

	public void AddCompletedHandler(ProgressHandler handler)
	{
		this.handler = (ProgressHandler)Delegate.Combine(this.handler, handler);
	}
}
