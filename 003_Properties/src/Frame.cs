public sealed class Frame
{
	public ushort MajorVersion;

	public ushort MinorVersion;

	public byte[] Payload;

	public string Label;

	public bool Enabled;

	public Frame()
	{
		MajorVersion = 0;
		MinorVersion = 0;
	}

	public bool IsEnabled()
	{
		return Enabled;
	}

	public void IsEnabled(bool enabled)
	{
		Enabled = enabled;
	}

	/// <summary>
	/// The result comes straight from AppCleanup.ComputeCrc32 over Payload. Payload is not set by
	/// the constructor, so it is null until assigned.
	/// </summary>
	public uint ComputeChecksum()
	{
		return AppCleanup.ComputeCrc32(Payload);
	}

	/// <summary>
	/// Only the two version numbers are cleared. Payload, Label and Enabled keep their values.
	/// </summary>
	public void Reset()
	{
		MajorVersion = 0;
		MinorVersion = 0;
	}
}
