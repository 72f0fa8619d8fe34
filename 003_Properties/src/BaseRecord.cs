/// <summary>
/// What a screen raises when it is done: the screen that raised it and the screen to draw next.
/// </summary>
public class BaseRecord
{
	public Context controlID;

	public Context controlToLoad;

	public BaseRecord(Context controlID, Context controlToLoad)
	{
		this.controlID = controlID;
		this.controlToLoad = controlToLoad;
	}
}
