using System;
using System.Collections.Generic;
using SPiComms;

public sealed class SetupForm : BaseForm
{
	public SetupForm(Context current, Context next, Context previous) : base(current, next, previous)
	{
	}
}
