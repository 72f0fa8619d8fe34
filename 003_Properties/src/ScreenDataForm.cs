using System;
using System.Collections.Generic;
using SPiComms;

public sealed class ScreenDataForm : BaseForm
{
	public ScreenDataForm(Context current, Context next, Context previous, string screenName, uint keyCode, DeviceCommands.DeviceType connectionType, string projectName, string siteName, ushort jobNo, ushort itemNo, ref MemoryManagement memory, bool flag, string commId, int portSpeed, string portPassword) : base(current, next, previous)
	{
	}
}
