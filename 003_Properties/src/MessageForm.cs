using System;
using System.Collections.Generic;
using SPiComms;

public sealed class MessageForm : BaseForm
{
	public MessageForm(Context current, Context next, Context previous) : base(current, next, previous)
	{
	}
}
