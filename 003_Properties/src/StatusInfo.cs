public sealed class StatusInfo
{
	public string Message;

	public byte Severity;

	/// <summary>
	/// A new instance starts with an empty message rather than null, and severity zero.
	/// </summary>
	public StatusInfo()
	{
		Message = string.Empty;
		Severity = 0;
	}
}
