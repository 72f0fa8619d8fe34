using System.Globalization;
using System.Resources;

/// <summary>
/// Looks up the program's texts, and fills placeholders in them.
/// </summary>
public static class Localizer
{
	/// <summary>
	/// The text stored under the key for the culture; a key the table lacks is shown as it is.
	/// </summary>
	public static string Localize(string key, ResourceManager resourceManager, CultureInfo culture)
	{
		string text = resourceManager.GetString(key, culture);
		return text ?? key;
	}

	/// <summary>
	/// The text with every occurrence of the placeholder replaced by the value.
	/// </summary>
	public static string Localize(string text, string placeholder, string value)
	{
		return text.Replace(placeholder, value);
	}
}
