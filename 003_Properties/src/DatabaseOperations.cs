using System;
using System.Data;
using System.Data.SqlClient;

public static partial class DatabaseOperations
{
	public static bool ValidateUser(string userName, string password, out int userId)
	{
		userId = 0;
		bool valid = false;
		try
		{
			SqlCommand sqlCommand = new SqlCommand(StringTable.LookupString(1125033087))
			{
				CommandType = CommandType.StoredProcedure,
				Connection = SqlConnectionManager.GetConnection()
			};
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125033718), userName);
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125033675), password);
			SqlParameter validParameter = new SqlParameter();
			validParameter.ParameterName = StringTable.LookupString(1125032879);
			validParameter.SqlDbType = SqlDbType.Bit;
			validParameter.Direction = ParameterDirection.Output;
			sqlCommand.Parameters.Add(validParameter);
			SqlParameter userIdParameter = new SqlParameter()
			{
				ParameterName = StringTable.LookupString(1125033312),
				SqlDbType = SqlDbType.Int,
				Direction = ParameterDirection.Output
			};
			sqlCommand.Parameters.Add(userIdParameter);
			sqlCommand.ExecuteNonQuery();
			if (validParameter.Value != null && userIdParameter.Value != null && (bool)validParameter.Value && int.TryParse(userIdParameter.Value.ToString(), out userId))
			{
				valid = true;
			}
		}
		catch (Exception exception)
		{
			exception.ToString();
			return false;
		}
		finally
		{
			SqlConnectionManager.CloseConnection();
		}
		return valid;
	}

	public static bool SaveProfile(ref DatabaseOperations.ProfileRecord rec)
	{
		bool saved = false;
		int id;
		try
		{
			SqlCommand sqlCommand = new SqlCommand(StringTable.LookupString(1125032890))
			{
				CommandType = CommandType.StoredProcedure,
				Connection = SqlConnectionManager.GetConnection()
			};
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125032849), rec.GetCategory());
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125032935), rec.GetFirstName());
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125032950), rec.GetLastName());
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125032903), rec.GetCompany());
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125032916), rec.GetAddress1());
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125032740), rec.GetAddress2());
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125032756), rec.GetCity());
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125032708), rec.GetState());
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125032726), rec.GetLanguageId().ToString());
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125033675), rec.GetPostalCode());
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125032805), rec.GetDesignation());
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125032820), rec.GetEmail());
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125032775), rec.GetRegionId().ToString());
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125032799), rec.GetNumber03().ToString());
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125033166), rec.GetNumber04().ToString());
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125032631), rec.GetFlag().ToString());
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125033128), rec.GetNumber05().ToString());
			sqlCommand.Parameters.AddWithValue(StringTable.LookupString(1125033794), rec.GetAuthToken());
			SqlParameter idParameter = new SqlParameter();
			idParameter.ParameterName = StringTable.LookupString(1125032576);
			idParameter.SqlDbType = SqlDbType.Int;
			idParameter.Direction = ParameterDirection.Output;
			sqlCommand.Parameters.Add(idParameter);
			sqlCommand.ExecuteNonQuery();
			if (idParameter.Value != null && int.TryParse(idParameter.Value.ToString(), out id))
			{
				rec.SetId(id);
				saved = true;
			}
		}
		catch (Exception exception)
		{
			exception.ToString();
			return false;
		}
		finally
		{
			SqlConnectionManager.CloseConnection();
		}
		return saved;
	}

	public partial struct ProfileRecord
	{
		private int _id;

		private string _category;

		private string _firstName;

		private string _lastName;

		private string _company;

		private string _address1;

		private string _address2;

		private string _city;

		private string _state;

		private int _languageId;

		private string _postalCode;

		private string _designation;

		private string _email;

		private int _regionId;

		private bool _statusIsOk;

		private int _errorCode;

		private int _flags;

		private int _duplicateFlags;

		private int _harmsFlags;

		private bool _needsSetup;

		private int _weeks;

		private int _work;

		private string _authToken;
	}
}
