using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The message shown before each device connect: the user connects the device and goes on to the
/// connect screen (next), or goes back (home, or the menu for the firmware and download jobs).
/// </summary>
public sealed class MessageForm : BaseForm
{
	private System.ComponentModel.IContainer components;
	private Label messageLabel;
	private HoverLabelControl nextButton;
	private HoverLabelControl backButton;

	public MessageForm(Context current, Context next, Context previous) : base(current, next, previous)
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
		messageLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
	}

	private void ApplyLanguage()
	{
		SetTitle(Localizer.Localize("Connect the device", MainForm.resourceManager, MainForm.cultureInfo));
		messageLabel.Text = Localizer.Localize("Connect the device to this computer and switch it on, then press NEXT.", MainForm.resourceManager, MainForm.cultureInfo);
		nextButton.SetCaption(Localizer.Localize("NEXT", MainForm.resourceManager, MainForm.cultureInfo));
		// The cancel caption of the login and code screens.
		backButton.SetCaption(Localizer.Localize(StringTable.LookupString(1125026167), MainForm.resourceManager, MainForm.cultureInfo));
	}

	private void ApplyFonts()
	{
		messageLabel.Font = LocalizedResources.GetMessageFont();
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
		messageLabel = new Label();
		nextButton = new HoverLabelControl();
		backButton = new HoverLabelControl();
		SuspendLayout();
		messageLabel.BackColor = Color.Transparent;
		messageLabel.Location = new Point(43, 95);
		messageLabel.Name = "messageLabel";
		messageLabel.Size = new Size(714, 120);
		messageLabel.TabIndex = 2;
		nextButton.BackColor = Color.Transparent;
		nextButton.BackgroundImageLayout = ImageLayout.Stretch;
		nextButton.Cursor = Cursors.Hand;
		nextButton.Location = new Point(682, 492);
		nextButton.Name = "nextButton";
		nextButton.Size = new Size(75, 25);
		nextButton.TabIndex = 3;
		nextButton.Click += new EventHandler(nextButton_Click);
		backButton.BackColor = Color.Transparent;
		backButton.BackgroundImageLayout = ImageLayout.Stretch;
		backButton.Cursor = Cursors.Hand;
		backButton.Location = new Point(601, 492);
		backButton.Name = "backButton";
		backButton.Size = new Size(75, 25);
		backButton.TabIndex = 4;
		backButton.Click += new EventHandler(backButton_Click);
		Controls.Add(messageLabel);
		Controls.Add(nextButton);
		Controls.Add(backButton);
		Name = "MessageForm";
		Controls.SetChildIndex(messageLabel, 0);
		Controls.SetChildIndex(nextButton, 0);
		Controls.SetChildIndex(backButton, 0);
		ResumeLayout(false);
		PerformLayout();
	}
}
