public sealed class StatusInfo
{
	public string Message;

	public byte GroupNumber;

	/// <summary>
	/// A new instance starts with an empty message rather than null, and group number zero.
	/// </summary>
	public StatusInfo()
	{
		Message = string.Empty;
		GroupNumber = 0;
	}
}
