using System;
using System.Collections.Generic;
using SPiComms;

public sealed class ToolsForm : BaseForm
{
	public ToolsForm(Context current, Context next, Context previous, ref MemoryManagement memory) : base(current, next, previous)
	{
	}
}
