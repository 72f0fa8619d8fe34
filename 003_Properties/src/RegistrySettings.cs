/*
 * Reads and writes per-user settings as named values under HKEY_CURRENT_USER. Every method builds
 * its subkey path from the same string-table and resource parts, opens it with CreateSubKey, does
 * one read or write and closes both key objects. The indexed values take their last path part from
 * a different string-table entry. Loaders fall back to a default when a value is missing, and the
 * boolean readers return true only when the stored value equals 1.
 */
using System;
using Microsoft.Win32;

public static class RegistrySettings
{
	/// <summary>
	/// An int passed to SetValue without a kind is stored as a DWORD. Like the other Save methods,
	/// this returns true whenever it returns at all, because registry failures surface as
	/// exceptions.
	/// </summary>
	public static bool SaveTimeout(int value)
	{
		RegistryKey registryKey = Registry.CurrentUser;
		// CreateSubKey opens the key when it exists and creates it otherwise, so reads as well as
		// writes leave the key in place.
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		registryKey2.SetValue(StringTable.LookupString(1125039476), value);
		registryKey.Close();
		registryKey2.Close();
		return true;
	}

	/// <summary>
	/// When the value is missing, 1200 is first written back through SaveTimeout and then returned,
	/// so later calls find it stored.
	/// </summary>
	public static int LoadTimeout()
	{
		int result = 0;
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		if (registryKey2.GetValue(StringTable.LookupString(1125039476)) != null)
		{
			// Convert.ToInt32 accepts a DWORD or numeric text; text that is not a number makes it
			// throw.
			result = Convert.ToInt32(registryKey2.GetValue(StringTable.LookupString(1125039476), 1200));
		}
		else
		{
			RegistrySettings.SaveTimeout(1200);
			result = 1200;
		}
		registryKey.Close();
		registryKey2.Close();
		return result;
	}

	/// <summary>
	/// Stored as a string value, replacing any earlier one under the same name.
	/// </summary>
	public static bool SaveServerName(String value)
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		registryKey2.SetValue(StringTable.LookupString(1125039438), value);
		registryKey.Close();
		registryKey2.Close();
		return true;
	}

	/// <summary>
	/// The result goes through ToString, so a numeric value comes back as its digits, and a missing
	/// value gives an empty string.
	/// </summary>
	public static String LoadServerName()
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		String result = registryKey2.GetValue(StringTable.LookupString(1125039438), string.Empty).ToString();
		registryKey.Close();
		registryKey2.Close();
		return result;
	}

	public static bool SaveDatabaseName(String value)
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		registryKey2.SetValue(StringTable.LookupString(1125039452), value);
		registryKey.Close();
		registryKey2.Close();
		return true;
	}

	/// <summary>
	/// Follows LoadServerName, with its own value name and the same empty-string default.
	/// </summary>
	public static String LoadDatabaseName()
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		String result = registryKey2.GetValue(StringTable.LookupString(1125039452), string.Empty).ToString();
		registryKey.Close();
		registryKey2.Close();
		return result;
	}

	public static bool SaveUserName(String value)
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		registryKey2.SetValue(StringTable.LookupString(1125039277), value);
		registryKey.Close();
		registryKey2.Close();
		return true;
	}

	/// <summary>
	/// Returns an empty string until SaveUserName has stored a value.
	/// </summary>
	public static String LoadUserName()
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		String result = registryKey2.GetValue(StringTable.LookupString(1125039277), string.Empty).ToString();
		registryKey.Close();
		registryKey2.Close();
		return result;
	}

	/// <summary>
	/// Only a stored 1 returns true. A missing value reads as 0, and 2 or any other number also
	/// returns false.
	/// </summary>
	public static bool IsAutoStartEnabled()
	{
		bool result = false;
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		if (Convert.ToInt32(registryKey2.GetValue(StringTable.LookupString(1125039234), 0)) == 1)
		{
			result = true;
		}
		registryKey.Close();
		registryKey2.Close();
		return result;
	}

	/// <summary>
	/// Same rule as IsAutoStartEnabled under its own value name: only 1 is true, and a missing
	/// value is false.
	/// </summary>
	public static bool IsSoundEnabled()
	{
		bool result = false;
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		if (Convert.ToInt32(registryKey2.GetValue(StringTable.LookupString(1125039244), 0)) == 1)
		{
			result = true;
		}
		registryKey.Close();
		registryKey2.Close();
		return result;
	}

	/// <summary>
	/// Only 1 is true; a stored 0, any other number or a missing value returns false.
	/// </summary>
	public static bool IsLoggingEnabled()
	{
		bool result = false;
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		if (Convert.ToInt32(registryKey2.GetValue(StringTable.LookupString(1125039330), 0)) == 1)
		{
			result = true;
		}
		registryKey.Close();
		registryKey2.Close();
		return result;
	}

	/// <summary>
	/// Same 1-only rule; a value holding non-numeric text makes Convert.ToInt32 throw rather than
	/// return false.
	/// </summary>
	public static bool IsDebugModeEnabled()
	{
		bool result = false;
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		if (Convert.ToInt32(registryKey2.GetValue(StringTable.LookupString(1125039343), 0)) == 1)
		{
			result = true;
		}
		registryKey.Close();
		registryKey2.Close();
		return result;
	}

	/// <summary>
	/// Same 1-only rule under its own value name, with 0 as the default when missing.
	/// </summary>
	public static bool IsCompactViewEnabled()
	{
		bool result = false;
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		if (Convert.ToInt32(registryKey2.GetValue(StringTable.LookupString(1125039353), 0)) == 1)
		{
			result = true;
		}
		registryKey.Close();
		registryKey2.Close();
		return result;
	}

	/// <summary>
	/// Same 1-only rule; none of these readers has a matching setter shown in this class.
	/// </summary>
	public static bool IsTopMostEnabled()
	{
		bool result = false;
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		if (Convert.ToInt32(registryKey2.GetValue(StringTable.LookupString(1125039319), 0)) == 1)
		{
			result = true;
		}
		registryKey.Close();
		registryKey2.Close();
		return result;
	}

	public static bool SaveLastFolder(String value)
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		registryKey2.SetValue(StringTable.LookupString(1125039143), value);
		registryKey.Close();
		registryKey2.Close();
		return true;
	}

	/// <summary>
	/// When the value is missing, the fallback is a string-table entry, not an empty string.
	/// </summary>
	public static String LoadLastFolder()
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		String result = registryKey2.GetValue(StringTable.LookupString(1125039143), StringTable.LookupString(1125039167)).ToString();
		registryKey.Close();
		registryKey2.Close();
		return result;
	}

	/// <summary>
	/// Unlike most Save methods, this passes the kind explicitly, so the flag is always stored as a
	/// DWORD of 1 or 0.
	/// </summary>
	public static bool SaveFlagDword(bool value)
	{
		int flagValue = 0;
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		RegistryValueKind valueKind = RegistryValueKind.DWord;
		if (value)
		{
			flagValue = 1;
		}
		registryKey2.SetValue(StringTable.LookupString(1125039109), flagValue, valueKind);
		registryKey.Close();
		registryKey2.Close();
		return true;
	}

	/// <summary>
	/// Falls back to 256 when the value is missing. Unlike LoadTimeout, nothing is written back, so
	/// the value stays absent.
	/// </summary>
	public static int LoadSizeLimit()
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		int result = Convert.ToInt32(registryKey2.GetValue(StringTable.LookupString(1125039133), 256));
		registryKey.Close();
		registryKey2.Close();
		return result;
	}

	/// <summary>
	/// Falls back to 128 when missing; a stored value is converted with Convert.ToInt32 and is not
	/// range-checked.
	/// </summary>
	public static int LoadChunkSize()
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		int result = Convert.ToInt32(registryKey2.GetValue(StringTable.LookupString(1125039222), 128));
		registryKey.Close();
		registryKey2.Close();
		return result;
	}

	/// <summary>
	/// The default comes from a string-table entry and is returned as is whenever the value is
	/// absent.
	/// </summary>
	public static String LoadLogFolder()
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		String result = registryKey2.GetValue(StringTable.LookupString(1125039182), StringTable.LookupString(1125039018)).ToString();
		registryKey.Close();
		registryKey2.Close();
		return result;
	}

	/// <summary>
	/// Same pattern as LoadLogFolder, with its own value name and string-table default.
	/// </summary>
	public static String LoadTempFolder()
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		String result = registryKey2.GetValue(StringTable.LookupString(1125039030), StringTable.LookupString(1125038994)).ToString();
		registryKey.Close();
		registryKey2.Close();
		return result;
	}

	/// <summary>
	/// The value name is a fixed prefix followed by n as text, so n = 3 uses the prefix plus "3"
	/// and each index has its own value. n.ToString uses the current culture, which matches the
	/// reader below.
	/// </summary>
	public static bool SaveIndexedValue(int n, int setValue)
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039006));
		registryKey2.SetValue(StringTable.LookupString(1125039100) + n.ToString(), setValue);
		registryKey.Close();
		registryKey2.Close();
		return true;
	}

	/// <summary>
	/// Reads what SaveIndexedValue stored for the same n, under the same subkey and prefix.
	/// </summary>
	public static int LoadIndexedValue(int n, int defaultValue)
	{
		int result;
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039006));
		// defaultValue is only the fallback here: it is returned when the indexed value is missing.
		if (registryKey2.GetValue(StringTable.LookupString(1125039100) + n.ToString()) == null)
		{
			result = defaultValue;
		}
		else
		{
			result = Convert.ToInt32(registryKey2.GetValue(StringTable.LookupString(1125039100) + n.ToString(), defaultValue));
		}
		registryKey.Close();
		registryKey2.Close();
		return result;
	}

	public static bool SaveMachineName(String value)
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		registryKey2.SetValue(StringTable.LookupString(1125039055), value);
		registryKey.Close();
		registryKey2.Close();
		return true;
	}

	/// <summary>
	/// The default comes from the same resource string that forms part of the key path.
	/// </summary>
	public static String LoadMachineName()
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		String result = registryKey2.GetValue(StringTable.LookupString(1125039055), LocalizedResources.GetString16()).ToString();
		registryKey.Close();
		registryKey2.Close();
		return result;
	}

	public static bool SaveHostAddress(String value)
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		registryKey2.SetValue(StringTable.LookupString(1125038882), value);
		registryKey.Close();
		registryKey2.Close();
		return true;
	}

	/// <summary>
	/// When missing, the fallback is a different resource string from the one LoadMachineName uses.
	/// </summary>
	public static String LoadHostAddress()
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		String result = registryKey2.GetValue(StringTable.LookupString(1125038882), LocalizedResources.GetString17()).ToString();
		registryKey.Close();
		registryKey2.Close();
		return result;
	}

	/// <summary>
	/// A uint passed to SetValue without a kind is not stored as a DWORD but as its text, "1" or
	/// "0". IsShowHints reads either form through Convert.ToUInt32.
	/// </summary>
	public static bool SetShowHints(bool value)
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		if (value)
		{
			registryKey2.SetValue(StringTable.LookupString(1125038905), 1U);
		}
		else
		{
			registryKey2.SetValue(StringTable.LookupString(1125038905), 0U);
		}
		registryKey.Close();
		registryKey2.Close();
		return true;
	}

	/// <summary>
	/// The default here is 0, so this returns false until SetShowHints(true) has been called.
	/// </summary>
	public static bool IsShowHints()
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		uint storedValue = Convert.ToUInt32(registryKey2.GetValue(StringTable.LookupString(1125038905), 0U));
		registryKey.Close();
		registryKey2.Close();
		if (storedValue == 1U)
		{
			return true;
		}
		return false;
	}

	public static bool SaveAuthToken(String value)
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		// Stored as a plain string value, like the other Save methods that take a String.
		registryKey2.SetValue(StringTable.LookupString(1125038856), value);
		registryKey.Close();
		registryKey2.Close();
		return true;
	}

	public static String LoadAuthToken()
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		// When the value is missing, the fallback is a string-table entry rather than an empty
		// string.
		String result = registryKey2.GetValue(StringTable.LookupString(1125038856), StringTable.LookupString(1125038878)).ToString();
		registryKey.Close();
		registryKey2.Close();
		return result;
	}

	/// <summary>
	/// Written the same way as SetShowHints: boxed uint values saved without a kind.
	/// </summary>
	public static bool SetAutoSave(bool value)
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		if (value)
		{
			registryKey2.SetValue(StringTable.LookupString(1125038949), 1U);
		}
		else
		{
			registryKey2.SetValue(StringTable.LookupString(1125038949), 0U);
		}
		registryKey.Close();
		registryKey2.Close();
		return true;
	}

	/// <summary>
	/// Unlike IsShowHints, the default here is 1, so this returns true until SetAutoSave(false) has
	/// been called.
	/// </summary>
	public static bool IsAutoSave()
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		uint storedValue = Convert.ToUInt32(registryKey2.GetValue(StringTable.LookupString(1125038949), 1U));
		registryKey.Close();
		registryKey2.Close();
		if (storedValue == 1U)
		{
			return true;
		}
		return false;
	}

	public static bool SaveProfileName(String value)
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		registryKey2.SetValue(StringTable.LookupString(1125038974), value);
		registryKey.Close();
		registryKey2.Close();
		return true;
	}

	public static String LoadProfileName()
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		// A missing value gives an empty string, as in LoadServerName.
		String result = registryKey2.GetValue(StringTable.LookupString(1125038974), string.Empty).ToString();
		registryKey.Close();
		registryKey2.Close();
		return result;
	}

	public static bool SaveRetryCount(int value)
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		// Stored as a DWORD because the argument is an int.
		registryKey2.SetValue(StringTable.LookupString(1125038930), value);
		registryKey.Close();
		registryKey2.Close();
		return true;
	}

	public static int LoadRetryCount()
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		// Falls back to 0 when missing; any stored number is returned unchanged, including
		// negative ones.
		int result = Convert.ToInt32(registryKey2.GetValue(StringTable.LookupString(1125038930), 0));
		registryKey.Close();
		registryKey2.Close();
		return result;
	}
}
