using System;
using System.Collections.Generic;
using SPiComms;

public sealed class AccountSummaryForm : BaseForm
{
	public AccountSummaryForm(Context current, Context next, Context previous, DatabaseOperations.ProfileRecord authorizationKey, DataAccess.RecordState config, int portSpeed, string portPassword) : base(current, next, previous)
	{
	}
}
