using System.Globalization;

/// <summary>
/// Stands in for the hidden string store, which is not in the source. It decodes nothing: each id
/// comes back as its decimal text, and everything keyed by a hidden string is keyed by that text.
/// </summary>
public static class StringTable
{
	public static string LookupString(int id)
	{
		return id.ToString(CultureInfo.InvariantCulture);
	}

	public static string fv(int id)
	{
		return id.ToString(CultureInfo.InvariantCulture);
	}
}
