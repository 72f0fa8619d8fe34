using System;
using System.Collections.Generic;
using SPiComms;

public sealed class VerifyForm : BaseForm
{
	public VerifyForm(Context current, Context next, Context previous, uint keyCode, DeviceCommands.DeviceType connectionType, string projectName, string siteName, ref MemoryManagement memory, string commId, int portSpeed, string portPassword) : base(current, next, previous)
	{
	}
}
