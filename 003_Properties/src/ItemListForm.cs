using System;
using System.Collections.Generic;
using SPiComms;

public sealed class ItemListForm : BaseForm
{
	public ItemListForm(Context current, Context next, Context previous, RecordHeader[] items) : base(current, next, previous)
	{
	}
}
