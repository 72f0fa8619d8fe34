public sealed class FlaggedPair : BaseRecord
{
	public bool IsFlagged;

	public FlaggedPair(Context controlID, Context controlToLoad, bool isFlagged) : base(controlID, controlToLoad)
	{
		this.IsFlagged = isFlagged;
	}
}
