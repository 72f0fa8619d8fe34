using System;
using System.Collections.Generic;
using SPiComms;

public sealed class UpgradeOptionsForm : BaseForm
{
	public UpgradeOptionsForm(Context current, Context resultContext, Context saveContext, Context reprogramContext, Context homeContext, RecordHeader[] optionSelectDigital, RecordHeader[] optionSelectAnalog, ushort jobNo, ushort itemNo, Frame selectedDevice, ushort formId, SessionState transmitter, ref MemoryManagement memory, uint keyCode, string projectName, string siteName, string commId, DeviceCommands.DeviceType connectionType, List<DataFile> dataFiles, StatusInfo[] reports, int portSpeed, string portPassword) : base(current, resultContext, homeContext)
	{
	}
}
