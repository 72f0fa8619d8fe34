/// <summary>
/// One entry of a folder on the device: its name and its attribute bits.
/// </summary>
public sealed class FolderList
{
	public string FileName;

	public int Attributes;
}
