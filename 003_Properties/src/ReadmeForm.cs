/// <summary>
/// Shows a readme in a rich text box. The constructor builds the controls, applies skin colours,
/// localized captions and fonts, then loads RTF from a path taken from the string table. If reading
/// fails, the exception text is shown; if the file is absent, a localized message is shown. A
/// clicked link is opened through the shell only when it is an absolute http, https or mailto URI.
/// The close button raises the base form's failed event.
/// </summary>
public sealed class ReadmeForm : BaseForm {
    private System.ComponentModel.IContainer components;
    private HoverLabelControl closeButton;
    private System.Windows.Forms.RichTextBox readmeBox;
    private System.Drawing.SolidBrush blackBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
    public ReadmeForm(Context current, Context next, Context previous) : base(current, next, previous) {
        InitializeComponent();
        ApplySkin();
        ApplyLanguage();
        ApplyFonts();
        string path = StringTable.LookupString(1125028594);
        if (System.IO.File.Exists(path)) {
            try {
                using (System.IO.StreamReader reader = System.IO.File.OpenText(path)) {
                    // The Rtf setter parses the content as RTF, so a file that is not valid RTF
                    // throws and ends up in the catch below.
                    readmeBox.Rtf = reader.ReadToEnd();
                }
            } catch (System.Exception ex) {
                readmeBox.Text = ex.ToString();
            }
        } else {
            readmeBox.Text = Localizer.Localize(StringTable.LookupString(1125028547), MainForm.resourceManager, MainForm.cultureInfo);
        }
    }
    private void ApplySkin() {
        ApplyBaseTheme();
        closeButton.BackgroundImage = LocalizedResources.GetButtonImage();
        closeButton.SetTextColor(System.Drawing.Color.FromName(LocalizedResources.GetButtonTextColor()));
    }
    private void ApplyLanguage() {
        SetTitle(Localizer.Localize(StringTable.LookupString(1125028564), MainForm.resourceManager, MainForm.cultureInfo));
        closeButton.SetCaption(Localizer.Localize(StringTable.LookupString(1125028637), MainForm.resourceManager, MainForm.cultureInfo));
    }
    private void ApplyFonts() {
        closeButton.SetTextFont(LocalizedResources.GetButtonFont());
    }
    public override void OnLoad() {
        base.OnLoad();
    }
    private void OnCloseClick(object sender, System.EventArgs e) {
        RaiseFailed();
    }
    private void OnLinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e) {
        System.Uri uri;
        // Relative or malformed link text is ignored.
        if (!System.Uri.TryCreate(e.LinkText, System.UriKind.Absolute, out uri)) {
            return;
        }
        // Any other scheme, such as file, is dropped before Process.Start hands the URI to the
        // shell.
        if (uri.Scheme != System.Uri.UriSchemeHttp && uri.Scheme != System.Uri.UriSchemeHttps && uri.Scheme != System.Uri.UriSchemeMailto) {
            return;
        }
        System.Diagnostics.Process.Start(uri.AbsoluteUri);
    }
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        // The brush is created as a field initializer rather than through components, so it is
        // disposed here on its own.
        if (disposing) {
            blackBrush.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReadmeForm));
        closeButton = new HoverLabelControl();
        readmeBox = new System.Windows.Forms.RichTextBox();
        this.SuspendLayout();
        closeButton.BackColor = System.Drawing.Color.Transparent;
        closeButton.BackgroundImage = (System.Drawing.Image)resources.GetObject(StringTable.LookupString(1125028722));
        closeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        closeButton.Cursor = System.Windows.Forms.Cursors.Hand;
        closeButton.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
        closeButton.SetTextColor(System.Drawing.Color.White);
        closeButton.ForeColor = System.Drawing.Color.White;
        closeButton.Location = new System.Drawing.Point(682, 492);
        closeButton.Name = StringTable.LookupString(1125028690);
        closeButton.Size = new System.Drawing.Size(75, 25);
        closeButton.TabIndex = 5;
        closeButton.SetCaption(StringTable.LookupString(1125028514));
        closeButton.Click += new System.EventHandler(OnCloseClick);
        readmeBox.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 20f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
        readmeBox.Location = new System.Drawing.Point(33, 75);
        readmeBox.Name = StringTable.LookupString(1125028525);
        readmeBox.Size = new System.Drawing.Size(724, 400);
        readmeBox.TabIndex = 7;
        readmeBox.Text = string.Empty;
        readmeBox.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(OnLinkClicked);
        this.Controls.Add(readmeBox);
        this.Controls.Add(closeButton);
        this.Name = StringTable.LookupString(1125028388);
        SetTitle(StringTable.LookupString(1125028511));
        this.Controls.SetChildIndex(closeButton, 0);
        this.Controls.SetChildIndex(readmeBox, 0);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
