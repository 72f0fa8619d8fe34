using System;
using System.Collections.Generic;
using SPiComms;

public sealed class ReportForm : BaseForm
{
	public ReportForm(Context current, Context next, Context previous, DatabaseOperations.ProfileRecord authorizationKey, uint keyCode, string fileName, DateTime fromDate) : base(current, next, previous)
	{
	}

	public ReportForm(Context current, Context next, Context previous, DatabaseOperations.ProfileRecord authorizationKey, uint keyCode, string fileName, DateTime fromDate, string projectName, string siteName, string locationName) : base(current, next, previous)
	{
	}

	private ItemSelectedHandler handler;

	public void AddSelectedHandler(ItemSelectedHandler handler)
	{
		this.handler = (ItemSelectedHandler)Delegate.Combine(this.handler, handler);
	}
}
