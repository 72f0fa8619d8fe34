using System;
using System.Collections.Generic;
using SPiComms;

public sealed class DownloadForm : BaseForm
{
	public DownloadForm(Context current, Context next, Context previous, uint keyCode, DeviceCommands.DeviceType connectionType, string projectName, string siteName, ref MemoryManagement memory, bool flag, string commId, int portSpeed, string portPassword) : base(current, next, previous)
	{
	}
}
