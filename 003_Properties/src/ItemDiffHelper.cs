using System.Collections.Generic;

public static class ItemDiffHelper
{
	/// <summary>
	/// Splits the items the sync reported (its entries) against the items read from the device
	/// (DeviceConnect's entries). An item whose name the device holds at the same major and minor
	/// version goes to upToDate; every other item goes to toUpdate. In simulation mode the
	/// device's contents are not used (as DeviceConnectForm2 ignores them on a registry reset), so
	/// every item goes to toUpdate. Either list may still be unset when MainForm calls this; an
	/// unset list counts as empty. Device items the sync did not report are in neither output.
	/// </summary>
	public static void DiffItems(RecordHeader[] syncItems, RecordHeader[] deviceItems, out RecordHeader[] toUpdate, out RecordHeader[] upToDate, bool simulation)
	{
		List<RecordHeader> changed = new List<RecordHeader>();
		List<RecordHeader> unchanged = new List<RecordHeader>();
		if (syncItems != null)
		{
			foreach (RecordHeader item in syncItems)
			{
				bool held = false;
				if (!simulation && deviceItems != null)
				{
					foreach (RecordHeader deviceItem in deviceItems)
					{
						if (deviceItem.Name == item.Name && deviceItem.Major == item.Major && deviceItem.Minor == item.Minor)
						{
							held = true;
							break;
						}
					}
				}
				if (held)
				{
					unchanged.Add(item);
				}
				else
				{
					changed.Add(item);
				}
			}
		}
		toUpdate = changed.ToArray();
		upToDate = unchanged.ToArray();
	}
}
