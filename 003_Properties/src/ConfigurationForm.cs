using System;
using System.Collections.Generic;
using SPiComms;

public sealed class ConfigurationForm : BaseForm
{
	public ConfigurationForm(Context current, Context next, Context previous, RecordHeader[] optionSelectDigital, RecordHeader[] preDataList, ProfileSettings[] settings, Frame selectedDevice, SessionState transmitter, ref MemoryManagement memory, string commId, uint keyCode, string projectName, string siteName, StatusInfo[] reports, int portSpeed, string portPassword) : base(current, next, previous)
	{
	}
}
