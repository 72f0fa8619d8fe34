using System;

public static partial class DatabaseOperations
{
	/// <summary>
	/// Accessors over the fields declared in DatabaseOperations.cs. The numbered getters and
	/// setters follow the order of the int fields. The postal code is the site name and the e-mail
	/// address the location name, the second and third of the login values.
	/// </summary>
	public partial struct ProfileRecord
	{
		public void SetId(int value)
		{
			_id = value;
		}

		public string GetCategory()
		{
			return _category;
		}

		public void SetCategory(string value)
		{
			_category = value;
		}

		public string GetFirstName()
		{
			return _firstName;
		}

		public void SetFirstName(string value)
		{
			_firstName = value;
		}

		public string GetLastName()
		{
			return _lastName;
		}

		public void SetLastName(string value)
		{
			_lastName = value;
		}

		public string GetCompany()
		{
			return _company;
		}

		public void SetCompany(string value)
		{
			_company = value;
		}

		public string GetAddress1()
		{
			return _address1;
		}

		public void SetAddress1(string value)
		{
			_address1 = value;
		}

		public string GetAddress2()
		{
			return _address2;
		}

		public void SetAddress2(string value)
		{
			_address2 = value;
		}

		public string GetCity()
		{
			return _city;
		}

		public void SetCity(string value)
		{
			_city = value;
		}

		public string GetState()
		{
			return _state;
		}

		public void SetState(string value)
		{
			_state = value;
		}

		public int GetLanguageId()
		{
			return _languageId;
		}

		public void SetLanguageId(int value)
		{
			_languageId = value;
		}

		public string GetPostalCode()
		{
			return _postalCode;
		}

		public void SetPostalCode(string value)
		{
			_postalCode = value;
		}

		public string GetDesignation()
		{
			return _designation;
		}

		public void SetDesignation(string value)
		{
			_designation = value;
		}

		public string GetEmail()
		{
			return _email;
		}

		public void SetEmail(string value)
		{
			_email = value;
		}

		public int GetRegionId()
		{
			return _regionId;
		}

		public void SetRegionId(int value)
		{
			_regionId = value;
		}

		public int GetNumber03()
		{
			return _flags;
		}

		public void SetNumber03(int value)
		{
			_flags = value;
		}

		public bool GetFlag()
		{
			return _needsSetup;
		}

		public void SetFlag(bool value)
		{
			_needsSetup = value;
		}

		public int GetNumber04()
		{
			return _weeks;
		}

		public void SetNumber04(int value)
		{
			_weeks = value;
		}

		public int GetNumber05()
		{
			return _work;
		}

		public void SetNumber05(int value)
		{
			_work = value;
		}

		public string GetAuthToken()
		{
			return _authToken;
		}

		public void SetAuthToken(string value)
		{
			_authToken = value;
		}
	}
}
