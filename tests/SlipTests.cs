using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;
using Xunit;

public class SlipTests
{
	[Fact]
	public void CachedDataKeepsEveryRowWhileAFilterShowsTheAllItemsEntry()
	{
		MainForm form = Harness.NewMainForm();
		BaseForm screen = Harness.Draw(form, Context.CachedData);
		string all = Harness.Get<string>(screen, "allItemsText");
		string[] filters = Harness.Get<string[]>(screen, "selectedFilters");
		filters[0] = all;
		filters[1] = all;
		filters[2] = "C";
		Assert.True((bool)Harness.Call(screen, "IsRowVisible", "A,B,C,3,4,5,6,7,8,1125025751"));
		Assert.False((bool)Harness.Call(screen, "IsRowVisible", "A,B,X,3,4,5,6,7,8,1125025751"));
	}

	[Fact]
	public void CachedDataShowsItsFailureTextWhenTheDataHasAMalformedLine()
	{
		MainForm form = Harness.NewMainForm();
		BaseForm screen = Harness.Draw(form, Context.CachedData);
		// The archive the screen reads when the server can't be reached, holding a line with too
		// few fields.
		string archive = Application.UserAppDataPath + "1125033658" + MainForm.appTitleKey + Harness.Get<string>(screen, "serverCode") +
			RegistrySettings.LoadAuthToken() + "1125033602" + MainForm.appVersionKey;
		using (GZipStream zip = new GZipStream(File.Create(archive), CompressionMode.Compress))
		{
			byte[] line = Encoding.ASCII.GetBytes("A,B,C\n");
			zip.Write(line, 0, line.Length);
		}
		try
		{
			Assert.True(Harness.WaitFor(() => !Harness.Get<Timer>(screen, "loadTimer").Enabled));
			Assert.Equal("1125025677", Harness.Get<Label>(screen, "statusLabel").Text);

			// A server change reads the same data.
			Harness.Call(screen, "OnServerChanged", null, null);
			Assert.Equal("1125025677", Harness.Get<Label>(screen, "statusLabel").Text);
		}
		finally
		{
			File.Delete(archive);
		}
	}
}
