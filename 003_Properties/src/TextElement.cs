/// <summary>
/// Record carrying a text string alongside the two Context values given to BaseRecord.
/// </summary>
public sealed class TextElement : BaseRecord
{
	public string Text;

	public TextElement(Context controlID, Context controlToLoad, string text)
		: base(controlID, controlToLoad)
	{
		this.Text = text;
	}
}
