public sealed class FlaggedPair : BaseRecord
{
	public bool IsFlagged;

	public FlaggedPair(Context first, Context second, bool isFlagged) : base(first, second)
	{
		this.IsFlagged = isFlagged;
	}
}
