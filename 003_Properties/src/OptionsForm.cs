using System;
using System.Collections.Generic;
using SPiComms;

public sealed class OptionsForm : BaseForm
{
	public OptionsForm(Context current, Context next, Context previous, Context demoContext) : base(current, next, previous)
	{
	}

	private ResultHandler handler;

	public void AddChangeHandler(ResultHandler handler)
	{
		this.handler = (ResultHandler)Delegate.Combine(this.handler, handler);
	}
}
