using System;
using System.Collections.Generic;
using SPiComms;

public sealed class AboutForm : BaseForm
{
	public AboutForm(Context current, Context next, Context previous) : base(current, next, previous)
	{
	}
}
