using System;

public static partial class DatabaseOperations
{
	/// <summary>
	/// Accessors over the fields declared in DatabaseOperations.cs. The getters follow the order of
	/// the string and int fields; the setters anm..anx are RegistrationForm's names, one name per
	/// position in the field order of each type (the n-th string setter sets the n-th string
	/// field, and likewise for int and bool). The postal code is the site name and the e-mail
	/// address the location name, the second and third of the login values.
	/// </summary>
	public partial struct ProfileRecord
	{
		public void SetId(int value)
		{
			_guid = value;
		}

		public string GetText01()
		{
			return _guidStr;
		}

		public void anm(string value)
		{
			_guidStr = value;
		}

		public string GetText02()
		{
			return _description;
		}

		public void ann(string value)
		{
			_description = value;
		}

		public string GetText03()
		{
			return _descriptionShort;
		}

		public void ano(string value)
		{
			_descriptionShort = value;
		}

		public string GetText04()
		{
			return _version;
		}

		public void anp(string value)
		{
			_version = value;
		}

		public string GetText05()
		{
			return _versionShort;
		}

		public void anq(string value)
		{
			_versionShort = value;
		}

		public string GetText06()
		{
			return _period1;
		}

		public void anr(string value)
		{
			_period1 = value;
		}

		public string GetText07()
		{
			return _period2;
		}

		public void ans(string value)
		{
			_period2 = value;
		}

		public string GetText08()
		{
			return _period3;
		}

		public void ant(string value)
		{
			_period3 = value;
		}

		public int GetNumber01()
		{
			return _cfgCount;
		}

		public void ann(int value)
		{
			_cfgCount = value;
		}

		public string GetSiteName()
		{
			return _cfgCounter;
		}

		public void anu(string value)
		{
			_cfgCounter = value;
		}

		public string GetText10()
		{
			return _cfgAddress;
		}

		public void anv(string value)
		{
			_cfgAddress = value;
		}

		public string GetLocationName()
		{
			return _status;
		}

		public void anw(string value)
		{
			_status = value;
		}

		public int GetNumber02()
		{
			return _percent;
		}

		public void ano(int value)
		{
			_percent = value;
		}

		public int GetNumber03()
		{
			return _flags;
		}

		public void anq(int value)
		{
			_flags = value;
		}

		public bool GetFlag()
		{
			return _needsSetup;
		}

		public void ann(bool value)
		{
			_needsSetup = value;
		}

		public int GetNumber04()
		{
			return _weeks;
		}

		public void ant(int value)
		{
			_weeks = value;
		}

		public int GetNumber05()
		{
			return _work;
		}

		public void anu(int value)
		{
			_work = value;
		}

		public string GetText12()
		{
			return _extra;
		}

		public void anx(string value)
		{
			_extra = value;
		}
	}
}
