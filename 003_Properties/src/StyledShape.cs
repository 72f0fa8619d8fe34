/// <summary>
/// Record holding stroke and fill ProfileSettings arrays plus a Frame style. Where a constructor
/// lacks an argument, it sets an empty array or a new Frame rather than null. Arrays that are
/// passed in are stored as given.
/// </summary>
public class StyledShape : BaseRecord
{
	public ProfileSettings[] Strokes;

	public ProfileSettings[] Fills;

	public Frame Style;

	public StyledShape(Context controlID, Context controlToLoad)
		: base(controlID, controlToLoad)
	{
		Strokes = new ProfileSettings[0];
		Fills = new ProfileSettings[0];
		Style = new Frame();
	}

	public StyledShape(Context controlID, Context controlToLoad, ProfileSettings[] strokes, Frame style)
		: base(controlID, controlToLoad)
	{
		Strokes = strokes;
		Fills = new ProfileSettings[0];
		Style = style;
	}

	public StyledShape(Context controlID, Context controlToLoad, ProfileSettings[] strokes, ProfileSettings[] fills, Frame style)
		: base(controlID, controlToLoad)
	{
		Strokes = strokes;
		Fills = fills;
		Style = style;
	}
}
