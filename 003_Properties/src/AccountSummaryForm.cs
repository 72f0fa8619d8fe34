using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The account summary after the report: the owner's main details, the period of the device's
/// record and the device's description. NEXT leads on to the context MainForm chose for the brand,
/// Cancel goes back.
/// </summary>
public sealed class AccountSummaryForm : BaseForm
{
	private IContainer components;

	private RichTextBox summaryBox;
	private HoverLabelControl nextButton;
	private HoverLabelControl cancelButton;

	public AccountSummaryForm(Context current, Context next, Context previous, DatabaseOperations.ProfileRecord authorizationKey, DataAccess.RecordState config, int deviceModel, string deviceDescription) : base(current, next, previous)
	{
		InitializeComponent();
		ApplyStyle();
		ApplyTexts();
		ApplyFonts();

		// The labels are RegistrationForm's for the same fields.
		List<string> lines = new List<string>();
		lines.Add(Line(StringTable.LookupString(1125053739), authorizationKey.GetFirstName()));
		lines.Add(Line(StringTable.LookupString(1125053704), authorizationKey.GetLastName()));
		lines.Add(Line(StringTable.LookupString(1125053807), authorizationKey.GetCompany()));
		lines.Add(Line(StringTable.LookupString(1125053529), authorizationKey.GetEmail()));
		lines.Add(Line(StringTable.LookupString(1125053564), authorizationKey.GetPostalCode()));
		lines.Add(string.Empty);
		lines.Add(Line("Serial number", config.ReferenceNumber.ToString()));
		lines.Add(Line("From", config.GetStartTime().ToShortDateString()));
		lines.Add(Line("To", config.GetEndTime().ToShortDateString()));
		lines.Add(Line("Device", deviceDescription));
		this.summaryBox.Text = string.Join(Environment.NewLine, lines.ToArray());
	}

	private static string Line(string key, string value)
	{
		return Localizer.Localize(key, MainForm.resourceManager, MainForm.cultureInfo) + ": " + value;
	}

	private void ApplyStyle()
	{
		ApplyBaseTheme();
		this.nextButton.BackgroundImage = LocalizedResources.GetButtonImage();
		this.nextButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
		this.cancelButton.BackgroundImage = LocalizedResources.GetButtonImage();
		this.cancelButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
	}

	private void ApplyTexts()
	{
		SetTitle(Localizer.Localize("Account summary", MainForm.resourceManager, MainForm.cultureInfo));
		this.nextButton.SetCaption(Localizer.Localize("NEXT", MainForm.resourceManager, MainForm.cultureInfo));
		this.cancelButton.SetCaption(Localizer.Localize(StringTable.LookupString(1125026167), MainForm.resourceManager, MainForm.cultureInfo));
	}

	private void ApplyFonts()
	{
		this.nextButton.SetTextFont(LocalizedResources.GetButtonFont());
		this.cancelButton.SetTextFont(LocalizedResources.GetButtonFont());
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void nextButton_Click(object sender, EventArgs e)
	{
		RaiseCompleted();
	}

	private void cancelButton_Click(object sender, EventArgs e)
	{
		RaiseFailed();
	}

	private void InitializeComponent()
	{
		this.summaryBox = new RichTextBox();
		this.nextButton = new HoverLabelControl();
		this.cancelButton = new HoverLabelControl();
		this.SuspendLayout();
		// 
		// summaryBox
		// 
		this.summaryBox.Font = new Font(StringTable.LookupString(1125034125), 16F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
		this.summaryBox.Location = new Point(33, 75);
		this.summaryBox.Name = "summaryBox";
		this.summaryBox.ReadOnly = true;
		this.summaryBox.Size = new Size(724, 400);
		this.summaryBox.TabIndex = 1;
		this.summaryBox.WordWrap = false;
		// 
		// cancelButton
		// 
		this.cancelButton.BackColor = Color.Transparent;
		this.cancelButton.BackgroundImageLayout = ImageLayout.Stretch;
		this.cancelButton.Cursor = Cursors.Hand;
		this.cancelButton.Location = new Point(601, 492);
		this.cancelButton.Name = "cancelButton";
		this.cancelButton.Size = new Size(75, 25);
		this.cancelButton.TabIndex = 2;
		this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
		// 
		// nextButton
		// 
		this.nextButton.BackColor = Color.Transparent;
		this.nextButton.BackgroundImageLayout = ImageLayout.Stretch;
		this.nextButton.Cursor = Cursors.Hand;
		this.nextButton.Location = new Point(682, 492);
		this.nextButton.Name = "nextButton";
		this.nextButton.Size = new Size(75, 25);
		this.nextButton.TabIndex = 3;
		this.nextButton.Click += new EventHandler(this.nextButton_Click);
		// 
		// AccountSummaryForm
		// 
		this.Controls.Add(this.summaryBox);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.nextButton);
		this.Name = "AccountSummaryForm";
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
