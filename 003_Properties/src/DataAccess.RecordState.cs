using System;

public static partial class DataAccess
{
	/// <summary>
	/// Accessors over the fields declared in DataAccess.cs. The code field is the project name:
	/// SaveRecord sends it under the same parameter as the project name sent by the other calls.
	/// </summary>
	public partial struct RecordState
	{
		public int GetId()
		{
			return id;
		}

		public int GetTypeId()
		{
			return typeId;
		}

		public string GetProjectName()
		{
			return code;
		}

		public DateTime GetStartTime()
		{
			return startTime;
		}

		public void SetStartTime(DateTime value)
		{
			startTime = value;
		}

		public DateTime GetEndTime()
		{
			return endTime;
		}

		public void SetEndTime(DateTime value)
		{
			endTime = value;
		}

		public int GetCount()
		{
			return count;
		}

		public int GetTotal()
		{
			return total;
		}

		public int GetStatus()
		{
			return status;
		}

		public bool IsConfirmed()
		{
			return isConfirmed;
		}

		public bool HasReferenceNumber()
		{
			return hasReferenceNumber;
		}

		public string GetNote()
		{
			return note;
		}
	}
}
