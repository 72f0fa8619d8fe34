/// <summary>
/// Raised by the login screens with the three fields the user entered.
/// </summary>
public sealed class LoginResult : BaseRecord
{
	public string ProjectName;

	public string SiteName;

	public string LocationName;

	public LoginResult(Context controlID, Context controlToLoad, string projectName, string siteName, string locationName)
		: base(controlID, controlToLoad)
	{
		this.ProjectName = projectName;
		this.SiteName = siteName;
		this.LocationName = locationName;
	}
}
