using System;
using System.Collections.Generic;
using SPiComms;

public sealed class MenuForm : BaseForm
{
	public MenuForm(Context current, Context next, Context previous) : base(current, next, previous)
	{
	}
}
