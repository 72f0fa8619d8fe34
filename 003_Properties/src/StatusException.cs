/// <summary>
/// Raised by the registration screen with the profile it filled and the device's serial number.
/// </summary>
public sealed class StatusException : BaseRecord
{
	public uint ErrorCode;

	public DatabaseOperations.ProfileRecord Owner;

	public StatusException(Context controlID, Context controlToLoad, uint errorCode, DatabaseOperations.ProfileRecord owner)
		: base(controlID, controlToLoad)
	{
		this.ErrorCode = errorCode;
		this.Owner = owner;
	}
}
