/// <summary>
/// Raised by the registration screen with the profile it filled and the device's serial number.
/// </summary>
public sealed class StatusException : BaseRecord
{
	public uint SerialNumber;

	public DatabaseOperations.ProfileRecord Owner;

	public StatusException(Context controlID, Context controlToLoad, uint serialNumber, DatabaseOperations.ProfileRecord owner)
		: base(controlID, controlToLoad)
	{
		this.SerialNumber = serialNumber;
		this.Owner = owner;
	}
}
