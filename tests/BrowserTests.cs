using System;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using Xunit;

public class BrowserTests
{
	private static BaseForm LicenceBrowser(out WebView2 view)
	{
		MainForm form = Harness.NewMainForm();
		RegistrySettings.SaveServerName("1234567");
		RegistrySettings.SaveDatabaseName("AB1");
		Harness.Set(form, "configDiagKeyCode", 4711u);
		BaseForm browser = Harness.Draw(form, Context.LicenceBrowser);
		WebView2 webView = Harness.Get<WebView2>(browser, "webView");
		Assert.True(Harness.WaitFor(() => webView.Text.Length > 0));
		view = webView;
		return browser;
	}

	[Fact]
	public void TheLicencePageAddressCarriesTheSettingsTheRecordAndTheLanguage()
	{
		WebView2 view;
		LicenceBrowser(out view);
		Assert.Equal("http://localhost/1125041019" + "1234567" + "1125024109" + "AB1" + "1125040976" + "1125035019" + "1125040809" + "4711" + "1125043227" + "en-GB" + "1125024083", view.Source.ToString());
	}

	[Fact]
	public void APageOutsideTheStartAddressTurnsThePageButtonBack()
	{
		WebView2 view;
		BaseForm browser = LicenceBrowser(out view);
		ToolStripButton pageButton = Harness.Get<ToolStripButton>(browser, "pageButton");
		pageButton.Text = "start";
		Harness.Set(browser, "isStartPage", true);
		view.Source = new Uri("http://localhost/other");
		Assert.True(Harness.WaitFor(() => view.Text == "http://localhost/other"));
		Assert.Equal("1125024376", pageButton.Text);
		Assert.False(Harness.Get<bool>(browser, "isStartPage"));
	}

	[Fact]
	public void ClosingTheLicencePageAsksFirstWhileThePageReportsUnsavedChanges()
	{
		MainForm form = Harness.NewMainForm();
		BaseForm browser = Harness.Draw(form, Context.LicenceBrowser);
		Harness.Get<WebView2>(browser, "webView").PostMessageFromPage("1125023916");
		Application.DoEvents();
		using (Dialogs dialogs = new Dialogs(DialogResult.No))
		{
			Harness.Click(browser, "closeLabel");
			Assert.Equal(new[] { "1125024164" }, dialogs.Titles);
		}
		Assert.Same(browser, Harness.Current(form));
	}

	[Fact]
	public void TheUpdatePageShowsWhyItsAddressCannotBeOpened()
	{
		BaseForm browser = Harness.Draw(Harness.NewMainForm(), Context.UpdateBrowser);
		ToolStripButton failure = Harness.Get<ToolStripButton>(browser, "btnFailure");
		Assert.True(Harness.WaitFor(() => failure.Available, 1000));
	}
}
