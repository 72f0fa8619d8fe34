using System;
using System.Collections.Generic;
using SPiComms;

public sealed class FirmwareUpdateForm : BaseForm
{
	public FirmwareUpdateForm(Context current, Context next, Context previous, uint keyCode, DeviceCommands.DeviceType connectionType, string projectName, string siteName, ushort jobNo, ushort itemNo, ref MemoryManagement memory, bool flag, string commId) : base(current, next, previous)
	{
	}
}
