/*
 * Hosts an embedded WebView2 page for one record and turns messages posted by that page into
 * outcomes of the form. The constructor attaches the navigation and message handlers and then
 * starts browser setup. Setup creates a browser environment under the application-data folder and
 * navigates to an address built from registry settings, localized strings and the record id. While
 * a navigation runs, a marquee progress bar is shown and the page button marks whether the start
 * page is loading. Page messages set or clear the unsaved-changes flag and can close or complete
 * the form, which asks the user first when changes are unsaved.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

public sealed class BrowserForm : BaseForm
{
	/// <summary>
	/// Only page messages change this flag. While it is true, closing or completing asks the user
	/// to confirm.
	/// </summary>
	private bool hasUnsavedChanges;

	/// <summary>
	/// Recomputed at every navigation start from the address prefix.
	/// </summary>
	private bool isStartPage;

	private uint recordId;

	private string statusText = string.Empty;

	private Thread workerThread;

	private IContainer components;

	private Panel browserPanel;

	private HoverLabelControl closeLabel;

	private ToolStrip toolStrip;

	private ToolStripButton pageButton;

	private ToolStripButton backButton;

	private ToolStripButton forwardButton;

	private ToolStripProgressBar progressBar;

	private ToolStripButton errorButton;

	private ToolStripButton refreshButton;

	private WebView2 webView;

	public BrowserForm(Context current, Context next, Context previous, uint recordId)
		: base(current, next, previous)
	{
		InitializeComponent();
		// The handlers are attached before browser setup starts, so the first navigation, which
		// setup triggers, already reaches them.
		webView.NavigationStarting += WebView_NavigationStarting;
		webView.NavigationCompleted += WebView_NavigationCompleted;
		webView.WebMessageReceived += WebView_WebMessageReceived;
		// This async void call is not awaited. The constructor runs on and the form is built
		// before the browser is ready; a failure inside it shows on the error button.
		InitializeBrowserAsync(recordId.ToString());
		// Back and forward stay hidden whatever InitializeComponent set.
		backButton.Visible = false;
		forwardButton.Visible = false;
		this.recordId = recordId;
		ApplyTheme();
		// Runs after InitializeComponent so the localized texts replace the design-time ones.
		ApplyLocalization();
		ApplyFonts();
	}

	/// <summary>
	/// The steps must run in this order: the environment fixes the user-data folder, and Source can
	/// only be set once the core browser exists. Any exception, including one raised while building
	/// the URL, is caught and shown on the error button instead of escaping the async void method.
	/// </summary>
	private async void InitializeBrowserAsync(string recordIdText)
	{
		try
		{
			// Browser profile data is kept under the user's roaming application-data folder.
			string userDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + StringTable.LookupString(1125024310);
			CoreWebView2Environment environment = await CoreWebView2Environment.CreateAsync(null, userDataFolder);
			await webView.EnsureCoreWebView2Async(environment);
			webView.Source = new Uri(BuildUrl(recordIdText));
		}
		catch (Exception ex)
		{
			errorButton.Text = ex.Message;
			errorButton.Visible = true;
		}
	}

	private void ApplyTheme()
	{
		// The base theme is applied first, then the close label's image and text colour override
		// it.
		ApplyBaseTheme();
		closeLabel.BackgroundImage = LocalizedResources.GetButtonImage();
		closeLabel.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
	}

	private void ApplyLocalization()
	{
		SetTitle(Localizer.Localize(StringTable.LookupString(1125041003), MainForm.resourceManager, MainForm.cultureInfo));
		backButton.Text = Localizer.Localize(StringTable.LookupString(1125024263), MainForm.resourceManager, MainForm.cultureInfo);
		forwardButton.Text = Localizer.Localize(StringTable.LookupString(1125024285), MainForm.resourceManager, MainForm.cultureInfo);
		pageButton.Text = Localizer.Localize(StringTable.LookupString(1125024376), MainForm.resourceManager, MainForm.cultureInfo);
		closeLabel.SetCaption(Localizer.Localize(StringTable.LookupString(1125026167), MainForm.resourceManager, MainForm.cultureInfo));
	}

	private void ApplyFonts()
	{
		closeLabel.SetTextFont(LocalizedResources.GetButtonFont());
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void CloseLabel_Click(object sender, EventArgs e)
	{
		CloseWithConfirmation();
	}

	/// <summary>
	/// A No answer leaves the form open. A Yes answer, or no unsaved changes, ends the form through
	/// RaiseFailed, whether the user or the page asked to close.
	/// </summary>
	private void CloseWithConfirmation()
	{
		if (hasUnsavedChanges)
		{
			string message = Localizer.Localize(StringTable.LookupString(1125024338), MainForm.resourceManager, MainForm.cultureInfo);
			string title = Localizer.Localize(StringTable.LookupString(1125024164), MainForm.resourceManager, MainForm.cultureInfo);
			if (new MessageDialog(base.Parent, title, message, MessageBoxButtons.YesNo).ShowDialog() == DialogResult.No)
			{
				return;
			}
		}
		RaiseFailed();
	}

	private void CompleteButton_Click(object sender, EventArgs e)
	{
		CompleteWithConfirmation();
	}

	/// <summary>
	/// Same confirmation as closing, but a Yes answer ends the form through RaiseCompleted.
	/// </summary>
	private void CompleteWithConfirmation()
	{
		if (hasUnsavedChanges)
		{
			string message = Localizer.Localize(StringTable.LookupString(1125024338), MainForm.resourceManager, MainForm.cultureInfo);
			string title = Localizer.Localize(StringTable.LookupString(1125024164), MainForm.resourceManager, MainForm.cultureInfo);
			if (new MessageDialog(base.Parent, title, message, MessageBoxButtons.YesNo).ShowDialog() == DialogResult.No)
			{
				return;
			}
		}
		RaiseCompleted();
	}

	private void WebView_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
	{
		// These settings are applied again at every navigation start, because CoreWebView2 exists
		// only once setup has finished.
		webView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
		webView.CoreWebView2.Settings.AreDevToolsEnabled = false;
		// An address that starts with the fixed prefix counts as the start page and switches the
		// page button to the second image and text.
		if (!e.Uri.StartsWith(StringTable.LookupString(1125024129)))
		{
			pageButton.Image = ImageResources.GetBitmap15();
			pageButton.Text = Localizer.Localize(StringTable.LookupString(1125024376), MainForm.resourceManager, MainForm.cultureInfo);
			isStartPage = false;
		}
		else
		{
			pageButton.Image = ImageResources.GetBitmap16();
			pageButton.Text = Localizer.Localize(StringTable.LookupString(1125024146), MainForm.resourceManager, MainForm.cultureInfo);
			isStartPage = true;
		}
		// The marquee runs until NavigationCompleted hides it.
		progressBar.Style = ProgressBarStyle.Marquee;
		progressBar.Visible = true;
	}

	/// <summary>
	/// The server name, database name and auth token are read from the registry on each call, so
	/// changes there take effect the next time an address is built.
	/// </summary>
	private string BuildUrl(string recordIdText)
	{
		// The parts are joined in this fixed order, and the record id sits between two fixed
		// fragments. Changing the order changes the address the server receives.
		return LocalizedResources.GetString45() + StringTable.LookupString(1125041019) + RegistrySettings.LoadServerName() + StringTable.LookupString(1125024109) + RegistrySettings.LoadDatabaseName() + StringTable.LookupString(1125040976) + LocalizedResources.GetString32() + StringTable.LookupString(1125040809) + recordIdText + StringTable.LookupString(1125043227) + RegistrySettings.LoadAuthToken() + StringTable.LookupString(1125024083);
	}

	private void BackButton_Click(object sender, EventArgs e)
	{
		webView.GoBack();
	}

	private void ForwardButton_Click(object sender, EventArgs e)
	{
		webView.GoForward();
	}

	private void BackButton_MouseEnter(object sender, EventArgs e)
	{
		backButton.Image = ImageResources.GetBackHoverImage();
	}

	private void BackButton_MouseLeave(object sender, EventArgs e)
	{
		backButton.Image = ImageResources.GetBackImage();
	}

	private void ForwardButton_MouseEnter(object sender, EventArgs e)
	{
		forwardButton.Image = ImageResources.GetForwardHoverImage();
	}

	private void ForwardButton_MouseLeave(object sender, EventArgs e)
	{
		forwardButton.Image = ImageResources.GetForwardImage();
	}

	private void WebView_Error(object sender, HtmlElementErrorEventArgs e)
	{
		errorButton.Text = e.Description;
		errorButton.Visible = true;
		e.Handled = true;
	}

	private void RefreshButton_Click(object sender, EventArgs e)
	{
		((Control)webView).Refresh();
	}

	/// <summary>
	/// Every check is a substring test and all four always run, so one message can match several
	/// markers. The close and complete checks clear the flag before confirming, so a close or
	/// complete requested by the page never prompts. For example, a message that holds both the
	/// changed marker and the close marker ends with the flag cleared and the form closed. Returns
	/// true only when the message closed or completed the form.
	/// </summary>
	private bool ProcessPageMessage(string message)
	{
		bool result = false;
		if (message.Contains(StringTable.LookupString(1125023916)))
		{
			hasUnsavedChanges = true;
		}
		if (message.Contains(StringTable.LookupString(1125023873)))
		{
			hasUnsavedChanges = false;
		}
		if (message.Contains(StringTable.LookupString(1125023892)))
		{
			hasUnsavedChanges = false;
			CloseWithConfirmation();
			result = true;
		}
		if (message.Contains(StringTable.LookupString(1125023973)))
		{
			hasUnsavedChanges = false;
			// The next context is set to Completed before completion is raised, so the completion
			// already carries it.
			SetNextContext(Context.Completed);
			CompleteWithConfirmation();
			result = true;
		}
		return result;
	}

	private void WebView_WebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
	{
		// The boolean result is not used; only the side effects of the message matter here.
		ProcessPageMessage(e.TryGetWebMessageAsString());
	}

	private void WebView_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
	{
		// The browser starts disabled in InitializeComponent and is enabled only after a
		// navigation finishes, so it takes no input before the first page loads.
		webView.Enabled = true;
		progressBar.Visible = false;
	}

	private void InitializeComponent()
	{
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(BrowserForm));
		browserPanel = new Panel();
		webView = new WebView2();
		closeLabel = new HoverLabelControl();
		toolStrip = new ToolStrip();
		pageButton = new ToolStripButton();
		backButton = new ToolStripButton();
		forwardButton = new ToolStripButton();
		refreshButton = new ToolStripButton();
		progressBar = new ToolStripProgressBar();
		errorButton = new ToolStripButton();
		browserPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)webView).BeginInit();
		toolStrip.SuspendLayout();
		SuspendLayout();
		browserPanel.BackColor = Color.White;
		browserPanel.BorderStyle = BorderStyle.FixedSingle;
		browserPanel.Controls.Add(webView);
		browserPanel.Location = new Point(7, 75);
		browserPanel.Name = StringTable.LookupString(1125023994);
		browserPanel.Size = new Size(785, 413);
		browserPanel.TabIndex = 3;
		webView.AllowExternalDrop = true;
		webView.CreationProperties = null;
		webView.DefaultBackgroundColor = Color.White;
		webView.Enabled = false;
		webView.Location = new Point(0, -1);
		webView.Name = StringTable.LookupString(1125023955);
		webView.Size = new Size(784, 413);
		webView.TabIndex = 0;
		webView.ZoomFactor = 1.0;
		closeLabel.BackColor = Color.Transparent;
		closeLabel.BackgroundImage = (Image)componentResourceManager.GetObject(StringTable.LookupString(1125023779));
		closeLabel.BackgroundImageLayout = ImageLayout.Stretch;
		closeLabel.SetTextFont(new Font(StringTable.LookupString(1125034125), 11f, FontStyle.Regular, GraphicsUnit.Pixel, 0));
		closeLabel.Cursor = Cursors.Hand;
		closeLabel.Font = new Font(StringTable.LookupString(1125034125), 8f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		closeLabel.SetTextColor(Color.Black);
		closeLabel.ForeColor = Color.Black;
		closeLabel.Location = new Point(677, 494);
		closeLabel.Name = StringTable.LookupString(1125023805);
		closeLabel.Size = new Size(75, 25);
		closeLabel.TabIndex = 7;
		closeLabel.SetCaption(StringTable.LookupString(1125025634));
		closeLabel.Click += CloseLabel_Click;
		toolStrip.BackColor = Color.White;
		toolStrip.Dock = DockStyle.None;
		toolStrip.Items.AddRange(new ToolStripItem[6] { pageButton, backButton, forwardButton, refreshButton, progressBar, errorButton });
		toolStrip.Location = new Point(8, 490);
		toolStrip.Name = StringTable.LookupString(1125023759);
		toolStrip.Size = new Size(183, 25);
		toolStrip.TabIndex = 8;
		toolStrip.Text = StringTable.LookupString(1125023759);
		pageButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		pageButton.Image = ImageResources.GetBitmap15();
		pageButton.ImageTransparentColor = Color.Magenta;
		pageButton.Name = StringTable.LookupString(1125023774);
		pageButton.Size = new Size(23, 22);
		pageButton.Text = StringTable.LookupString(1125023856);
		backButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		backButton.Image = ImageResources.GetBackImage();
		backButton.ImageTransparentColor = Color.Magenta;
		backButton.Name = StringTable.LookupString(1125023822);
		backButton.Size = new Size(23, 22);
		backButton.Text = StringTable.LookupString(1125025634);
		backButton.Click += BackButton_Click;
		backButton.MouseEnter += BackButton_MouseEnter;
		backButton.MouseLeave += BackButton_MouseLeave;
		forwardButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		forwardButton.Image = ImageResources.GetForwardImage();
		forwardButton.ImageTransparentColor = Color.Magenta;
		forwardButton.Name = StringTable.LookupString(1125031847);
		forwardButton.Size = new Size(23, 22);
		forwardButton.Text = StringTable.LookupString(1125031869);
		forwardButton.Click += ForwardButton_Click;
		forwardButton.MouseEnter += ForwardButton_MouseEnter;
		forwardButton.MouseLeave += ForwardButton_MouseLeave;
		refreshButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		refreshButton.Image = ImageResources.GetRefreshImage();
		refreshButton.ImageTransparentColor = Color.Magenta;
		refreshButton.Name = StringTable.LookupString(1125031823);
		refreshButton.Size = new Size(23, 22);
		refreshButton.Text = StringTable.LookupString(1125031909);
		refreshButton.Visible = false;
		refreshButton.Click += RefreshButton_Click;
		progressBar.Name = StringTable.LookupString(1125031927);
		progressBar.Size = new Size(100, 22);
		errorButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		errorButton.Image = (Image)componentResourceManager.GetObject(StringTable.LookupString(1125031887));
		errorButton.ImageTransparentColor = Color.Magenta;
		errorButton.Name = StringTable.LookupString(1125031721);
		errorButton.Size = new Size(23, 22);
		errorButton.Text = StringTable.LookupString(1125031681);
		errorButton.Visible = false;
		Controls.Add(toolStrip);
		Controls.Add(closeLabel);
		Controls.Add(browserPanel);
		Name = StringTable.LookupString(1125031701);
		SetTitle(StringTable.LookupString(1125031778));
		Controls.SetChildIndex(browserPanel, 0);
		Controls.SetChildIndex(closeLabel, 0);
		Controls.SetChildIndex(toolStrip, 0);
		browserPanel.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)webView).EndInit();
		toolStrip.ResumeLayout(false);
		toolStrip.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}
}
