using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

/// <summary>
/// The settings: the display language, the connection timeout and automatic saving, read from and
/// written to the registry. OK saves them and goes on; the language and automatic saving apply to
/// the next screens at once (MainForm hands its culture to the device library on every change of
/// screen, and reloads the timeout whenever home is drawn). Back leaves them as they were.
/// </summary>
public sealed class SetupForm : BaseForm
{
	private System.ComponentModel.IContainer components;
	private Label languageLabel;
	private ComboBox languageComboBox;
	private Label timeoutLabel;
	private NumericUpDown timeoutUpDown;
	private CheckBox autoSaveCheckBox;
	private HoverLabelControl okButton;
	private HoverLabelControl backButton;

	public SetupForm(Context current, Context next, Context previous) : base(current, next, previous)
	{
		InitializeComponent();
		ApplySkin();
		ApplyLanguage();
		ApplyFonts();
		LoadSettings();
	}

	private void ApplySkin()
	{
		ApplyBaseTheme();
		languageLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
		timeoutLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
		autoSaveCheckBox.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
		okButton.BackgroundImage = LocalizedResources.GetButtonImage();
		okButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
		backButton.BackgroundImage = LocalizedResources.GetButtonImage();
		backButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
	}

	private void ApplyLanguage()
	{
		SetTitle(Localizer.Localize("Settings", MainForm.resourceManager, MainForm.cultureInfo));
		languageLabel.Text = Localizer.Localize("Language", MainForm.resourceManager, MainForm.cultureInfo);
		timeoutLabel.Text = Localizer.Localize("Connection timeout", MainForm.resourceManager, MainForm.cultureInfo);
		autoSaveCheckBox.Text = Localizer.Localize("Save automatically", MainForm.resourceManager, MainForm.cultureInfo);
		okButton.SetCaption(Localizer.Localize("OK", MainForm.resourceManager, MainForm.cultureInfo));
		backButton.SetCaption(Localizer.Localize("Back", MainForm.resourceManager, MainForm.cultureInfo));
	}

	private void ApplyFonts()
	{
		languageLabel.Font = LocalizedResources.GetLabelFont();
		timeoutLabel.Font = LocalizedResources.GetLabelFont();
		autoSaveCheckBox.Font = LocalizedResources.GetLabelFont();
		okButton.SetTextFont(LocalizedResources.GetButtonFont());
		backButton.SetTextFont(LocalizedResources.GetButtonFont());
	}

	/// <summary>
	/// The languages offered are the specific cultures, as MainForm builds its CultureInfo from the
	/// stored name; the stored one is listed even when it is not among them.
	/// </summary>
	private void LoadSettings()
	{
		string language = RegistrySettings.LoadAuthToken();
		foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
		{
			languageComboBox.Items.Add(culture.Name);
		}
		if (!languageComboBox.Items.Contains(language))
		{
			languageComboBox.Items.Add(language);
		}
		languageComboBox.Sorted = true;
		languageComboBox.SelectedItem = language;
		timeoutUpDown.Value = RegistrySettings.LoadTimeout();
		autoSaveCheckBox.Checked = RegistrySettings.IsAutoSave();
	}

	private void okButton_Click(object sender, EventArgs e)
	{
		string language = (string)languageComboBox.SelectedItem;
		RegistrySettings.SaveAuthToken(language);
		MainForm.cultureInfo = new CultureInfo(language);
		RegistrySettings.SaveTimeout((int)timeoutUpDown.Value);
		RegistrySettings.SetAutoSave(autoSaveCheckBox.Checked);
		MainForm.autoSave = autoSaveCheckBox.Checked;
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
		this.languageLabel = new Label();
		this.languageComboBox = new ComboBox();
		this.timeoutLabel = new Label();
		this.timeoutUpDown = new NumericUpDown();
		this.autoSaveCheckBox = new CheckBox();
		this.okButton = new HoverLabelControl();
		this.backButton = new HoverLabelControl();
		((System.ComponentModel.ISupportInitialize)this.timeoutUpDown).BeginInit();
		this.SuspendLayout();
		// 
		// languageLabel
		// 
		this.languageLabel.AutoSize = true;
		this.languageLabel.BackColor = Color.Transparent;
		this.languageLabel.Location = new Point(84, 163);
		this.languageLabel.Name = "languageLabel";
		this.languageLabel.Size = new Size(160, 16);
		this.languageLabel.TabIndex = 0;
		this.languageLabel.Text = "Language";
		// 
		// languageComboBox
		// 
		this.languageComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		this.languageComboBox.Location = new Point(247, 160);
		this.languageComboBox.Name = "languageComboBox";
		this.languageComboBox.Size = new Size(155, 23);
		this.languageComboBox.TabIndex = 1;
		// 
		// timeoutLabel
		// 
		this.timeoutLabel.AutoSize = true;
		this.timeoutLabel.BackColor = Color.Transparent;
		this.timeoutLabel.Location = new Point(84, 204);
		this.timeoutLabel.Name = "timeoutLabel";
		this.timeoutLabel.Size = new Size(160, 16);
		this.timeoutLabel.TabIndex = 2;
		this.timeoutLabel.Text = "Connection timeout";
		// 
		// timeoutUpDown
		// 
		this.timeoutUpDown.Location = new Point(247, 199);
		this.timeoutUpDown.Maximum = int.MaxValue;
		this.timeoutUpDown.Name = "timeoutUpDown";
		this.timeoutUpDown.Size = new Size(155, 23);
		this.timeoutUpDown.TabIndex = 3;
		// 
		// autoSaveCheckBox
		// 
		this.autoSaveCheckBox.AutoSize = true;
		this.autoSaveCheckBox.BackColor = Color.Transparent;
		this.autoSaveCheckBox.Location = new Point(84, 243);
		this.autoSaveCheckBox.Name = "autoSaveCheckBox";
		this.autoSaveCheckBox.TabIndex = 4;
		this.autoSaveCheckBox.Text = "Save automatically";
		// 
		// okButton
		// 
		this.okButton.BackColor = Color.Transparent;
		this.okButton.BackgroundImageLayout = ImageLayout.Stretch;
		this.okButton.Cursor = Cursors.Hand;
		this.okButton.Location = new Point(682, 492);
		this.okButton.Name = "okButton";
		this.okButton.Size = new Size(75, 25);
		this.okButton.TabIndex = 5;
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
		this.backButton.TabIndex = 6;
		this.backButton.SetCaption("Back");
		this.backButton.Click += new EventHandler(this.backButton_Click);
		// 
		// SetupForm
		// 
		this.Controls.Add(this.languageLabel);
		this.Controls.Add(this.languageComboBox);
		this.Controls.Add(this.timeoutLabel);
		this.Controls.Add(this.timeoutUpDown);
		this.Controls.Add(this.autoSaveCheckBox);
		this.Controls.Add(this.okButton);
		this.Controls.Add(this.backButton);
		this.Name = "SetupForm";
		((System.ComponentModel.ISupportInitialize)this.timeoutUpDown).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
