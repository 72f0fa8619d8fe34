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
		Harness.Set(form, "serialNumber", 4711u);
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

	/// <summary>
	/// The password page as MainForm draws it, once its load has reported the address it cannot
	/// open. Mono's browser control raises no events here, so the tests raise them as it would.
	/// </summary>
	private static BaseForm PasswordBrowser(out WebBrowser view)
	{
		BaseForm browser;
		using (Dialogs dialogs = new Dialogs())
		{
			browser = Harness.Draw(Harness.NewMainForm(), Context.PasswordBrowser);
			Assert.True(Harness.WaitFor(() => dialogs.Titles.Count == 1));
		}
		view = Harness.Get<WebBrowser>(browser, "webBrowser");
		return browser;
	}

	[Fact]
	public void AnExitMarkerInThePasswordPageAddressLeavesThePageOnce()
	{
		WebBrowser view;
		BaseForm browser = PasswordBrowser(out view);
		int left = 0;
		browser.AddPageRenderedHandler((sender, e) => left++);
		Uri address = new Uri("http://localhost/page?1125023892");
		WebBrowserNavigatingEventArgs navigating = new WebBrowserNavigatingEventArgs(address, string.Empty);
		Harness.Call(view, "OnNavigating", navigating);
		if (!navigating.Cancel)
		{
			Harness.Call(view, "OnNavigated", new WebBrowserNavigatedEventArgs(address));
		}
		Assert.Equal(1, left);
	}

	[Fact]
	public void ThePasswordPageShowsProgressPastItsMaximumAsAFullBar()
	{
		WebBrowser view;
		BaseForm browser = PasswordBrowser(out view);
		Harness.Call(view, "OnProgressChanged", new WebBrowserProgressChangedEventArgs(150, 100));
		Assert.Equal(100, Harness.Get<ToolStripProgressBar>(browser, "progressBar").Value);
	}
}
