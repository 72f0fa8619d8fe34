using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The options: the production test, the demonstration session and the account password, each
/// taken with the key code typed here (MainForm keeps it as the serial the next screens work with;
/// an empty or non-numeric box gives 0). Every choice, Back too, is raised through the change
/// handler, which is the only one MainForm subscribes for this screen.
/// </summary>
public sealed class OptionsForm : BaseForm
{
	private System.ComponentModel.IContainer components;
	private Label keyCodeLabel;
	private TextBox keyCodeTextBox;
	private HoverLabelControl testButton;
	private HoverLabelControl demoButton;
	private HoverLabelControl passwordButton;
	private HoverLabelControl backButton;

	private Context demoContext;

	private ResultHandler handler;

	public OptionsForm(Context current, Context next, Context previous, Context demoContext) : base(current, next, previous)
	{
		this.demoContext = demoContext;
		InitializeComponent();
		ApplySkin();
		ApplyLanguage();
		ApplyFonts();
	}

	public void AddChangeHandler(ResultHandler handler)
	{
		this.handler = (ResultHandler)Delegate.Combine(this.handler, handler);
	}

	private void ApplySkin()
	{
		ApplyBaseTheme();
		keyCodeLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
		foreach (HoverLabelControl button in new HoverLabelControl[] { testButton, demoButton, passwordButton, backButton })
		{
			button.BackgroundImage = LocalizedResources.GetButtonImage();
			button.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
		}
	}

	private void ApplyLanguage()
	{
		SetTitle(Localizer.Localize("Options", MainForm.resourceManager, MainForm.cultureInfo));
		keyCodeLabel.Text = Localizer.Localize("Key code", MainForm.resourceManager, MainForm.cultureInfo);
		testButton.SetCaption(Localizer.Localize("Production test", MainForm.resourceManager, MainForm.cultureInfo));
		demoButton.SetCaption(Localizer.Localize("Demo", MainForm.resourceManager, MainForm.cultureInfo));
		passwordButton.SetCaption(Localizer.Localize("Password", MainForm.resourceManager, MainForm.cultureInfo));
		backButton.SetCaption(Localizer.Localize("Back", MainForm.resourceManager, MainForm.cultureInfo));
	}

	private void ApplyFonts()
	{
		keyCodeLabel.Font = LocalizedResources.GetLabelFont();
		foreach (HoverLabelControl button in new HoverLabelControl[] { testButton, demoButton, passwordButton, backButton })
		{
			button.SetTextFont(LocalizedResources.GetButtonFont());
		}
	}

	public override void RaiseNavigate(Context context)
	{
		uint keyCode;
		if (!uint.TryParse(keyCodeTextBox.Text, out keyCode))
		{
			keyCode = 0u;
		}
		if (handler != null)
		{
			handler(this, new PageChangeEventArgs(GetCurrentContext(), context, keyCode));
		}
	}

	private void testButton_Click(object sender, EventArgs e)
	{
		RaiseCompleted();
	}

	private void demoButton_Click(object sender, EventArgs e)
	{
		RaiseNavigate(demoContext);
	}

	/// <summary>
	/// The password screens come back here (MainForm gives Options as their way back).
	/// </summary>
	private void passwordButton_Click(object sender, EventArgs e)
	{
		RaiseNavigate(Context.Password);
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
		this.keyCodeLabel = new Label();
		this.keyCodeTextBox = new TextBox();
		this.testButton = new HoverLabelControl();
		this.demoButton = new HoverLabelControl();
		this.passwordButton = new HoverLabelControl();
		this.backButton = new HoverLabelControl();
		this.SuspendLayout();
		// 
		// keyCodeLabel
		// 
		this.keyCodeLabel.AutoSize = true;
		this.keyCodeLabel.BackColor = Color.Transparent;
		this.keyCodeLabel.Location = new Point(84, 163);
		this.keyCodeLabel.Name = "keyCodeLabel";
		this.keyCodeLabel.Size = new Size(160, 16);
		this.keyCodeLabel.TabIndex = 0;
		this.keyCodeLabel.Text = "Key code";
		// 
		// keyCodeTextBox
		// 
		this.keyCodeTextBox.Location = new Point(247, 160);
		this.keyCodeTextBox.MaxLength = 10;
		this.keyCodeTextBox.Name = "keyCodeTextBox";
		this.keyCodeTextBox.Size = new Size(155, 23);
		this.keyCodeTextBox.TabIndex = 1;
		// 
		// testButton
		// 
		this.testButton.BackColor = Color.Transparent;
		this.testButton.BackgroundImageLayout = ImageLayout.Stretch;
		this.testButton.Cursor = Cursors.Hand;
		this.testButton.Location = new Point(247, 220);
		this.testButton.Name = "testButton";
		this.testButton.Size = new Size(155, 25);
		this.testButton.TabIndex = 2;
		this.testButton.SetCaption("Production test");
		this.testButton.Click += new EventHandler(this.testButton_Click);
		// 
		// demoButton
		// 
		this.demoButton.BackColor = Color.Transparent;
		this.demoButton.BackgroundImageLayout = ImageLayout.Stretch;
		this.demoButton.Cursor = Cursors.Hand;
		this.demoButton.Location = new Point(247, 260);
		this.demoButton.Name = "demoButton";
		this.demoButton.Size = new Size(155, 25);
		this.demoButton.TabIndex = 3;
		this.demoButton.SetCaption("Demo");
		this.demoButton.Click += new EventHandler(this.demoButton_Click);
		// 
		// passwordButton
		// 
		this.passwordButton.BackColor = Color.Transparent;
		this.passwordButton.BackgroundImageLayout = ImageLayout.Stretch;
		this.passwordButton.Cursor = Cursors.Hand;
		this.passwordButton.Location = new Point(247, 300);
		this.passwordButton.Name = "passwordButton";
		this.passwordButton.Size = new Size(155, 25);
		this.passwordButton.TabIndex = 4;
		this.passwordButton.SetCaption("Password");
		this.passwordButton.Click += new EventHandler(this.passwordButton_Click);
		// 
		// backButton
		// 
		this.backButton.BackColor = Color.Transparent;
		this.backButton.BackgroundImageLayout = ImageLayout.Stretch;
		this.backButton.Cursor = Cursors.Hand;
		this.backButton.Location = new Point(682, 492);
		this.backButton.Name = "backButton";
		this.backButton.Size = new Size(75, 25);
		this.backButton.TabIndex = 5;
		this.backButton.SetCaption("Back");
		this.backButton.Click += new EventHandler(this.backButton_Click);
		// 
		// OptionsForm
		// 
		this.Controls.Add(this.keyCodeLabel);
		this.Controls.Add(this.keyCodeTextBox);
		this.Controls.Add(this.testButton);
		this.Controls.Add(this.demoButton);
		this.Controls.Add(this.passwordButton);
		this.Controls.Add(this.backButton);
		this.Name = "OptionsForm";
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
