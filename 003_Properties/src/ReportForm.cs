using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The registration report: the owner's details as RegistrationForm took them and the device they
/// register (serial number, revision and date from the connect screen). It can be printed. NEXT
/// sends the registration to the server (DatabaseOperations.SaveProfile); the details variant,
/// given the customer's login values, checks that account instead (DatabaseOperations.ValidateUser).
/// Either way the profile, with the id the server gave it, and the device's record go on to the
/// account summary; when the server step fails its message is shown and the screen goes back.
/// </summary>
public sealed class ReportForm : BaseForm, IVisitor
{
	private ItemSelectedHandler handler;
	private DatabaseOperations.ProfileRecord profile;
	private DataAccess.RecordState record;
	private string projectName;
	private string siteName;
	private bool details;
	private List<string> lines = new List<string>();
	private IContainer components;

	private RichTextBox reportBox;
	private HoverLabelControl nextButton;
	private HoverLabelControl cancelButton;
	private HoverLabelControl printButton;

	public ReportForm(Context current, Context next, Context previous, DatabaseOperations.ProfileRecord authorizationKey, uint serialNumber, string revision, DateTime fromDate) : base(current, next, previous)
	{
		InitializeComponent();
		ApplyStyle();
		ApplyTexts();
		ApplyFonts();

		this.profile = authorizationKey;
		this.record.ReferenceNumber = serialNumber;

		// The labels are RegistrationForm's for the same fields.
		AddLine(StringTable.LookupString(1125053895), profile.GetCategory());
		AddLine(StringTable.LookupString(1125053739), profile.GetFirstName());
		AddLine(StringTable.LookupString(1125053704), profile.GetLastName());
		AddLine(StringTable.LookupString(1125053807), profile.GetCompany());
		AddLine(StringTable.LookupString(1125053774), profile.GetDesignation());
		AddLine(StringTable.LookupString(1125053529), profile.GetEmail());
		AddLine(StringTable.LookupString(1125053595), profile.GetAddress1());
		AddLine(StringTable.LookupString(1125053689), profile.GetAddress2());
		AddLine(StringTable.LookupString(1125053663), profile.GetCity());
		AddLine(StringTable.LookupString(1125053501), profile.GetState());
		AddLine(StringTable.LookupString(1125053564), profile.GetPostalCode());
		lines.Add(string.Empty);
		AddLine("Serial number", serialNumber.ToString());
		AddLine("Revision", revision);
		AddLine("Date", fromDate.ToShortDateString());
		this.reportBox.Text = string.Join(Environment.NewLine, lines.ToArray());
	}

	public ReportForm(Context current, Context next, Context previous, DatabaseOperations.ProfileRecord authorizationKey, uint serialNumber, string revision, DateTime fromDate, string projectName, string siteName, string locationName) : this(current, next, previous, authorizationKey, serialNumber, revision, fromDate)
	{
		this.projectName = projectName;
		this.siteName = siteName;
		this.details = true;

		// The labels are LoginForm's for the same three values.
		lines.Add(string.Empty);
		AddLine(StringTable.LookupString(1125045171), projectName);
		AddLine(StringTable.LookupString(1125053564), siteName);
		AddLine(StringTable.LookupString(1125053529), locationName);
		this.reportBox.Text = string.Join(Environment.NewLine, lines.ToArray());
	}

	public void AddSelectedHandler(ItemSelectedHandler handler)
	{
		this.handler = (ItemSelectedHandler)Delegate.Combine(this.handler, handler);
	}

	private void AddLine(string key, string value)
	{
		lines.Add(Localizer.Localize(key, MainForm.resourceManager, MainForm.cultureInfo) + ": " + value);
	}

	private void ApplyStyle()
	{
		ApplyBaseTheme();
		this.nextButton.BackgroundImage = LocalizedResources.GetButtonImage();
		this.nextButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
		this.cancelButton.BackgroundImage = LocalizedResources.GetButtonImage();
		this.cancelButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
		this.printButton.BackgroundImage = LocalizedResources.GetButtonImage();
		this.printButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
	}

	private void ApplyTexts()
	{
		SetTitle(Localizer.Localize("Report", MainForm.resourceManager, MainForm.cultureInfo));
		this.nextButton.SetCaption(Localizer.Localize("NEXT", MainForm.resourceManager, MainForm.cultureInfo));
		this.cancelButton.SetCaption(Localizer.Localize(StringTable.LookupString(1125026167), MainForm.resourceManager, MainForm.cultureInfo));
		this.printButton.SetCaption(Localizer.Localize("Print", MainForm.resourceManager, MainForm.cultureInfo));
	}

	private void ApplyFonts()
	{
		this.nextButton.SetTextFont(LocalizedResources.GetButtonFont());
		this.cancelButton.SetTextFont(LocalizedResources.GetButtonFont());
		this.printButton.SetTextFont(LocalizedResources.GetButtonFont());
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	public override void RaiseCompleted()
	{
		if (this.handler != null)
		{
			this.handler(this, new LicenceDataArgs(GetCurrentContext(), GetNextContext(), profile, record));
		}
	}

	public override void RaiseFailed()
	{
		if (this.handler != null)
		{
			this.handler(this, new LicenceDataArgs(GetCurrentContext(), GetPreviousContext(), profile, record));
		}
	}

	private void nextButton_Click(object sender, EventArgs e)
	{
		bool sent;
		string message;
		if (details)
		{
			int userId;
			sent = DatabaseOperations.ValidateUser(projectName, siteName, out userId);
			if (sent)
			{
				profile.SetId(userId);
			}
			message = "The account could not be checked. Try again later.";
		}
		else
		{
			sent = DatabaseOperations.SaveProfile(ref profile);
			message = "The registration could not be sent. Try again later.";
		}

		if (!sent)
		{
			MessageDialog dialog = new MessageDialog(this.Parent, Localizer.Localize("Report", MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize(message, MainForm.resourceManager, MainForm.cultureInfo), MessageBoxButtons.OK);
			dialog.ShowDialog();
			dialog.Dispose();
			RaiseFailed();
			return;
		}

		RaiseCompleted();
	}

	private void cancelButton_Click(object sender, EventArgs e)
	{
		RaiseFailed();
	}

	/// <summary>
	/// Shows the report in a print preview, the title over a rule at the top of each page and the
	/// page number under one at the bottom. Creating the document fails when no printer is
	/// installed; the reason is then shown.
	/// </summary>
	private void printButton_Click(object sender, EventArgs e)
	{
		try
		{
			HeaderFooterPrintDocument document = new HeaderFooterPrintDocument();
			document.HeaderBand.AddItem(new ReportLine(Localizer.Localize("Report", MainForm.resourceManager, MainForm.cultureInfo)));
			document.HeaderBand.AddItem(new SeparatorItemPainter());
			document.FooterBand.AddItem(new SeparatorItemPainter());
			document.FooterBand.AddItem(new ReportLine(StringTable.LookupString(1125004890)));
			document.AddItem(this);
			document.ShowPrintPreview();
		}
		catch (Exception ex)
		{
			MessageDialog dialog = new MessageDialog(this.Parent, Localizer.Localize("Print", MainForm.resourceManager, MainForm.cultureInfo), ex.Message, MessageBoxButtons.OK);
			dialog.ShowDialog();
			dialog.Dispose();
		}
	}

	public void Visit(PrintBand band)
	{
		foreach (string line in lines)
		{
			band.AddItem(new ReportLine(line));
		}
	}

	/// <summary>
	/// One line of text in the document's body font, its page number placeholder replaced.
	/// </summary>
	private sealed class ReportLine : ILayoutEngine
	{
		private string text;

		public ReportLine(string text)
		{
			this.text = text;
		}

		public float Measure(HeaderFooterPrintDocument document, Graphics g)
		{
			return document.bodyFont.GetHeight(g);
		}

		public void Draw(HeaderFooterPrintDocument document, float y, Graphics g, Rectangle r)
		{
			g.DrawString(document.ReplacePageNumber(text), document.bodyFont, document.bodyBrush, r.Left, y);
		}
	}

	private void InitializeComponent()
	{
		this.reportBox = new RichTextBox();
		this.nextButton = new HoverLabelControl();
		this.cancelButton = new HoverLabelControl();
		this.printButton = new HoverLabelControl();
		this.SuspendLayout();
		// 
		// reportBox
		// 
		this.reportBox.Font = new Font(StringTable.LookupString(1125034125), 16F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
		this.reportBox.Location = new Point(33, 75);
		this.reportBox.Name = "reportBox";
		this.reportBox.ReadOnly = true;
		this.reportBox.Size = new Size(724, 400);
		this.reportBox.TabIndex = 1;
		this.reportBox.WordWrap = false;
		// 
		// printButton
		// 
		this.printButton.BackColor = Color.Transparent;
		this.printButton.BackgroundImageLayout = ImageLayout.Stretch;
		this.printButton.Cursor = Cursors.Hand;
		this.printButton.Location = new Point(520, 492);
		this.printButton.Name = "printButton";
		this.printButton.Size = new Size(75, 25);
		this.printButton.TabIndex = 2;
		this.printButton.Click += new EventHandler(this.printButton_Click);
		// 
		// cancelButton
		// 
		this.cancelButton.BackColor = Color.Transparent;
		this.cancelButton.BackgroundImageLayout = ImageLayout.Stretch;
		this.cancelButton.Cursor = Cursors.Hand;
		this.cancelButton.Location = new Point(601, 492);
		this.cancelButton.Name = "cancelButton";
		this.cancelButton.Size = new Size(75, 25);
		this.cancelButton.TabIndex = 3;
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
		this.nextButton.TabIndex = 4;
		this.nextButton.Click += new EventHandler(this.nextButton_Click);
		// 
		// ReportForm
		// 
		this.Controls.Add(this.reportBox);
		this.Controls.Add(this.printButton);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.nextButton);
		this.Name = "ReportForm";
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
