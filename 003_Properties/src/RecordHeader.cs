/// <summary>
/// One item the device holds: its name, where it is kept and its version.
/// </summary>
public struct RecordHeader
{
	public string Name;

	public string Path;

	public short Major;

	public short Minor;

	public enum StorageArea
	{
		Device
	}
}
