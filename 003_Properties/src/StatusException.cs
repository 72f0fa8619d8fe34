/// <summary>
/// Raised by the registration screen with the profile it filled and the device's serial number.
/// </summary>
public sealed class StatusException : BaseRecord
{
	public uint KeyCode;

	public DatabaseOperations.ProfileRecord Owner;

	public StatusException(Context controlID, Context controlToLoad, uint keyCode, DatabaseOperations.ProfileRecord owner)
		: base(controlID, controlToLoad)
	{
		this.KeyCode = keyCode;
		this.Owner = owner;
	}
}
