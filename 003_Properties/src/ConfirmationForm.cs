/*
 * Shows the screen confirming that a PIN was blocked. The constructor builds the designer layout,
 * then overwrites its placeholder texts with localized strings, and one of those strings embeds
 * the PIN. OK only raises completion, so the flow goes on with the next context handed to the base
 * class. The MemoryManagement reference and the PIN are kept in fields that only the constructor
 * sets.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SPiComms;

/// <summary>
/// Screen confirming that a PIN was blocked. It shows the PIN in its message and OK goes on to the next screen.
/// </summary>
public sealed class ConfirmationForm : BaseForm
{
	/// <summary>
	/// Assigned last in the full constructor; stays null when the parameterless constructor is
	/// used.
	/// </summary>
	MemoryManagement mm;
	string pin;
	private System.ComponentModel.IContainer components;
	private Label labelTitle;
	private HoverLabelControl panelButtonRight;
	private Label label2;
	private Label label3;

	/// <summary>
	/// Builds only the designer layout, so the labels keep their StringTable placeholder texts and
	/// pin stays null.
	/// </summary>
	public ConfirmationForm ()
	{
		InitializeComponent ();
	}
	public ConfirmationForm (Context context, Context nextContext, Context previousContext, ref MemoryManagement memory, string pinText) : base (context, nextContext, previousContext)
	{
		// Must run first because every following line writes to controls it creates. The localized
		// strings then replace the placeholders, and SetTitle with the "Help" resource replaces
		// the title set during layout.
		InitializeComponent ();
		pin = pinText;
		labelTitle.Text = Localizer.Localize ("BlockPin", MainForm.resourceManager, MainForm.cultureInfo);
		panelButtonRight.SetCaption (Localizer.Localize ("OK", MainForm.resourceManager, MainForm.cultureInfo));
		label2.Text = Localizer.Localize ("AlertText", MainForm.resourceManager, MainForm.cultureInfo);
		// The localized "Text" template goes through the three-argument Localize overload with a
		// StringTable entry and the PIN, which is why pin is assigned before this line.
		label3.Text = Localizer.Localize (Localizer.Localize ("Text", MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString (1125039631), pin);
		SetTitle (Localizer.Localize ("Help", MainForm.resourceManager, MainForm.cultureInfo));
		mm = memory;

	}

	private void panelButtonRight_Click(object sender, EventArgs e)
	{
		// OK leads on to the next context MainForm gave; MainForm disposes the screen when it draws
		// that one.
		RaiseCompleted ();
	}

	protected override void Dispose(bool disposing)
	{
		// components is null unless designer components were added, hence the check before the
		// base class's disposal.
		if (disposing && (components != null))
		{
			components.Dispose ();
		}
		base.Dispose (disposing);
	}

	private void InitializeComponent ()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (ConfirmationForm));
		labelTitle = new Label ();
		panelButtonRight = new HoverLabelControl ();
		label2 = new Label ();
		label3 = new Label ();
		// Layout stays suspended while the controls are configured and is resumed once at the end.
		this.SuspendLayout ();
		// 
		// labelTitle
		// 
		labelTitle.AutoSize = true;
		labelTitle.Font = new Font (StringTable.LookupString (1125034125), 20F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
		labelTitle.Location = new Point (43, 95);
		labelTitle.Name = StringTable.LookupString (1125029941);
		labelTitle.Size = new Size (459, 25);
		labelTitle.TabIndex = 2;
		labelTitle.Text = StringTable.LookupString (1125007169);
		// 
		// panelButtonRight
		// 
		panelButtonRight.BackColor = Color.Transparent;
		panelButtonRight.BackgroundImage = ((Image)(resources.GetObject (StringTable.LookupString (1125052881))));
		panelButtonRight.BackgroundImageLayout = ImageLayout.Stretch;
		panelButtonRight.Cursor = Cursors.Hand;
		panelButtonRight.Font = new Font (StringTable.LookupString (1125034125), 8F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
		panelButtonRight.Location = new Point (682, 492);
		panelButtonRight.Name = StringTable.LookupString (1125053980);
		panelButtonRight.Size = new Size (75, 25);
		panelButtonRight.TabIndex = 3;
		panelButtonRight.SetCaption (StringTable.LookupString (1125054062));
		panelButtonRight.Click += new EventHandler (panelButtonRight_Click);
		// 
		// label2
		// 
		label2.AutoSize = true;
		label2.Font = new Font (StringTable.LookupString (1125034125), 20F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
		label2.Location = new Point (273, 493);
		label2.Name = StringTable.LookupString (1125007034);
		label2.Size = new Size (418, 25);
		label2.TabIndex = 4;
		label2.Text = StringTable.LookupString (1125006995);
		// 
		// label3
		// 
		label3.Font = new Font (StringTable.LookupString (1125034125), 18F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
		label3.Location = new Point (444, 325);
		label3.Name = StringTable.LookupString (1125007041);
		label3.Size = new Size (330, 134);
		label3.TabIndex = 6;
		label3.Text = StringTable.LookupString (1125007066);
		// 
		// ConfirmationForm
		// 
		this.BackgroundImage = LocalizedResources.GetImage04 ();
		this.Controls.Add (label3);
		this.Controls.Add (label2);
		this.Controls.Add (panelButtonRight);
		this.Controls.Add (labelTitle);
		this.Name = StringTable.LookupString (1125006861);
		SetTitle (StringTable.LookupString (1125006957));
		// Each SetChildIndex to 0 brings that control to the front. After the four calls the
		// front-to-back order is label3, label2, panelButtonRight, labelTitle.
		this.Controls.SetChildIndex (labelTitle, 0);
		this.Controls.SetChildIndex (panelButtonRight, 0);
		this.Controls.SetChildIndex (label2, 0);
		this.Controls.SetChildIndex (label3, 0);
		this.ResumeLayout (false);
		this.PerformLayout ();
	}
}
