/// <summary>
/// Raised by the options screen with the key code chosen there.
/// </summary>
public sealed class PageChangeEventArgs : BaseRecord
{
	public uint KeyCode;

	public PageChangeEventArgs(Context controlID, Context controlToLoad, uint keyCode)
		: base(controlID, controlToLoad)
	{
		this.KeyCode = keyCode;
	}
}
