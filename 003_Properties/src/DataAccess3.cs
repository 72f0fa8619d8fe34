public static class DataAccess3
{
	/// <summary>
	/// Tells the server that the device is being reprogrammed, with its FPGA version and the
	/// customer's first two login fields.
	/// </summary>
	public static bool TrySaveRecord(uint serialNumber, ushort fpgaVersion, string projectName, string siteName)
	{
		return SqlConnectionManager.ExecuteProcedure("p_SaveReprogramRecord", "@serial", serialNumber.ToString(), "@fpgaVersion", (int)fpgaVersion, "@project", projectName, "@site", siteName);
	}
}
