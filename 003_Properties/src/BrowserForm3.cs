/*
 * Shows a web page in a WebView2 control on a BaseForm, with a small toolbar and a close label.
 * The constructor builds the controls and then starts InitializeWebViewAsync. That method creates
 * a WebView2 environment with its own user-data folder and navigates to the URL that BuildStartUrl
 * assembles from looked-up fragments, registry settings and localized values. From then on the
 * navigation handlers drive the toolbar: NavigationStarting swaps the start button's image and
 * caption and shows a progress bar, and NavigationCompleted enables the browser and hides the bar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SPiComms;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;

public sealed class BrowserForm3 : BaseForm
{
    #region Fields

    /// <summary>
    /// When true, ConfirmClose asks a Yes/No question before leaving; when false it leaves at once.
    /// </summary>
    private          bool                 unsavedChanges;
    /// <summary>
    /// Set on each NavigationStarting: true when the target URI starts with the looked-up
    /// start-page prefix, false otherwise.
    /// </summary>
    private          bool                 isStartPage;
    private          IContainer           components;
    private          Panel                pnlMain;
    private          HoverLabelControl    lblClose;
    /// <summary>
    /// Created disabled in InitializeComponent and enabled by the first NavigationCompleted, so it
    /// takes no input before a page has finished loading.
    /// </summary>
    private          WebView2             webBrowser;
    private          ToolStrip            toolStrip;
    private          ToolStripButton      btnGoStart;
    private          ToolStripButton      btnGoBack;
    private          ToolStripButton      btnGoForward;
    private          ToolStripProgressBar progressBar;
    private          ToolStripButton      btnFailure;
    private          ToolStripButton      btnGoRefresh;

    #endregion
    
    #region Constructor

    /// <summary>
    /// InitializeComponent must run first so every field below refers to a created control. The
    /// SetUp calls then replace the designer's placeholder images, colours and captions.
    /// </summary>
    public BrowserForm3(Context current, Context next, Context previous) : base(current, next, previous)
    {
        this.InitializeComponent();

        // The async void call returns at its first pending await, so the constructor carries on
        // without waiting; a failure inside it shows on the failure button. Navigation starts only
        // when Source is set at the end of that method.
        this.InitializeWebViewAsync(); // Start WebView2 initialisation first, before linking UI events
        // The starting handler reads CoreWebView2.Settings, which is non-null only after
        // EnsureCoreWebView2Async finishes; that holds because the only navigation is requested
        // after that await.
        this.webBrowser.NavigationStarting  += this.webBrowser_NavigationStarting; 
        this.webBrowser.NavigationCompleted += this.webBrowser_NavigationCompleted;

        // Refresh and the failure button are already hidden in InitializeComponent, so at first
        // the toolbar shows only the start button, plus the progress bar while a page loads.
        this.btnGoBack.Visible = false;
        this.btnGoForward.Visible = false;

        
        this.SetUpControls(); // Set-up Form Module Controls
        this.SetUpLocale();   // Set-up Locale Settings
        this.SetUpFonts();    // Set-up Fonts
    }

    #endregion

    #region Methods
    
    private async void InitializeWebViewAsync()
    {
        try
        {
            // GetFolderPath returns the roaming application-data folder without a trailing
            // separator, so the looked-up suffix is joined by plain concatenation and must bring
            // its own separator.
            var userDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + StringTable.LookupString(1125024310);
            // A null first argument lets WebView2 use the installed runtime; the second keeps the
            // browser's profile data in the folder built above.
            var env            = await CoreWebView2Environment.CreateAsync(null, userDataFolder);
            await this.webBrowser.EnsureCoreWebView2Async(env);
            // new Uri throws for a string it cannot parse, and the catch below reports that like
            // any other initialisation error.
            this.webBrowser.Source = new Uri(this.BuildStartUrl());
        }
        catch (Exception ex)
        {
            // The button displays only its image, so the message reaches the user through the
            // automatic tooltip, which takes the item's Text.
            this.btnFailure.Text    = ex.Message;
            this.btnFailure.Visible = true;
        }
    }

    private void SetUpControls()
    {
        this.ApplyBaseTheme();

        this.lblClose.BackgroundImage = LocalizedResources.GetButtonImage();
        this.lblClose.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
    }

    private void SetUpLocale()
    {
        // Every localized string in this form is a looked-up key passed through Localizer with
        // MainForm's shared resource manager and culture.
        this.SetTitle(Localizer.Localize(StringTable.LookupString(1125026093), MainForm.resourceManager, MainForm.cultureInfo));
        this.btnGoBack.Text = Localizer.Localize(StringTable.LookupString(1125024263), MainForm.resourceManager, MainForm.cultureInfo);
        this.btnGoForward.Text = Localizer.Localize(StringTable.LookupString(1125024285), MainForm.resourceManager, MainForm.cultureInfo);
        this.btnGoStart.Text = Localizer.Localize(StringTable.LookupString(1125024376), MainForm.resourceManager, MainForm.cultureInfo);

        this.lblClose.SetCaption(Localizer.Localize(StringTable.LookupString(1125026167), MainForm.resourceManager, MainForm.cultureInfo));
    }

    private void SetUpFonts()
    {
        this.lblClose.SetTextFont(LocalizedResources.GetButtonFont());
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void lblClose_Click(object sender, EventArgs e)
    {
        this.ConfirmClose();
    }

    /// <summary>
    /// A No answer returns and keeps the form open. Any other result, or no pending changes,
    /// reaches RaiseFailed, the same exit JobLogForm's OK label uses.
    /// </summary>
    private void ConfirmClose()
    {
        if (this.unsavedChanges)
        {
            var msg = Localizer.Localize(StringTable.LookupString(1125024338), MainForm.resourceManager, MainForm.cultureInfo);
            var cap = Localizer.Localize(StringTable.LookupString(1125024164), MainForm.resourceManager, MainForm.cultureInfo);
            var dlg = new MessageDialog(this.Parent, cap, msg, MessageBoxButtons.YesNo);
            if (dlg.ShowDialog() == DialogResult.No) return;
        }

        this.RaiseFailed();
    }

    /// <summary>
    /// Runs before every navigation, including links followed inside the page, so the two settings
    /// are reapplied whatever page loads.
    /// </summary>
    private void webBrowser_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
    {
        this.webBrowser.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
        this.webBrowser.CoreWebView2.Settings.AreDevToolsEnabled            = false;
        // Ensure Default ContextMenus and "Inspect" override disabled (sorry!)

        if(!e.Uri.StartsWith(StringTable.LookupString(1125024129)))
        { // Mark that this is NOT the Start Page
          // Any URI outside the start prefix gets image 15 and the ordinary caption, matching the
          // designer default and SetUpLocale.
          this.btnGoStart.Image = ImageResources.GetBitmap15();
          this.btnGoStart.Text  = Localizer.Localize(StringTable.LookupString(1125024376), MainForm.resourceManager, MainForm.cultureInfo);
          this.isStartPage      = false;
        }
        else
        {
          // A URI under the start prefix gets image 16 and a different caption.
          this.btnGoStart.Image = ImageResources.GetBitmap16();
          this.btnGoStart.Text  = Localizer.Localize(StringTable.LookupString(1125024146), MainForm.resourceManager, MainForm.cultureInfo);
          this.isStartPage      = true;
        }
        // Marquee style animates without a value; the bar stays visible until NavigationCompleted
        // hides it.
        this.progressBar.Style  = ProgressBarStyle.Marquee;
        this.progressBar.Visible = true;
    }

    /// <summary>
    /// Appends looked-up fixed fragments and runtime values in strict alternation, with each value
    /// inserted as it is returned. Reordering any line changes which value follows which fragment.
    /// </summary>
    private string BuildStartUrl()
    {
        var req = string.Empty;

        req += StringTable.LookupString(1125024230);
        req += StringTable.LookupString(1125024221);
        req += RegistrySettings.LoadHostAddress();
        req += StringTable.LookupString(1125024051);
        req += LocalizedResources.GetString32();
        req += StringTable.LookupString(1125024001);
        req += RegistrySettings.LoadAuthToken();
        req += StringTable.LookupString(1125024016);
        req += RegistrySettings.LoadServerName();
        req += StringTable.LookupString(1125024109);
        req += RegistrySettings.LoadDatabaseName();
        req += StringTable.LookupString(1125024124);
        req += LocalizedResources.GetString15();
        req += StringTable.LookupString(1125024083);

        // With MainForm.debugMode set, one more fragment is appended after the last one.
        if (MainForm.debugMode)
        {
            req += StringTable.LookupString(1125023906);
        }

        return req;
    }

    private void btnGoBack_Click(object sender, EventArgs e)
    {
        webBrowser.GoBack();
    }

    private void btnGoForward_Click(object sender, EventArgs e)
    {
        webBrowser.GoForward();
    }

    /// <summary>
    /// The leave handlers restore the same images InitializeComponent sets, so the idle look is
    /// unchanged after a hover.
    /// </summary>
    private void btnGoBack_MouseEnter(object sender, EventArgs e)
    {
        this.btnGoBack.Image = ImageResources.GetBackHoverImage();
    }

    private void btnGoBack_MouseLeave(object sender, EventArgs e)
    {
        this.btnGoBack.Image = ImageResources.GetBackImage();
    }

    private void btnGoForward_MouseEnter(object sender, EventArgs e)
    {
        this.btnGoForward.Image = ImageResources.GetForwardHoverImage();
    }

    private void btnGoForward_MouseLeave(object sender, EventArgs e)
    {
        this.btnGoForward.Image = ImageResources.GetForwardImage();
    }

    private void btnGoRefresh_Click(object sender, EventArgs e)
    {
        ((Control)(this.webBrowser)).Refresh();
    }

    /// <summary>
    /// Runs after every navigation whether or not it succeeded, because the event arguments are not
    /// examined.
    /// </summary>
    private void webBrowser_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
    { // Option to re-enable Browser Controls upon Navigation Completion
      // Also take care of ProgressSlider
        this.webBrowser.Enabled              = true;
        this.progressBar.Visible             = false;
    }

    /// <summary>
    /// Layout is suspended and the WebView2 is put in BeginInit while properties are set, then
    /// resumed in reverse order. Several names and captions here are later overwritten by the SetUp
    /// methods.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new ComponentResourceManager(typeof(BrowserForm3));
        this.pnlMain = new Panel();
        this.webBrowser = new WebView2();
        this.lblClose = new HoverLabelControl();
        this.toolStrip = new ToolStrip();
        this.btnGoStart = new ToolStripButton();
        this.btnGoBack = new ToolStripButton();
        this.btnGoForward = new ToolStripButton();
        this.btnGoRefresh = new ToolStripButton();
        this.progressBar = new ToolStripProgressBar();
        this.btnFailure = new ToolStripButton();
        this.pnlMain.SuspendLayout();
        ((ISupportInitialize)(this.webBrowser)).BeginInit();
        this.toolStrip.SuspendLayout();
        this.SuspendLayout();
        // 
        // pnlMain
        // 
        this.pnlMain.BackColor      = Color.White;
        this.pnlMain.BorderStyle    = BorderStyle.FixedSingle;
        this.pnlMain.Controls.Add(this.webBrowser);
        this.pnlMain.Location = new Point(7, 75);
        this.pnlMain.Name     = StringTable.LookupString(1125023994);
        this.pnlMain.Size     = new Size(785, 413);
        this.pnlMain.TabIndex = 3;
        // 
        // webBrowser
        // 
        this.webBrowser.AllowExternalDrop   = true;
        this.webBrowser.CreationProperties  = null;
        this.webBrowser.DefaultBackgroundColor = Color.White;
        this.webBrowser.Enabled = false;
        this.webBrowser.Location            = new Point(0, -1);
        this.webBrowser.Name                = StringTable.LookupString(1125023955);
        this.webBrowser.Size                = new Size(784, 413);
        this.webBrowser.TabIndex            = 0;
        this.webBrowser.ZoomFactor          = 1D;
        // 
        // lblClose
        // 
        this.lblClose.BackColor = Color.Transparent;
        this.lblClose.BackgroundImage            = (Image)resources.GetObject(StringTable.LookupString(1125023779));
        this.lblClose.BackgroundImageLayout = ImageLayout.Stretch;
        this.lblClose.SetTextFont(new Font(StringTable.LookupString(1125034125), 11F, FontStyle.Regular, GraphicsUnit.Pixel, 0));
        this.lblClose.Cursor               = Cursors.Hand;
        this.lblClose.Font                 = new Font(StringTable.LookupString(1125034125), 8F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        this.lblClose.SetTextColor(Color.Black);
        this.lblClose.ForeColor            = Color.Black;
        this.lblClose.Location             = new Point(677, 494);
        this.lblClose.Name                 = StringTable.LookupString(1125023805);
        this.lblClose.Size                 = new Size(75, 25);
        this.lblClose.TabIndex             = 7;
        this.lblClose.SetCaption(StringTable.LookupString(1125025634));
        this.lblClose.Click += new EventHandler(this.lblClose_Click);
        // 
        // toolStrip1
        // 
        this.toolStrip.BackColor = Color.White;
        this.toolStrip.Dock      = DockStyle.None;
        this.toolStrip.Items.AddRange(new ToolStripItem[]{this.btnGoStart, this.btnGoBack, this.btnGoForward, this.btnGoRefresh, this.progressBar, this.btnFailure});
        this.toolStrip.Location  = new Point(8, 490);
        this.toolStrip.Name      = StringTable.LookupString(1125023759);
        this.toolStrip.Size      = new Size(183, 25);
        this.toolStrip.TabIndex  = 8;
        this.toolStrip.Text      = StringTable.LookupString(1125023759);
        // 
        // GoStart
        // 
        this.btnGoStart.DisplayStyle = ToolStripItemDisplayStyle.Image;
        this.btnGoStart.Image        = ImageResources.GetBitmap15();
        this.btnGoStart.ImageTransparentColor = Color.Magenta;
        this.btnGoStart.Name                  = StringTable.LookupString(1125023774);
        this.btnGoStart.Size                  = new Size(23, 22);
        this.btnGoStart.Text                  = StringTable.LookupString(1125023856);
        // 
        // GoBack
        // 
        this.btnGoBack.DisplayStyle = ToolStripItemDisplayStyle.Image;
        this.btnGoBack.Image        = ImageResources.GetBackImage();
        this.btnGoBack.ImageTransparentColor = Color.Magenta;
        this.btnGoBack.Name                  = StringTable.LookupString(1125023822);
        this.btnGoBack.Size                  = new Size(23, 22);
        this.btnGoBack.Text                  = StringTable.LookupString(1125025634);
        this.btnGoBack.Click     += new EventHandler(this.btnGoBack_Click);
        this.btnGoBack.MouseEnter += new EventHandler(this.btnGoBack_MouseEnter);
        this.btnGoBack.MouseLeave += new EventHandler(this.btnGoBack_MouseLeave);
        // 
        // GoForward
        // 
        this.btnGoForward.DisplayStyle = ToolStripItemDisplayStyle.Image;
        this.btnGoForward.Image        = ImageResources.GetForwardImage();
        this.btnGoForward.ImageTransparentColor = Color.Magenta;
        this.btnGoForward.Name                  = StringTable.LookupString(1125031847);
        this.btnGoForward.Size                  = new Size(23, 22);
        this.btnGoForward.Text                  = StringTable.LookupString(1125031869);
        this.btnGoForward.Click     += new EventHandler(this.btnGoForward_Click);
        this.btnGoForward.MouseEnter += new EventHandler(this.btnGoForward_MouseEnter);
        this.btnGoForward.MouseLeave += new EventHandler(this.btnGoForward_MouseLeave);
        // 
        // GoRefresh
        // 
        this.btnGoRefresh.DisplayStyle = ToolStripItemDisplayStyle.Image;
        this.btnGoRefresh.Image     = ImageResources.GetRefreshImage();
        this.btnGoRefresh.ImageTransparentColor = Color.Magenta;
        this.btnGoRefresh.Name                  = StringTable.LookupString(1125031823);
        this.btnGoRefresh.Size                  = new Size(23, 22);
        this.btnGoRefresh.Text                  = StringTable.LookupString(1125031909);
        this.btnGoRefresh.Visible               = false;
        this.btnGoRefresh.Click += new EventHandler(this.btnGoRefresh_Click);
        // 
        // toolStripProgressBar1
        // 
        this.progressBar.Name = StringTable.LookupString(1125031927);
        this.progressBar.Size = new Size(100, 22);
        // 
        // Failure
        // 
        this.btnFailure.DisplayStyle = ToolStripItemDisplayStyle.Image;
        this.btnFailure.Image        = (Image)resources.GetObject(StringTable.LookupString(1125031887));
        this.btnFailure.ImageTransparentColor = Color.Magenta;
        this.btnFailure.Name                  = StringTable.LookupString(1125031721);
        this.btnFailure.Size                  = new Size(23, 22);
        this.btnFailure.Text                  = StringTable.LookupString(1125031681);
        this.btnFailure.Visible               = false;
        // 
        // BrowserForm3
        // 
        this.Controls.Add(this.toolStrip);
        this.Controls.Add(this.lblClose);
        this.Controls.Add(this.pnlMain);
        this.Name = StringTable.LookupString(1125031701);
        
        this.SetTitle(StringTable.LookupString(1125031778));
        
        this.Controls.SetChildIndex(this.pnlMain, 0);
        this.Controls.SetChildIndex(this.lblClose, 0);
        this.Controls.SetChildIndex(this.toolStrip, 0);
        this.pnlMain.ResumeLayout(false);
        ((ISupportInitialize)(this.webBrowser)).EndInit();
        this.toolStrip.ResumeLayout(false);
        this.toolStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
