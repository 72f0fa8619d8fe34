using System;
using Microsoft.Win32;

/// <summary>
/// Each setting sits under one HKCU subkey built from string-table and localized pieces. The
/// indexed values use a sibling subkey with a different last piece. CreateSubKey creates the key if
/// it is missing, so even a read leaves it in place. The Save methods always return true, and
/// registry errors propagate as exceptions.
/// </summary>
public static class RegistrySettings
{
	public static bool SaveTimeout(int value)
	{
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		settingsKey.SetValue(StringTable.LookupString(1125039476), value);
		userKey.Close();
		settingsKey.Close();
		return true;
	}

	public static int LoadTimeout()
	{
		int result = 0;
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		// True when the value exists.
		if (settingsKey.GetValue(StringTable.LookupString(1125039476)) != null)
		{
			result = Convert.ToInt32(settingsKey.GetValue(StringTable.LookupString(1125039476), 1200));
		}
		else
		{
			// A missing timeout is written back as 1200, so the first read saves the default.
			// Convert.ToInt32 throws if the stored value is not numeric.
			RegistrySettings.SaveTimeout(1200);
			result = 1200;
		}
		userKey.Close();
		settingsKey.Close();
		return result;
	}

	public static bool SaveServerName(String value)
	{
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		settingsKey.SetValue(StringTable.LookupString(1125039438), value);
		userKey.Close();
		settingsKey.Close();
		return true;
	}

	public static String LoadServerName()
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		// An unset name reads as an empty string.
		String result = registryKey2.GetValue(StringTable.LookupString(1125039438), string.Empty).ToString();
		registryKey.Close();
		registryKey2.Close();
		return result;
	}

	public static bool SaveDatabaseName(String value)
	{
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		settingsKey.SetValue(StringTable.LookupString(1125039452), value);
		userKey.Close();
		settingsKey.Close();
		return true;
	}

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
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		settingsKey.SetValue(StringTable.LookupString(1125039277), value);
		userKey.Close();
		settingsKey.Close();
		return true;
	}

	public static String LoadUserName()
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		String result = registryKey2.GetValue(StringTable.LookupString(1125039277), string.Empty).ToString();
		registryKey.Close();
		registryKey2.Close();
		return result;
	}

	public static bool IsAutoStartEnabled()
	{
		bool result = false;
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		// Only an exact 1 means enabled. A missing value defaults to 0, and any other number, such
		// as 2, also reads as disabled.
		if (Convert.ToInt32(settingsKey.GetValue(StringTable.LookupString(1125039234), 0)) == 1)
		{
			result = true;
		}
		userKey.Close();
		settingsKey.Close();
		return result;
	}

	public static bool IsSoundEnabled()
	{
		bool result = false;
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		if (Convert.ToInt32(settingsKey.GetValue(StringTable.LookupString(1125039244), 0)) == 1)
		{
			result = true;
		}
		userKey.Close();
		settingsKey.Close();
		return result;
	}

	public static bool IsLoggingEnabled()
	{
		bool result = false;
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		if (Convert.ToInt32(settingsKey.GetValue(StringTable.LookupString(1125039330), 0)) == 1)
		{
			result = true;
		}
		userKey.Close();
		settingsKey.Close();
		return result;
	}

	public static bool IsDebugModeEnabled()
	{
		bool result = false;
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		if (Convert.ToInt32(settingsKey.GetValue(StringTable.LookupString(1125039343), 0)) == 1)
		{
			result = true;
		}
		userKey.Close();
		settingsKey.Close();
		return result;
	}

	public static bool IsCompactViewEnabled()
	{
		bool result = false;
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		if (Convert.ToInt32(settingsKey.GetValue(StringTable.LookupString(1125039353), 0)) == 1)
		{
			result = true;
		}
		userKey.Close();
		settingsKey.Close();
		return result;
	}

	public static bool IsTopMostEnabled()
	{
		bool result = false;
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		if (Convert.ToInt32(settingsKey.GetValue(StringTable.LookupString(1125039319), 0)) == 1)
		{
			result = true;
		}
		userKey.Close();
		settingsKey.Close();
		return result;
	}

	public static bool SaveLastFolder(String value)
	{
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		settingsKey.SetValue(StringTable.LookupString(1125039143), value);
		userKey.Close();
		settingsKey.Close();
		return true;
	}

	public static String LoadLastFolder()
	{
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		// When unset, the default folder comes from the string table.
		String result = settingsKey.GetValue(StringTable.LookupString(1125039143), StringTable.LookupString(1125039167)).ToString();
		userKey.Close();
		settingsKey.Close();
		return result;
	}

	public static bool SaveFlagDword(bool value)
	{
		int flagValue = 0;
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		// The kind is given explicitly, so the flag is always a DWORD holding 0 or 1.
		RegistryValueKind valueKind = RegistryValueKind.DWord;
		if (value)
		{
			flagValue = 1;
		}
		settingsKey.SetValue(StringTable.LookupString(1125039109), flagValue, valueKind);
		userKey.Close();
		settingsKey.Close();
		return true;
	}

	public static int LoadSizeLimit()
	{
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		// Unlike the timeout, a missing size limit is not written back. 256 is returned each time.
		int result = Convert.ToInt32(settingsKey.GetValue(StringTable.LookupString(1125039133), 256));
		userKey.Close();
		settingsKey.Close();
		return result;
	}

	public static int LoadChunkSize()
	{
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		// A missing chunk size gives 128 and is not stored.
		int result = Convert.ToInt32(settingsKey.GetValue(StringTable.LookupString(1125039222), 128));
		userKey.Close();
		settingsKey.Close();
		return result;
	}

	public static String LoadLogFolder()
	{
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		String result = settingsKey.GetValue(StringTable.LookupString(1125039182), StringTable.LookupString(1125039018)).ToString();
		userKey.Close();
		settingsKey.Close();
		return result;
	}

	public static String LoadTempFolder()
	{
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		String result = settingsKey.GetValue(StringTable.LookupString(1125039030), StringTable.LookupString(1125038994)).ToString();
		userKey.Close();
		settingsKey.Close();
		return result;
	}

	public static bool SaveIndexedValue(int n, int setValue)
	{
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039006));
		// The value name is the prefix followed by n in decimal. For example, n = 3 gives the
		// prefix plus "3".
		settingsKey.SetValue(StringTable.LookupString(1125039100) + n.ToString(), setValue);
		userKey.Close();
		settingsKey.Close();
		return true;
	}

	public static int LoadIndexedValue(int n, int defaultValue)
	{
		int result;
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039006));
		// defaultValue is only the fallback here: it is returned when the indexed value is missing.
		if (settingsKey.GetValue(StringTable.LookupString(1125039100) + n.ToString()) == null)
		{
			result = defaultValue;
		}
		else
		{
			// Because of the null check above, the fallback passed here is not reached.
			result = Convert.ToInt32(settingsKey.GetValue(StringTable.LookupString(1125039100) + n.ToString(), defaultValue));
		}
		userKey.Close();
		settingsKey.Close();
		return result;
	}

	public static bool SaveMachineName(String value)
	{
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		settingsKey.SetValue(StringTable.LookupString(1125039055), value);
		userKey.Close();
		settingsKey.Close();
		return true;
	}

	public static String LoadMachineName()
	{
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		// When missing, the default is the same localized piece used in the key path.
		String result = settingsKey.GetValue(StringTable.LookupString(1125039055), LocalizedResources.GetString16()).ToString();
		userKey.Close();
		settingsKey.Close();
		return result;
	}

	public static bool SaveHostAddress(String value)
	{
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		settingsKey.SetValue(StringTable.LookupString(1125038882), value);
		userKey.Close();
		settingsKey.Close();
		return true;
	}

	public static String LoadHostAddress()
	{
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		// Falls back to a localized string when nothing is stored.
		String result = settingsKey.GetValue(StringTable.LookupString(1125038882), LocalizedResources.GetString17()).ToString();
		userKey.Close();
		settingsKey.Close();
		return result;
	}

	public static bool SetShowHints(bool value)
	{
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		if (value)
		{
			// A uint is not an Int32, so SetValue with no kind stores this as a string value, "1"
			// or "0". Convert.ToUInt32 reads it back either way.
			settingsKey.SetValue(StringTable.LookupString(1125038905), 1U);
		}
		else
		{
			settingsKey.SetValue(StringTable.LookupString(1125038905), 0U);
		}
		userKey.Close();
		settingsKey.Close();
		return true;
	}

	public static bool IsShowHints()
	{
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		uint storedValue = Convert.ToUInt32(settingsKey.GetValue(StringTable.LookupString(1125038905), 0U));
		userKey.Close();
		settingsKey.Close();
		if (storedValue == 1U)
		{
			return true;
		}
		return false;
	}

	public static bool SaveAuthToken(String value)
	{
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		settingsKey.SetValue(StringTable.LookupString(1125038856), value);
		userKey.Close();
		settingsKey.Close();
		return true;
	}

	public static String LoadAuthToken()
	{
		RegistryKey registryKey = Registry.CurrentUser;
		RegistryKey registryKey2 = registryKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		// When unset, the default comes from the string table.
		String result = registryKey2.GetValue(StringTable.LookupString(1125038856), StringTable.LookupString(1125038878)).ToString();
		registryKey.Close();
		registryKey2.Close();
		return result;
	}

	public static bool SetAutoSave(bool value)
	{
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		if (value)
		{
			// Like the hints flag, this uint ends up as a string value.
			settingsKey.SetValue(StringTable.LookupString(1125038949), 1U);
		}
		else
		{
			settingsKey.SetValue(StringTable.LookupString(1125038949), 0U);
		}
		userKey.Close();
		settingsKey.Close();
		return true;
	}

	public static bool IsAutoSave()
	{
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		// The default is 1, so auto-save is on until it is turned off. Hints default to off.
		uint storedValue = Convert.ToUInt32(settingsKey.GetValue(StringTable.LookupString(1125038949), 1U));
		userKey.Close();
		settingsKey.Close();
		if (storedValue == 1U)
		{
			return true;
		}
		return false;
	}

	public static bool SaveProfileName(String value)
	{
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		settingsKey.SetValue(StringTable.LookupString(1125038974), value);
		userKey.Close();
		settingsKey.Close();
		return true;
	}

	public static String LoadProfileName()
	{
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		String result = settingsKey.GetValue(StringTable.LookupString(1125038974), string.Empty).ToString();
		userKey.Close();
		settingsKey.Close();
		return result;
	}

	public static bool SaveRetryCount(int value)
	{
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		settingsKey.SetValue(StringTable.LookupString(1125038930), value);
		userKey.Close();
		settingsKey.Close();
		return true;
	}

	public static int LoadRetryCount()
	{
		RegistryKey userKey = Registry.CurrentUser;
		RegistryKey settingsKey = userKey.CreateSubKey(StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() + StringTable.LookupString(1125039464));
		// A missing retry count reads as 0.
		int result = Convert.ToInt32(settingsKey.GetValue(StringTable.LookupString(1125038930), 0));
		userKey.Close();
		settingsKey.Close();
		return result;
	}
}
