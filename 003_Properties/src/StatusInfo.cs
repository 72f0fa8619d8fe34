public sealed class StatusInfo
{
	public string GroupName;

	public byte GroupNumber;

	/// <summary>
	/// A new instance starts with an empty group name rather than null, and group number zero.
	/// </summary>
	public StatusInfo()
	{
		GroupName = string.Empty;
		GroupNumber = 0;
	}
}
