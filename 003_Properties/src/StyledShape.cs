public class StyledShape : BaseRecord
{
	public ProfileSettings[] Strokes;

	public ProfileSettings[] Fills;

	public Frame Style;

	public StyledShape(Context x, Context y)
		: base(x, y)
	{
		// Defaults to empty arrays, not null, so both arrays are always set.
		Strokes = new ProfileSettings[0];
		Fills = new ProfileSettings[0];
		Style = new Frame();
	}

	public StyledShape(Context x, Context y, ProfileSettings[] strokes, Frame style)
		: base(x, y)
	{
		Strokes = strokes;
		// No fills are given here, so Fills starts empty.
		Fills = new ProfileSettings[0];
		Style = style;
	}

	public StyledShape(Context x, Context y, ProfileSettings[] strokes, ProfileSettings[] fills, Frame style)
		: base(x, y)
	{
		Strokes = strokes;
		Fills = fills;
		Style = style;
	}
}
