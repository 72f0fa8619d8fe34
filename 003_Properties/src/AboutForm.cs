using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// About the program: its name and version as the main window's title shows them (MainForm builds
/// that title from the text table and its version), with OK going on and Back going home.
/// </summary>
public sealed class AboutForm : BaseForm
{
	private System.ComponentModel.IContainer components;
	private Label versionLabel;
	private HoverLabelControl okButton;
	private HoverLabelControl backButton;

	public AboutForm(Context current, Context next, Context previous) : base(current, next, previous)
	{
		InitializeComponent();
		ApplySkin();
		ApplyLanguage();
		ApplyFonts();
	}

	private void ApplySkin()
	{
		ApplyBaseTheme();
		versionLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
		okButton.BackgroundImage = LocalizedResources.GetButtonImage();
		okButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
		backButton.BackgroundImage = LocalizedResources.GetButtonImage();
		backButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
	}

	private void ApplyLanguage()
	{
		SetTitle(Localizer.Localize("About", MainForm.resourceManager, MainForm.cultureInfo));
		okButton.SetCaption(Localizer.Localize("OK", MainForm.resourceManager, MainForm.cultureInfo));
		backButton.SetCaption(Localizer.Localize("Back", MainForm.resourceManager, MainForm.cultureInfo));
	}

	private void ApplyFonts()
	{
		versionLabel.Font = LocalizedResources.GetMessageFont();
		okButton.SetTextFont(LocalizedResources.GetButtonFont());
		backButton.SetTextFont(LocalizedResources.GetButtonFont());
	}

	/// <summary>
	/// The screen is placed on the main window by now, so its title can be read.
	/// </summary>
	public override void OnLoad()
	{
		base.OnLoad();
		versionLabel.Text = ParentForm.Text;
	}

	private void okButton_Click(object sender, EventArgs e)
	{
		RaiseCompleted();
	}

	private void backButton_Click(object sender, EventArgs e)
	{
		RaiseFailed();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.versionLabel = new Label();
		this.okButton = new HoverLabelControl();
		this.backButton = new HoverLabelControl();
		this.SuspendLayout();
		// 
		// versionLabel
		// 
		this.versionLabel.AutoSize = true;
		this.versionLabel.BackColor = Color.Transparent;
		this.versionLabel.Location = new Point(39, 121);
		this.versionLabel.Name = "versionLabel";
		this.versionLabel.Size = new Size(305, 23);
		this.versionLabel.TabIndex = 0;
		// 
		// okButton
		// 
		this.okButton.BackColor = Color.Transparent;
		this.okButton.BackgroundImageLayout = ImageLayout.Stretch;
		this.okButton.Cursor = Cursors.Hand;
		this.okButton.Location = new Point(682, 492);
		this.okButton.Name = "okButton";
		this.okButton.Size = new Size(75, 25);
		this.okButton.TabIndex = 1;
		this.okButton.SetCaption("OK");
		this.okButton.Click += new EventHandler(this.okButton_Click);
		// 
		// backButton
		// 
		this.backButton.BackColor = Color.Transparent;
		this.backButton.BackgroundImageLayout = ImageLayout.Stretch;
		this.backButton.Cursor = Cursors.Hand;
		this.backButton.Location = new Point(601, 492);
		this.backButton.Name = "backButton";
		this.backButton.Size = new Size(75, 25);
		this.backButton.TabIndex = 2;
		this.backButton.SetCaption("Back");
		this.backButton.Click += new EventHandler(this.backButton_Click);
		// 
		// AboutForm
		// 
		this.Controls.Add(this.versionLabel);
		this.Controls.Add(this.okButton);
		this.Controls.Add(this.backButton);
		this.Name = "AboutForm";
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
