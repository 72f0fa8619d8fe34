/// <summary>
/// Raised by the report screen with the registration profile and the record it chose.
/// </summary>
public sealed class LicenceDataArgs : BaseRecord
{
	public DatabaseOperations.ProfileRecord AuthorizationKey;

	public DataAccess.RecordState Config;

	public LicenceDataArgs(Context controlID, Context controlToLoad, DatabaseOperations.ProfileRecord authorizationKey, DataAccess.RecordState config)
		: base(controlID, controlToLoad)
	{
		this.AuthorizationKey = authorizationKey;
		this.Config = config;
	}
}
