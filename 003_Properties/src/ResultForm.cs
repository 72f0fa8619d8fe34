/*
 * Shows the result screen after a PIN is set: a message naming the player, an OK button and,
 * depending on the owner code, a bordered panel of PIN details. The constructor builds the
 * designer layout, then applies theme colours, localized texts and localized fonts in that order.
 * Each of these steps overwrites placeholder values set during layout. OK moves on through
 * SetNextContext and then RaiseCompleted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public sealed class ResultForm : BaseForm
{
	private System.ComponentModel.IContainer components;
	private Label panelMsg;
	private HoverLabelControl panelButtonRight;
	private Label labelPin_Details;
	private LinkLabel linkLabelHelp;
	private Label labelTitle_Pin_Details;
	private Panel panelPin_Details;
	private Panel panelPin_Created;
	private Label label1;
	DeviceCommands.DeviceType deviceType;
	string player;
	/// <summary>
	/// Owner code read by SetColours; it decides which detail panel, if any, becomes visible.
	/// </summary>
	int pin_owner;
	string pin;

	public ResultForm (Context context, Context nextContext, Context previousContext, DeviceCommands.DeviceType deviceType, string playerName, int pinOwner, string pinText) : base (context, nextContext, previousContext)
	{
		// Must come first because the three Set methods write to the controls it creates. The
		// fields are assigned before those methods run, so SetColours can read pin_owner and
		// SetTexts can read player.
		InitializeComponent ();
		this.deviceType = deviceType;
		player = playerName;
		pin_owner = pinOwner;
		pin = pinText;
		SetColours (); //change colours
		SetTexts (); //change text
		SetFonts (); //change fonts
	}

	#region Disposal
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose ();
		}
		base.Dispose (disposing);
	}
	#endregion

	private void InitializeComponent ()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (ResultForm));
		panelMsg = new Label ();
		panelButtonRight = new HoverLabelControl ();
		labelPin_Details = new Label ();
		linkLabelHelp = new LinkLabel ();
		labelTitle_Pin_Details = new Label ();
		panelPin_Details = new Panel ();
		panelPin_Created = new Panel ();
		label1 = new Label ();
		// Layout is suspended on both inner panels and the form while properties change. The
		// panels are resumed before the form, and PerformLayout then lays everything out once.
		panelPin_Details.SuspendLayout ();
		panelPin_Created.SuspendLayout ();
		this.SuspendLayout ();
		// 
		// panelMsg
		// 
		panelMsg.Font = new Font (StringTable.LookupString (1125034125), 20F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
		panelMsg.Location = new Point (17, 238);
		panelMsg.Name = StringTable.LookupString (1125002972);
		panelMsg.Size = new Size (763, 56);
		panelMsg.TabIndex = 0;
		panelMsg.Text = StringTable.LookupString (1125002811);
		panelMsg.TextAlign = ContentAlignment.TopCenter;
		// 
		// panelButtonRight
		// 
		panelButtonRight.BackColor = Color.Transparent;
		// The resource image and black text are only starting values; SetColours replaces both
		// with the localized button image and colour.
		panelButtonRight.BackgroundImage = ((Image)(resources.GetObject (StringTable.LookupString (1125055725))));
		panelButtonRight.BackgroundImageLayout = ImageLayout.Stretch;
		panelButtonRight.Cursor = Cursors.Hand;
		panelButtonRight.Font = new Font (StringTable.LookupString (1125034125), 8F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
		panelButtonRight.SetTextColor (Color.Black);
		panelButtonRight.Location = new Point (682, 492);
		panelButtonRight.Name = StringTable.LookupString (1125055693);
		panelButtonRight.Size = new Size (75, 25);
		panelButtonRight.TabIndex = 3;
		panelButtonRight.SetCaption (StringTable.LookupString (1125055709));
		panelButtonRight.Click += new EventHandler (panelButtonRight_Click);
		// 
		// labelPin_Details
		// 
		labelPin_Details.Font = new Font (StringTable.LookupString (1125034125), 16F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
		labelPin_Details.ForeColor = Color.White;
		labelPin_Details.Location = new Point (-2, 43);
		labelPin_Details.Name = StringTable.LookupString (1125031679);
		labelPin_Details.Size = new Size (635, 28);
		labelPin_Details.TabIndex = 4;
		labelPin_Details.Text = StringTable.LookupString (1125002816);
		labelPin_Details.TextAlign = ContentAlignment.TopCenter;
		// 
		// linkLabelHelp
		// 
		linkLabelHelp.BackColor = Color.Transparent;
		linkLabelHelp.Font = new Font (StringTable.LookupString (1125034125), 16F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
		linkLabelHelp.LinkColor = Color.LightBlue;
		linkLabelHelp.Location = new Point (20, 72);
		linkLabelHelp.Name = StringTable.LookupString (1125002720);
		linkLabelHelp.Size = new Size (600, 32);
		linkLabelHelp.TabIndex = 5;
		linkLabelHelp.TabStop = true;
		linkLabelHelp.Text = StringTable.LookupString (1125002740);
		linkLabelHelp.TextAlign = ContentAlignment.TopCenter;
		linkLabelHelp.LinkClicked += new LinkLabelLinkClickedEventHandler (linkLabelHelp_LinkClicked);
		// 
		// labelTitle_Pin_Details
		// 
		labelTitle_Pin_Details.Font = new Font (StringTable.LookupString (1125034125), 16F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(0)));
		labelTitle_Pin_Details.ForeColor = Color.White;
		labelTitle_Pin_Details.Location = new Point (13, 15);
		labelTitle_Pin_Details.Name = StringTable.LookupString (1125031473);
		labelTitle_Pin_Details.Size = new Size (607, 28);
		labelTitle_Pin_Details.TabIndex = 6;
		labelTitle_Pin_Details.Text = StringTable.LookupString (1125002696);
		labelTitle_Pin_Details.TextAlign = ContentAlignment.TopCenter;
		// 
		// panelPin_Details
		// 
		panelPin_Details.BackColor = Color.Transparent;
		panelPin_Details.BorderStyle = BorderStyle.Fixed3D;
		// The title, help link and details label are children of panelPin_Details, so hiding the
		// panel hides all three at once.
		panelPin_Details.Controls.Add (labelTitle_Pin_Details);
		panelPin_Details.Controls.Add (linkLabelHelp);
		panelPin_Details.Controls.Add (labelPin_Details);
		panelPin_Details.ForeColor = Color.White;
		panelPin_Details.Location = new Point (77, 310);
		panelPin_Details.Name = StringTable.LookupString (1125002554);
		panelPin_Details.Size = new Size (635, 120);
		panelPin_Details.TabIndex = 8;
		// Starts hidden, and no code in this class sets it visible.
		panelPin_Details.Visible = false;
		// 
		// panelPin_Created
		// 
		panelPin_Created.BackColor = Color.Transparent;
		panelPin_Created.BorderStyle = BorderStyle.Fixed3D;
		panelPin_Created.Controls.Add (label1);
		panelPin_Created.ForeColor = Color.White;
		// Sits one pixel above panelPin_Details at the same size, so the two panels cover almost
		// the same area.
		panelPin_Created.Location = new Point (77, 309);
		panelPin_Created.Name = StringTable.LookupString (1125002504);
		panelPin_Created.Size = new Size (635, 120);
		panelPin_Created.TabIndex = 9;
		panelPin_Created.Visible = false;
		// 
		// label1
		// 
		label1.Font = new Font (StringTable.LookupString (1125034125), 16F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
		label1.ForeColor = Color.White;
		label1.Location = new Point (-2, 34);
		label1.Name = StringTable.LookupString (1125002524);
		label1.Size = new Size (635, 55);
		label1.TabIndex = 4;
		label1.Text = StringTable.LookupString (1125002619);
		label1.TextAlign = ContentAlignment.MiddleCenter;
		// 
		// ResultForm
		// 
		this.Controls.Add (panelPin_Created);
		this.Controls.Add (panelPin_Details);
		this.Controls.Add (panelButtonRight);
		this.Controls.Add (panelMsg);
		this.Name = StringTable.LookupString (1125055273);
		SetTitle (StringTable.LookupString (1125002394));
		// Each SetChildIndex to 0 brings that control to the front. After the four calls the
		// front-to-back order is panelPin_Created, panelPin_Details, panelButtonRight, panelMsg.
		this.Controls.SetChildIndex (panelMsg, 0);
		this.Controls.SetChildIndex (panelButtonRight, 0);
		this.Controls.SetChildIndex (panelPin_Details, 0);
		this.Controls.SetChildIndex (panelPin_Created, 0);
		panelPin_Details.ResumeLayout (false);
		panelPin_Created.ResumeLayout (false);
		this.ResumeLayout (false);
		this.PerformLayout ();
	}

	private void SetColours()
	{
		// ApplyBaseTheme runs first so the button and label settings that follow override anything
		// the theme sets on those controls.
		ApplyBaseTheme ();
		panelButtonRight.BackgroundImage = LocalizedResources.GetButtonImage ();
		// Color.FromName expects a known colour name; a name it does not recognise gives a colour
		// with all ARGB components 0, which is fully transparent.
		panelButtonRight.SetTextColor (Color.FromName (LocalizedResources.GetButtonTextColor ()));
		panelMsg.ForeColor = Color.FromName (LocalizedResources.GetLabelColor ());
		label1.ForeColor = Color.FromName (LocalizedResources.GetLabelColor ());
		// Only owner code 17 shows panelPin_Created; any other value leaves both detail panels
		// hidden.
		switch (pin_owner)
		{
			case 17:
				panelPin_Created.Visible = true;
				break;
			default:
				break;
		}
	}

	private void SetTexts()
	{
		// The localized "PinSetMsg" template goes through the three-argument Localize overload
		// with a StringTable entry and the player name, so the message changes with both the
		// culture and the player.
		panelMsg.Text = Localizer.Localize (Localizer.Localize ("PinSetMsg", MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString (1125039631), player);
		panelButtonRight.SetCaption (Localizer.Localize ("OK", MainForm.resourceManager, MainForm.cultureInfo));
		labelPin_Details.Text = Localizer.Localize ("Help", MainForm.resourceManager, MainForm.cultureInfo);
		labelTitle_Pin_Details.Text = Localizer.Localize ("Pin_Created", MainForm.resourceManager, MainForm.cultureInfo);
		label1.Text = Localizer.Localize ("PinDetails", MainForm.resourceManager, MainForm.cultureInfo);
		// Replaces the title given in InitializeComponent.
		SetTitle (Localizer.Localize ("Title_Msg_Pin", MainForm.resourceManager, MainForm.cultureInfo));
	}

	private void SetFonts()
	{
		// These localized fonts replace the pixel-sized fonts built in InitializeComponent.
		// labelTitle_Pin_Details loses its bold style unless the returned label font has it.
		panelMsg.Font = LocalizedResources.GetMessageFont ();
		panelButtonRight.SetTextFont (LocalizedResources.GetButtonFont ());
		labelPin_Details.Font = LocalizedResources.GetLabelFont ();
		labelTitle_Pin_Details.Font = LocalizedResources.GetLabelFont ();
		label1.Font = LocalizedResources.GetLabelFont ();
	}

	private void panelButtonRight_Click (object sender, EventArgs e)
	{
		// Called before RaiseCompleted, so the context it sets is in place when completion is
		// raised.
		SetNextContext (Context.p21);
		// MainForm disposes the screen when it draws the next one.
		RaiseCompleted ();
	}

	private void linkLabelHelp_LinkClicked (object sender, LinkLabelLinkClickedEventArgs e)
	{

	}
}
