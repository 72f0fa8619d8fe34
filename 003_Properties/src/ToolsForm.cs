using System;
using System.Drawing;
using System.Windows.Forms;
using SPiComms;

/// <summary>
/// The device tools, opened after the tools message. MainForm gives it the device session, but
/// nothing names a tool it runs, so it is plain: its title, NEXT going on and Back going home.
/// </summary>
public sealed class ToolsForm : BaseForm
{
	private System.ComponentModel.IContainer components;
	private HoverLabelControl nextButton;
	private HoverLabelControl backButton;

	public ToolsForm(Context current, Context next, Context previous, ref MemoryManagement memory) : base(current, next, previous)
	{
		InitializeComponent();
		ApplySkin();
		ApplyLanguage();
		ApplyFonts();
	}

	private void ApplySkin()
	{
		ApplyBaseTheme();
		nextButton.BackgroundImage = LocalizedResources.GetButtonImage();
		nextButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
		backButton.BackgroundImage = LocalizedResources.GetButtonImage();
		backButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
	}

	private void ApplyLanguage()
	{
		SetTitle(Localizer.Localize("Tools", MainForm.resourceManager, MainForm.cultureInfo));
		nextButton.SetCaption(Localizer.Localize("NEXT", MainForm.resourceManager, MainForm.cultureInfo));
		backButton.SetCaption(Localizer.Localize("Back", MainForm.resourceManager, MainForm.cultureInfo));
	}

	private void ApplyFonts()
	{
		nextButton.SetTextFont(LocalizedResources.GetButtonFont());
		backButton.SetTextFont(LocalizedResources.GetButtonFont());
	}

	private void nextButton_Click(object sender, EventArgs e)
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
		this.nextButton = new HoverLabelControl();
		this.backButton = new HoverLabelControl();
		this.SuspendLayout();
		// 
		// nextButton
		// 
		this.nextButton.BackColor = Color.Transparent;
		this.nextButton.BackgroundImageLayout = ImageLayout.Stretch;
		this.nextButton.Cursor = Cursors.Hand;
		this.nextButton.Location = new Point(682, 492);
		this.nextButton.Name = "nextButton";
		this.nextButton.Size = new Size(75, 25);
		this.nextButton.TabIndex = 0;
		this.nextButton.SetCaption("NEXT");
		this.nextButton.Click += new EventHandler(this.nextButton_Click);
		// 
		// backButton
		// 
		this.backButton.BackColor = Color.Transparent;
		this.backButton.BackgroundImageLayout = ImageLayout.Stretch;
		this.backButton.Cursor = Cursors.Hand;
		this.backButton.Location = new Point(601, 492);
		this.backButton.Name = "backButton";
		this.backButton.Size = new Size(75, 25);
		this.backButton.TabIndex = 1;
		this.backButton.SetCaption("Back");
		this.backButton.Click += new EventHandler(this.backButton_Click);
		// 
		// ToolsForm
		// 
		this.Controls.Add(this.nextButton);
		this.Controls.Add(this.backButton);
		this.Name = "ToolsForm";
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
