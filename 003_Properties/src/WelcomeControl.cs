/*
 * A welcome screen shown as a BaseForm step. The constructor builds a fixed layout of numbered
 * labels, text labels and a back button through InitializeComponent, then replaces the heading,
 * help and two text labels with localized strings and sets the title and header. Initialise later
 * applies the base theme and gives the back button its localized image and text colour. Clicking
 * the back button ends the step through RaiseCompleted, and the base form takes it from there.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;

/// <summary>
/// Welcome screen of DUG
/// </summary>
public sealed class WelcomeControl : BaseForm
{
  /// <summary>
  /// Container released in Dispose; Dispose skips it when it is null.
  /// </summary>
  private System.ComponentModel.IContainer components;
  private System.Windows.Forms.Label headingLabel;
  private System.Windows.Forms.Label text1Label;
  private System.Windows.Forms.Label text2Label;
  private System.Windows.Forms.Label number1Label;
  private System.Windows.Forms.Label text3Label;
  private System.Windows.Forms.Label number2Label;
  private System.Windows.Forms.Label text4Label;
  private System.Windows.Forms.Label number3Label;
  /// <summary>
  /// Back button; its caption is set in InitializeComponent, and its image and text colour in
  /// SetupLanguage.
  /// </summary>
  private HoverLabelControl backButton;
  private System.Windows.Forms.Label documentationLabel;
  private System.Windows.Forms.Label text8Label;
  private System.Windows.Forms.Label text6Label;
  private System.Windows.Forms.Label text5Label;
  private System.Windows.Forms.Label helpOnlineLabel;
  private System.Windows.Forms.Label number4Label;
  private System.Windows.Forms.Label number5Label;
  private System.Windows.Forms.Label number7Label;
  private System.Windows.Forms.Label number6Label;
  private System.Windows.Forms.Label text7Label;

  /// <summary>
  /// Initializes a new instance of the WelcomeControl class
  /// </summary>
  public WelcomeControl(Context current, Context next, Context previous)
    : base(current, next, previous)
  {
    // Must run first: the label fields assigned below stay null until InitializeComponent creates
    // them.
    this.InitializeComponent();
    // Only the heading, helpOnlineLabel, text5Label and text6Label are localized here; text1Label
    // keeps its fixed English text and the other text labels keep "-".
    this.headingLabel.Text = Localizer.Localize("SAT_NAV_LS_LANGUAGE_WELCOME_LINE_3", MainForm.resourceManager, MainForm.cultureInfo);
    this.helpOnlineLabel.Text = Localizer.Localize("SAT_NAV_LS_HELP_BACKSCREEN", MainForm.resourceManager, MainForm.cultureInfo);
    this.text6Label.Text = Localizer.Localize("SAT_NAV_LS_LANGUAGE_WELCOME_LINE_1", MainForm.resourceManager, MainForm.cultureInfo);
    this.text5Label.Text = Localizer.Localize("SAT_NAV_LS_LANGUAGE_WELCOME_LINE_2", MainForm.resourceManager, MainForm.cultureInfo);
    // Replaces the "-" title that InitializeComponent set.
    this.SetTitle(Localizer.Localize("SAT_NAV_LS_HELP_BACK", MainForm.resourceManager, MainForm.cultureInfo));
    this.SetHeader(true);
  }

  /// <summary>
  /// Releases unmanaged and managed resources
  /// </summary>
  /// <param name="disposing">If true then release managed and unmanaged resources</param>
  protected override void Dispose(bool disposing)
  {
    // Components are released only on an explicit Dispose call, not on the finalizer path.
    if (disposing && this.components != null)
    {
      this.components.Dispose();
    }

    // The base class is disposed whether or not disposing is true.
    base.Dispose(disposing);
  }

  /// <summary>
  /// Setup controls for language
  /// </summary>
  private void SetupLanguage()
  {
    // The base theme is applied first, and then the back button gets its localized image and
    // colour.
    this.ApplyBaseTheme();
    this.backButton.BackgroundImage = LocalizedResources.GetButtonImage();
    this.backButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
  }

  /// <summary>
  /// Called once the control has been initialised
  /// </summary>
  public override void Initialise()
  {
    // Base initialisation runs before this control's language setup.
    base.Initialise();
    this.SetupLanguage();
  }

  /// <summary>
  /// Event occurs when the back button is clicked
  /// </summary>
  /// <param name="sender">Source of the event</param>
  /// <param name="e">Event data</param>
  private void BackButton_Click(object sender, EventArgs e)
  {
    // Signals that this step is done; the base form then moves on.
    this.RaiseCompleted();
  }

  /// <summary>
  /// Event occurs when the online help label is clicked
  /// </summary>
  /// <param name="sender">Source of the event</param>
  /// <param name="e">Event data</param>
  private void HelpOnlineLabel_Click(object sender, EventArgs e)
  {
  }

  /// <summary>
  /// Event occurs when the sixth text label is clicked
  /// </summary>
  /// <param name="sender">Source of the event</param>
  /// <param name="e">Event data</param>
  private void Text6Label_Click(object sender, EventArgs e)
  {
  }

  /// <summary>
  /// Event occurs when the fifth text label is clicked
  /// </summary>
  /// <param name="sender">Source of the event</param>
  /// <param name="e">Event data</param>
  private void Text5Label_Click(object sender, EventArgs e)
  {
  }

  /// <summary>
  /// Event occurs when the eighth text label is clicked
  /// </summary>
  /// <param name="sender">Source of the event</param>
  /// <param name="e">Event data</param>
  private void Text8Label_Click(object sender, EventArgs e)
  {
  }

  /// <summary>
  /// Initialise the components of the control
  /// </summary>
  private void InitializeComponent()
  {
    ComponentResourceManager resources = new ComponentResourceManager(typeof(WelcomeControl));
    this.headingLabel = new System.Windows.Forms.Label();
    this.text1Label = new System.Windows.Forms.Label();
    this.text2Label = new System.Windows.Forms.Label();
    this.number1Label = new System.Windows.Forms.Label();
    this.text3Label = new System.Windows.Forms.Label();
    this.number2Label = new System.Windows.Forms.Label();
    this.text4Label = new System.Windows.Forms.Label();
    this.number3Label = new System.Windows.Forms.Label();
    this.backButton = new HoverLabelControl();
    this.documentationLabel = new System.Windows.Forms.Label();
    this.text8Label = new System.Windows.Forms.Label();
    this.text6Label = new System.Windows.Forms.Label();
    this.text5Label = new System.Windows.Forms.Label();
    this.helpOnlineLabel = new System.Windows.Forms.Label();
    this.number4Label = new System.Windows.Forms.Label();
    this.number5Label = new System.Windows.Forms.Label();
    this.number7Label = new System.Windows.Forms.Label();
    this.number6Label = new System.Windows.Forms.Label();
    this.text7Label = new System.Windows.Forms.Label();
    this.SuspendLayout();
    // 
    // headingLabel
    // 
    this.headingLabel.AutoSize = true;
    this.headingLabel.Font = new System.Drawing.Font("Verdana", 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
    this.headingLabel.Location = new System.Drawing.Point(66, 92);
    this.headingLabel.Name = "HeadingLabel";
    this.headingLabel.Size = new System.Drawing.Size(668, 25);
    this.headingLabel.TabIndex = 3;
    this.headingLabel.Text = "-";
    // 
    // text1Label
    // 
    this.text1Label.Font = new System.Drawing.Font("Verdana", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
    this.text1Label.Location = new System.Drawing.Point(17, 149);
    this.text1Label.Name = "Text1";
    this.text1Label.Size = new System.Drawing.Size(773, 24);
    this.text1Label.TabIndex = 4;
    this.text1Label.Text = "Touch the screen to display the back button";
    // 
    // text2Label
    // 
    this.text2Label.Font = new System.Drawing.Font("Verdana", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
    this.text2Label.Location = new System.Drawing.Point(53, 185);
    this.text2Label.Name = "Text2";
    this.text2Label.Size = new System.Drawing.Size(747, 24);
    this.text2Label.TabIndex = 5;
    this.text2Label.Text = "-";
    // 
    // number1Label
    // 
    this.number1Label.Font = new System.Drawing.Font("Verdana", 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
    this.number1Label.Location = new System.Drawing.Point(26, 181);
    this.number1Label.Name = "Label1";
    this.number1Label.Size = new System.Drawing.Size(23, 24);
    this.number1Label.TabIndex = 6;
    this.number1Label.Text = "1";
    // 
    // text3Label
    // 
    this.text3Label.Font = new System.Drawing.Font("Verdana", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
    this.text3Label.Location = new System.Drawing.Point(53, 209);
    this.text3Label.Name = "Text3";
    this.text3Label.Size = new System.Drawing.Size(747, 24);
    this.text3Label.TabIndex = 7;
    this.text3Label.Text = "-";
    // 
    // number2Label
    // 
    this.number2Label.Font = new System.Drawing.Font("Verdana", 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
    this.number2Label.Location = new System.Drawing.Point(26, 205);
    this.number2Label.Name = "Label2";
    this.number2Label.Size = new System.Drawing.Size(23, 24);
    this.number2Label.TabIndex = 8;
    this.number2Label.Text = "2";
    // 
    // text4Label
    // 
    this.text4Label.Font = new System.Drawing.Font("Verdana", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
    this.text4Label.Location = new System.Drawing.Point(53, 233);
    this.text4Label.Name = "Text4";
    this.text4Label.Size = new System.Drawing.Size(747, 24);
    this.text4Label.TabIndex = 9;
    this.text4Label.Text = "-";
    // 
    // number3Label
    // 
    this.number3Label.Font = new System.Drawing.Font("Verdana", 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
    this.number3Label.Location = new System.Drawing.Point(26, 229);
    this.number3Label.Name = "Label3";
    this.number3Label.Size = new System.Drawing.Size(23, 24);
    this.number3Label.TabIndex = 10;
    this.number3Label.Text = "3";
    // 
    // backButton
    // 
    this.backButton.Location = new System.Drawing.Point(682, 492);
    this.backButton.Name = "BackButton";
    this.backButton.Size = new System.Drawing.Size(75, 25);
    this.backButton.TabIndex = 11;
    this.backButton.SetCaption("Back");
    this.backButton.Click += new System.EventHandler(this.BackButton_Click);
    // 
    // documentationLabel
    // 
    this.documentationLabel.Font = new System.Drawing.Font("Verdana", 20F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
    this.documentationLabel.Location = new System.Drawing.Point(27, 465);
    this.documentationLabel.Name = "Text9";
    this.documentationLabel.Size = new System.Drawing.Size(773, 24);
    this.documentationLabel.TabIndex = 12;
    this.documentationLabel.Text = "Documentation";
    // 
    // text8Label
    // 
    this.text8Label.Font = new System.Drawing.Font("Verdana", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
    this.text8Label.Location = new System.Drawing.Point(92, 375);
    this.text8Label.Name = "Text8";
    this.text8Label.Size = new System.Drawing.Size(747, 24);
    this.text8Label.TabIndex = 16;
    this.text8Label.Text = "-";
    this.text8Label.Click += new System.EventHandler(this.Text8Label_Click);
    // 
    // text6Label
    // 
    this.text6Label.Font = new System.Drawing.Font("Verdana", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
    this.text6Label.Location = new System.Drawing.Point(53, 345);
    this.text6Label.Name = "Text6";
    this.text6Label.Size = new System.Drawing.Size(747, 24);
    this.text6Label.TabIndex = 15;
    this.text6Label.Text = "-";
    this.text6Label.Click += new System.EventHandler(this.Text6Label_Click);
    // 
    // text5Label
    // 
    this.text5Label.Font = new System.Drawing.Font("Verdana", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
    this.text5Label.Location = new System.Drawing.Point(53, 321);
    this.text5Label.Name = "Text5";
    this.text5Label.Size = new System.Drawing.Size(747, 24);
    this.text5Label.TabIndex = 14;
    this.text5Label.Text = "-";
    this.text5Label.Click += new System.EventHandler(this.Text5Label_Click);
    // 
    // helpOnlineLabel
    // 
    this.helpOnlineLabel.Font = new System.Drawing.Font("Verdana", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
    this.helpOnlineLabel.Location = new System.Drawing.Point(17, 285);
    this.helpOnlineLabel.Name = "HelpOnlineLabel";
    this.helpOnlineLabel.Size = new System.Drawing.Size(773, 24);
    this.helpOnlineLabel.TabIndex = 13;
    this.helpOnlineLabel.Text = "-";
    this.helpOnlineLabel.Click += new System.EventHandler(this.HelpOnlineLabel_Click);
    // 
    // number4Label
    // 
    this.number4Label.Font = new System.Drawing.Font("Verdana", 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
    this.number4Label.Location = new System.Drawing.Point(62, 367);
    this.number4Label.Name = "Label4";
    this.number4Label.Size = new System.Drawing.Size(23, 24);
    this.number4Label.TabIndex = 19;
    this.number4Label.Text = "8";
    // 
    // number5Label
    // 
    this.number5Label.Font = new System.Drawing.Font("Verdana", 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
    this.number5Label.Location = new System.Drawing.Point(24, 345);
    this.number5Label.Name = "Label5";
    this.number5Label.Size = new System.Drawing.Size(23, 24);
    this.number5Label.TabIndex = 18;
    this.number5Label.Text = "3";
    // 
    // number7Label
    // 
    this.number7Label.Font = new System.Drawing.Font("Verdana", 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
    this.number7Label.Location = new System.Drawing.Point(24, 321);
    this.number7Label.Name = "Label3";
    this.number7Label.Size = new System.Drawing.Size(23, 24);
    this.number7Label.TabIndex = 17;
    this.number7Label.Text = "2";
    // 
    // number6Label
    // 
    this.number6Label.Font = new System.Drawing.Font("Verdana", 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
    this.number6Label.Location = new System.Drawing.Point(62, 391);
    this.number6Label.Name = "Label6";
    this.number6Label.Size = new System.Drawing.Size(23, 24);
    this.number6Label.TabIndex = 21;
    this.number6Label.Text = "8";
    // 
    // text7Label
    // 
    this.text7Label.Font = new System.Drawing.Font("Verdana", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
    this.text7Label.Location = new System.Drawing.Point(92, 399);
    this.text7Label.Name = "Text7";
    this.text7Label.Size = new System.Drawing.Size(747, 24);
    this.text7Label.TabIndex = 20;
    this.text7Label.Text = "-";
    // 
    // WelcomeControl
    // 
    this.Controls.Add(this.number6Label);
    this.Controls.Add(this.text7Label);
    this.Controls.Add(this.number4Label);
    this.Controls.Add(this.number5Label);
    this.Controls.Add(this.number7Label);
    this.Controls.Add(this.text8Label);
    this.Controls.Add(this.text6Label);
    this.Controls.Add(this.text5Label);
    this.Controls.Add(this.helpOnlineLabel);
    this.Controls.Add(this.documentationLabel);
    this.Controls.Add(this.backButton);
    this.Controls.Add(this.text4Label);
    this.Controls.Add(this.number3Label);
    this.Controls.Add(this.text3Label);
    this.Controls.Add(this.number2Label);
    this.Controls.Add(this.text2Label);
    this.Controls.Add(this.number1Label);
    this.Controls.Add(this.text1Label);
    this.Controls.Add(this.headingLabel);
    this.Name = "WelcomeControl";
    this.SetTitle("-");
    this.Controls.SetChildIndex(this.headingLabel, 0);
    this.Controls.SetChildIndex(this.text1Label, 0);
    this.Controls.SetChildIndex(this.number1Label, 0);
    this.Controls.SetChildIndex(this.text2Label, 0);
    this.Controls.SetChildIndex(this.number2Label, 0);
    this.Controls.SetChildIndex(this.text3Label, 0);
    this.Controls.SetChildIndex(this.number3Label, 0);
    this.Controls.SetChildIndex(this.text4Label, 0);
    this.Controls.SetChildIndex(this.backButton, 0);
    this.Controls.SetChildIndex(this.documentationLabel, 0);
    this.Controls.SetChildIndex(this.helpOnlineLabel, 0);
    this.Controls.SetChildIndex(this.text5Label, 0);
    this.Controls.SetChildIndex(this.text6Label, 0);
    this.Controls.SetChildIndex(this.text8Label, 0);
    this.Controls.SetChildIndex(this.number7Label, 0);
    this.Controls.SetChildIndex(this.number5Label, 0);
    this.Controls.SetChildIndex(this.number4Label, 0);
    this.Controls.SetChildIndex(this.text7Label, 0);
    this.Controls.SetChildIndex(this.number6Label, 0);
    this.ResumeLayout(false);
    this.PerformLayout();
  }
}
