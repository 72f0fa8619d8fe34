/// <summary>
/// Raised by the login screens with the three fields the user entered.
/// </summary>
public sealed class bf : BaseRecord
{
	public string ProjectName;

	public string SiteName;

	public string LocationName;

	public bf(Context controlID, Context controlToLoad, string projectName, string siteName, string locationName)
		: base(controlID, controlToLoad)
	{
		this.ProjectName = projectName;
		this.SiteName = siteName;
		this.LocationName = locationName;
	}
}
