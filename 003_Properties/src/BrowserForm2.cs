/*
 * Shows a web page in an embedded WebBrowser and reports the outcome through RaiseFailed or
 * RaiseCompleted. OnLoad starts a worker thread that joins string-table pieces, a localized value
 * and the stored auth token into a URL. That thread hands the URL to the browser on the UI thread
 * through Invoke, or shows the error message if it cannot. Every Navigating and Navigated event
 * passes the URL query to ProcessUrlQuery, which keeps the transferInProgress flag and may end the
 * form. While that flag is set, leaving asks the user to confirm. Toolbar handlers track progress
 * and encryption level and wrap back, forward and refresh.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

public sealed class BrowserForm2 : BaseForm
{
  /// <summary>
  /// Set and cleared only by ProcessUrlQuery from markers in navigation queries; while true,
  /// ConfirmLeavePage prompts before the form exits or completes.
  /// </summary>
  private bool transferInProgress;
  /// <summary>
  /// Written by the encryption-level handler; securityButton_Click opens the properties dialog only
  /// while this is true.
  /// </summary>
  private bool secureConnection;
  private Thread loadThread;
  private IContainer components;
  private Panel browserPanel;
  private HoverLabelControl returnButton;
  private WebBrowser webBrowser;
  private ToolStrip toolStrip;
  private ToolStripButton securityButton;
  private ToolStripButton previousButton;
  private ToolStripButton nextButton;
  private ToolStripProgressBar progressBar;
  private ToolStripButton errorButton;
  private ToolStripButton refreshButton;
  /// <summary>
  /// Written on the load thread just before ShowLoadError is invoked on the UI thread, which reads
  /// it into the dialog text.
  /// </summary>
  private string loadErrorMessage = string.Empty;

  public BrowserForm2(
    Context thistype,
    Context nexttype,
    Context prevtype)
    : base(thistype, nexttype, prevtype)
  {
    InitializeComponent();
    // Back and forward start hidden, and no code in this class sets them visible again.
    previousButton.Visible = false;
    nextButton.Visible = false;

    // Runs after InitializeComponent because these methods restyle controls created there,
    // replacing the return button's designer image and the designer title.
    SetupColours();
    SetupContent();
    SetupFonts();
  }

  private void SetupColours()
  {
    ApplyBaseTheme();

    returnButton.BackgroundImage = LocalizedResources.GetButtonImage();
    returnButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
  }

  private void SetupContent()
  {
    SetTitle(Localizer.Localize(StringTable.LookupString(1125043439), MainForm.resourceManager, MainForm.cultureInfo));

    previousButton.Text = Localizer.Localize(StringTable.LookupString(1125024263), MainForm.resourceManager, MainForm.cultureInfo);
    nextButton.Text = Localizer.Localize(StringTable.LookupString(1125024285), MainForm.resourceManager, MainForm.cultureInfo);
    securityButton.Text = Localizer.Localize(StringTable.LookupString(1125024376), MainForm.resourceManager, MainForm.cultureInfo);
  }

  private void SetupFonts()
  {
    returnButton.SetTextFont(LocalizedResources.GetButtonFont());
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && components != null)
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  public override void OnLoad()
  {
    base.OnLoad();

    // LoadPage runs on its own thread, and each of its UI changes goes back through Invoke, so the
    // WebBrowser is only touched on the UI thread.
    loadThread = new Thread(new ThreadStart(LoadPage));
    loadThread.Start();
  }

  private void returnButton_Click(object sender, EventArgs e)
  {
    ExitBrowser();
  }

  /// <summary>
  /// Returns true without asking when no transfer is marked. Otherwise a yes/no dialog is shown,
  /// and any result other than No counts as leave.
  /// </summary>
  private bool ConfirmLeavePage()
  {
    if (!transferInProgress)
    {
      return true;
    }

    string message = Localizer.Localize(StringTable.LookupString(1125024338), MainForm.resourceManager, MainForm.cultureInfo);
    string title = Localizer.Localize(StringTable.LookupString(1125024164), MainForm.resourceManager, MainForm.cultureInfo);
    MessageDialog dialog = new MessageDialog(Parent, title, message, MessageBoxButtons.YesNo);
    return dialog.ShowDialog() != DialogResult.No;
  }

  /// <summary>
  /// Both exit paths stop when the user declines, so the form stays open and no result is raised.
  /// </summary>
  private void ExitBrowser()
  {
    if (!ConfirmLeavePage())
    {
      return;
    }
    RaiseFailed();
  }

  private void CompleteBrowser()
  {
    if (!ConfirmLeavePage())
    {
      return;
    }
    RaiseCompleted();
  }

  private void webBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
  {
    // A handled query has already ended or marked the form, so the progress bar is left as is.
    if (ProcessUrlQuery(e.Url.Query))
    {
      return;
    }

    // Switches the marquee set in Navigating to a block bar at 0 so ProgressChanged can fill it as
    // the page loads.
    progressBar.Style = ProgressBarStyle.Blocks;
    progressBar.Value = 0;
    progressBar.Visible = true;
  }

  private void LoadPage()
  {
    // The pieces are joined in this order with nothing added between them, and the auth token goes
    // in as stored.
    string url = StringTable.LookupString(1125043397);
    url += StringTable.LookupString(1125043202);
    url += LocalizedResources.GetString32();
    url += StringTable.LookupString(1125043227);
    url += RegistrySettings.LoadAuthToken();
    url += StringTable.LookupString(1125024083);

    // new Uri throws on a malformed string; the message is kept and shown through ShowLoadError on
    // the UI thread instead of navigating.
    try
    {
      Uri uri = new Uri(url);
      this.Invoke((MethodInvoker)delegate { webBrowser.Url = uri; });
    }
    catch (Exception ue)
    {
      loadErrorMessage = ue.Message;
      this.Invoke((MethodInvoker)ShowLoadError);
    }
  }

  private void ShowLoadError()
  {
    MessageDialog dialog = new MessageDialog(Parent, Localizer.Localize(StringTable.LookupString(1125043439), MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125043306), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125030863), loadErrorMessage), MessageBoxButtons.OK);
    dialog.ShowDialog();
  }

  private void webBrowser_EncryptionLevelChanged(object sender, EventArgs e)
  {
    WebBrowserEncryptionLevel level = webBrowser.EncryptionLevel;
    // In WebBrowserEncryptionLevel this range covers Bit40, Bit56, Fortezza and Bit128; Insecure,
    // Mixed and Unknown fall through to the unsecured image and text.
    if (level >= WebBrowserEncryptionLevel.Bit40 && level <= WebBrowserEncryptionLevel.Bit128)
    {
      securityButton.Image = ImageResources.GetBitmap16();
      securityButton.Text = Localizer.Localize(StringTable.LookupString(1125024146), MainForm.resourceManager, MainForm.cultureInfo);
      secureConnection = true;
      return;
    }

    securityButton.Image = ImageResources.GetBitmap15();
    securityButton.Text = Localizer.Localize(StringTable.LookupString(1125024376), MainForm.resourceManager, MainForm.cultureInfo);
    secureConnection = false;
  }

  private void previousButton_Click(object sender, EventArgs e)
  {
    webBrowser.GoBack();
  }

  private void nextButton_Click(object sender, EventArgs e)
  {
    webBrowser.GoForward();
  }

  private void securityButton_Click(object sender, EventArgs e)
  {
    // On an unsecured connection the click does nothing.
    if (secureConnection)
    {
      webBrowser.ShowPropertiesDialog();
    }
  }

  private void previousButton_MouseEnter(object sender, EventArgs e)
  {
    previousButton.Image = ImageResources.GetBackHoverImage();
  }

  private void previousButton_MouseLeave(object sender, EventArgs e)
  {
    previousButton.Image = ImageResources.GetBackImage();
  }

  private void nextButton_MouseEnter(object sender, EventArgs e)
  {
    nextButton.Image = ImageResources.GetForwardHoverImage();
  }

  private void nextButton_MouseLeave(object sender, EventArgs e)
  {
    nextButton.Image = ImageResources.GetForwardImage();
  }

  private void webBrowser_ProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
  {
    // A maximum of 0 is skipped to avoid dividing by zero. For example, 30 of 120 gives 25
    // percent; progress past the maximum shows a full bar, and -1 (done) an empty one.
    if (e.MaximumProgress > 0)
    {
      var p = (double)e.CurrentProgress / e.MaximumProgress * 100;
      progressBar.Value = Math.Max(progressBar.Minimum, Math.Min((int)p, progressBar.Maximum));
    }
  }

  private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
  {
    progressBar.Visible = false;
    errorButton.Visible = false;
  }

  private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
  {
    if (ProcessUrlQuery(e.Url.Query))
    {
      // Cancelling keeps the browser from loading a URL whose query ended or redirected the form.
      e.Cancel = true;
      return;
    }

    progressBar.Value = 0;
    // The marquee shows activity until Navigated switches to blocks.
    progressBar.Style = ProgressBarStyle.Marquee;
    progressBar.MarqueeAnimationSpeed = 100;
    progressBar.Visible = true;
  }

  private void refreshButton_Click(object sender, EventArgs e)
  {
    webBrowser.Refresh();
  }

  /// <summary>
  /// The four checks are independent and run in order, so a query holding several markers applies
  /// each one in turn and later ones override the flag. The exit and complete markers clear
  /// transferInProgress first, so ConfirmLeavePage lets them through without a prompt. Only those
  /// two make the method return true.
  /// </summary>
  private bool ProcessUrlQuery(string query)
  {
    bool handled = false;

    if (query.Contains(StringTable.LookupString(1125023916)))
    {
      transferInProgress = true;
    }

    if (query.Contains(StringTable.LookupString(1125023873)))
    {
      transferInProgress = false;
    }

    if (query.Contains(StringTable.LookupString(1125023892)))
    {
      transferInProgress = false;
      ExitBrowser();
      handled = true;
    }

    if (query.Contains(StringTable.LookupString(1125023973)))
    {
      transferInProgress = false;
      // The previous context is set to the main menu before completion is raised.
      SetPreviousContext(Context.MainMenu);
      CompleteBrowser();
      handled = true;
    }

    return handled;
  }

  /// <summary>
  /// Builds the panel, browser, return button and toolbar and wires every event handler used above.
  /// Refresh and error buttons start hidden. Each SetChildIndex(..., 0) moves a control to the
  /// front, so the toolbar, set last, ends up in front.
  /// </summary>
  private void InitializeComponent()
  {
    ComponentResourceManager resources = new ComponentResourceManager(typeof(BrowserForm2));
    browserPanel = new Panel();
    webBrowser = new WebBrowser();
    returnButton = new HoverLabelControl();
    toolStrip = new ToolStrip();
    securityButton = new ToolStripButton();
    previousButton = new ToolStripButton();
    nextButton = new ToolStripButton();
    refreshButton = new ToolStripButton();
    progressBar = new ToolStripProgressBar();
    errorButton = new ToolStripButton();
    browserPanel.SuspendLayout();
    toolStrip.SuspendLayout();
    SuspendLayout();

    browserPanel.AutoScroll = true;
    browserPanel.BackColor = Color.White;
    browserPanel.BorderStyle = BorderStyle.FixedSingle;
    browserPanel.Controls.Add(webBrowser);
    browserPanel.Location = new Point(7, 75);
    browserPanel.Name = StringTable.LookupString(1125023994);
    browserPanel.Size = new Size(785, 413);
    browserPanel.TabIndex = 3;

    webBrowser.AllowWebBrowserDrop = false;
    webBrowser.Dock = DockStyle.Fill;
    webBrowser.IsWebBrowserContextMenuEnabled = false;
    webBrowser.Location = new Point(0, 0);
    webBrowser.MinimumSize = new Size(20, 20);
    webBrowser.Name = StringTable.LookupString(1125023955);
    webBrowser.ScrollBarsEnabled = false;
    webBrowser.Size = new Size(783, 411);
    webBrowser.TabIndex = 0;
    webBrowser.WebBrowserShortcutsEnabled = false;
    webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser_DocumentCompleted);
    webBrowser.EncryptionLevelChanged += new EventHandler(webBrowser_EncryptionLevelChanged);
    webBrowser.Navigated += new WebBrowserNavigatedEventHandler(webBrowser_Navigated);
    webBrowser.Navigating += new WebBrowserNavigatingEventHandler(webBrowser_Navigating);
    webBrowser.ProgressChanged += new WebBrowserProgressChangedEventHandler(webBrowser_ProgressChanged);

    returnButton.BackColor = Color.Transparent;
    returnButton.BackgroundImage = (Image)resources.GetObject(StringTable.LookupString(1125023779));
    returnButton.BackgroundImageLayout = ImageLayout.Stretch;
    returnButton.Cursor = Cursors.Hand;
    returnButton.Font = new Font(StringTable.LookupString(1125034125), 8f, FontStyle.Regular, GraphicsUnit.Pixel, (byte)0);
    returnButton.SetTextColor(Color.Black);
    returnButton.ForeColor = Color.Black;
    returnButton.Location = new Point(677, 494);
    returnButton.Name = StringTable.LookupString(1125023805);
    returnButton.Size = new Size(75, 25);
    returnButton.TabIndex = 7;
    returnButton.SetCaption(StringTable.LookupString(1125025634));
    returnButton.Click += new EventHandler(returnButton_Click);

    toolStrip.BackColor = Color.White;
    toolStrip.Dock = DockStyle.None;
    toolStrip.Items.AddRange(new ToolStripItem[] { securityButton, previousButton, nextButton, refreshButton, progressBar, errorButton });
    toolStrip.Location = new Point(8, 490);
    toolStrip.Name = StringTable.LookupString(1125023759);
    toolStrip.Size = new Size(183, 25);
    toolStrip.TabIndex = 8;
    toolStrip.Text = StringTable.LookupString(1125023759);

    securityButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
    securityButton.Image = ImageResources.GetBitmap15();
    securityButton.ImageTransparentColor = Color.Magenta;
    securityButton.Name = StringTable.LookupString(1125023774);
    securityButton.Size = new Size(23, 22);
    securityButton.Text = StringTable.LookupString(1125023856);
    securityButton.Click += new EventHandler(securityButton_Click);

    previousButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
    previousButton.Image = ImageResources.GetBackImage();
    previousButton.ImageTransparentColor = Color.Magenta;
    previousButton.Name = StringTable.LookupString(1125023822);
    previousButton.Size = new Size(23, 22);
    previousButton.Text = StringTable.LookupString(1125025634);
    previousButton.Click += new EventHandler(previousButton_Click);
    previousButton.MouseEnter += new EventHandler(previousButton_MouseEnter);
    previousButton.MouseLeave += new EventHandler(previousButton_MouseLeave);

    nextButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
    nextButton.Image = ImageResources.GetForwardImage();
    nextButton.ImageTransparentColor = Color.Magenta;
    nextButton.Name = StringTable.LookupString(1125031847);
    nextButton.Size = new Size(23, 22);
    nextButton.Text = StringTable.LookupString(1125031869);
    nextButton.Click += new EventHandler(nextButton_Click);
    nextButton.MouseEnter += new EventHandler(nextButton_MouseEnter);
    nextButton.MouseLeave += new EventHandler(nextButton_MouseLeave);

    refreshButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
    refreshButton.Image = ImageResources.GetRefreshImage();
    refreshButton.ImageTransparentColor = Color.Magenta;
    refreshButton.Name = StringTable.LookupString(1125031823);
    refreshButton.Size = new Size(23, 22);
    refreshButton.Text = StringTable.LookupString(1125031909);
    refreshButton.Visible = false;
    refreshButton.Click += new EventHandler(refreshButton_Click);

    progressBar.Name = StringTable.LookupString(1125031927);
    progressBar.Size = new Size(100, 22);

    errorButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
    errorButton.Image = (Image)resources.GetObject(StringTable.LookupString(1125031887));
    errorButton.ImageTransparentColor = Color.Magenta;
    errorButton.Name = StringTable.LookupString(1125031721);
    errorButton.Size = new Size(23, 22);
    errorButton.Text = StringTable.LookupString(1125031681);
    errorButton.Visible = false;

    Controls.Add(toolStrip);
    Controls.Add(returnButton);
    Controls.Add(browserPanel);
    Name = StringTable.LookupString(1125031701);
    SetTitle(StringTable.LookupString(1125049787));
    Controls.SetChildIndex(browserPanel, 0);
    Controls.SetChildIndex(returnButton, 0);
    Controls.SetChildIndex(toolStrip, 0);
    browserPanel.ResumeLayout(false);
    toolStrip.ResumeLayout(false);
    toolStrip.PerformLayout();
    ResumeLayout(false);
    PerformLayout();
  }
}
