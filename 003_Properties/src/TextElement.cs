public sealed class TextElement : BaseRecord
{
	public string Text;

	public TextElement(Context x, Context y, string Text)
		: base(x, y)
	{
		// Text is stored as given; null is not rejected.
		this.Text = Text;
	}
}
