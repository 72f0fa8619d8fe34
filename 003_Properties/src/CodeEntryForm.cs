/*
 * Lets the user type a twelve-character code across three four-character boxes, checks its last
 * character against a checksum of the first eleven, and reports the result to subscribers.
 * Text-change and leave events on the boxes drive ValidateCode, which enables OK and colors the
 * status labels through SetCodeStatus, while UpdateFieldIndicators marks boxes that are only
 * partly filled. The codeValid flag and enteredCode string are shared between these handlers. OK
 * and Cancel hand enteredCode to the handlers registered through AddValidated, targeting the next
 * or previous context.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

public sealed class CodeEntryForm : BaseForm
{
  /// <summary>
  /// Multicast delegate invoked by RaiseCompleted and RaiseFailed; changed only through
  /// AddValidated and RemoveValidated.
  /// </summary>
  private SelectionChangedHandler validatedHandler;

  /// <summary>
  /// Set only by SetCodeStatus; when true, shortening a box makes its TextChanged handler refresh
  /// the indicators.
  /// </summary>
  private bool codeValid;

  private IContainer components;

  private Label promptLabel;

  private HoverLabelControl okButton;

  private HoverLabelControl cancelButton;

  private HoverLabelControl auxiliaryButton;

  private TextBox codeTextBox1;

  private TextBox codeTextBox2;

  private TextBox codeTextBox3;

  private Label dashLabel1;

  private Label dashLabel2;

  /// <summary>
  /// Status labels sit behind their text boxes and are one pixel larger on each side, so only a
  /// colored rim around each box shows.
  /// </summary>
  private Label statusLabel1;

  private Label statusLabel2;

  private Label statusLabel3;

  /// <summary>
  /// Filled only by ValidateChecksum, so it stays empty if Cancel is pressed before all three boxes
  /// hold four characters.
  /// </summary>
  private string enteredCode = string.Empty;

  public CodeEntryForm(Context current, Context next, Context previous) : base(current, next, previous)
  {
    // Controls must exist before the texts, colors and fonts below are applied; those calls
    // overwrite the designer defaults.
    this.InitializeComponent();
    this.LocalizeTexts();
    this.ApplyColors();
    this.ApplyFonts();
    if (RegistrySettings.IsTopMostEnabled())
    {
      // Setting the first box's text fires codeTextBox1_TextChanged, so a four-character prefill
      // also moves focus on and runs a silent validation.
      PrefillCode();
    }
  }

  public void AddValidated(SelectionChangedHandler handler)
  {
    // Compare-and-swap loop: if another thread replaced the field between the read and the
    // exchange, CompareExchange returns the newer value and the combine is retried on it.
    SelectionChangedHandler current = this.validatedHandler;
    SelectionChangedHandler previous;
    do
    {
      previous = current;
      SelectionChangedHandler value = (SelectionChangedHandler)Delegate.Combine(previous, handler);
      current = Interlocked.CompareExchange(ref this.validatedHandler, value, previous);
    }
    while (current != previous);
  }

  public void RemoveValidated(SelectionChangedHandler handler)
  {
    // Same retry loop as AddValidated, with Delegate.Remove in place of Combine.
    SelectionChangedHandler current = this.validatedHandler;
    SelectionChangedHandler previous;
    do
    {
      previous = current;
      SelectionChangedHandler value = (SelectionChangedHandler)Delegate.Remove(previous, handler);
      current = Interlocked.CompareExchange(ref this.validatedHandler, value, previous);
    }
    while (current != previous);
  }

  private void ApplyColors()
  {
    this.ApplyBaseTheme();
    this.cancelButton.BackgroundImage = LocalizedResources.GetButtonImage();
    this.cancelButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
    this.auxiliaryButton.BackgroundImage = LocalizedResources.GetButtonImage();
    this.auxiliaryButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
    this.okButton.BackgroundImage = LocalizedResources.GetButtonImage();
    this.okButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
    this.dashLabel1.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
    this.dashLabel2.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
    this.promptLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
  }

  private void LocalizeTexts()
  {
    this.SetTitle(Localizer.Localize(StringTable.LookupString(1125005301), MainForm.resourceManager, MainForm.cultureInfo));
    this.okButton.SetCaption(Localizer.Localize(StringTable.LookupString(1125054381), MainForm.resourceManager, MainForm.cultureInfo));
    this.auxiliaryButton.SetCaption(Localizer.Localize(StringTable.LookupString(1125005262), MainForm.resourceManager, MainForm.cultureInfo));
    this.cancelButton.SetCaption(Localizer.Localize(StringTable.LookupString(1125026167), MainForm.resourceManager, MainForm.cultureInfo));
    this.promptLabel.Text = Localizer.Localize(StringTable.LookupString(1125005277), MainForm.resourceManager, MainForm.cultureInfo);
  }

  private void ApplyFonts()
  {
    this.promptLabel.Font = LocalizedResources.GetMessageFont();
    this.cancelButton.SetTextFont(LocalizedResources.GetButtonFont());
    this.okButton.SetTextFont(LocalizedResources.GetButtonFont());
    this.auxiliaryButton.SetTextFont(LocalizedResources.GetButtonFont());
    this.dashLabel1.Font = LocalizedResources.GetMessageFont();
    this.dashLabel2.Font = LocalizedResources.GetMessageFont();
  }

  public override void OnLoad()
  {
    base.OnLoad();
  }

  public override void RaiseFailed()
  {
    // Both raise methods send the same code; only the target context differs, previous here and
    // next in RaiseCompleted.
    if (this.validatedHandler != null)
    {
      this.validatedHandler(this, new TextElement(GetCurrentContext(), GetPreviousContext(), this.enteredCode));
    }
  }

  public override void RaiseCompleted()
  {
    if (this.validatedHandler != null)
    {
      this.validatedHandler(this, new TextElement(GetCurrentContext(), GetNextContext(), this.enteredCode));
    }
  }

  private void okButton_Click(object sender, EventArgs e)
  {
    this.RaiseCompleted();
  }

  private void cancelButton_Click(object sender, EventArgs e)
  {
    this.RaiseFailed();
  }

  private string ComputeCheckCharacter(string code)
  {
    // check stays in 0..31 after each step, so text needs at least 32 characters. Example: check
    // 20, char value 0 gives 20, shifted 40 (0x28), bit 0x20 set so 41, masked to 9; check 0, char
    // value 3 gives 3, shifted 6, masked 6.
    int check = 0;
    var array = code.ToUpper().ToCharArray();
    string text = StringTable.LookupString(1125005110);
    for (int i = 0; i < array.Length; i++)
    {
      // Digits count as their numeric value, every other character as its index in the alphabet
      // string; a character missing from it yields -1, and the final mask still brings check back
      // into range.
      if (!int.TryParse(array[i].ToString(), out var result))
      {
        result = text.IndexOf(array[i]);
      }
      check ^= result;
      check <<= 1;
      if ((check & 0x20) != 0)
      {
        check++;
      }
      check &= 0x1F;
    }
    return text[check].ToString();
  }

  private bool ValidateChecksum()
  {
    // ValidateCode calls this only when each box holds four characters, so the code is 12 long and
    // both Substring calls stay in bounds.
    this.enteredCode = this.codeTextBox1.Text + this.codeTextBox2.Text + this.codeTextBox3.Text;
    string text = this.ComputeCheckCharacter(this.enteredCode.Substring(0, 11));
    if (this.enteredCode.Substring(11, 1) != text)
    {
      return false;
    }
    return true;
  }

  private void ShowInvalidCodeMessage()
  {
    string message = Localizer.Localize(StringTable.LookupString(1125005087), MainForm.resourceManager, MainForm.cultureInfo);
    MessageDialog dialog = new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125005178), MainForm.resourceManager, MainForm.cultureInfo), message, MessageBoxButtons.OK);
    dialog.ShowDialog();
    // ShowDialog blocks until the dialog closes, so disposing right after is done once the user
    // has answered.
    dialog.Dispose();
  }

  private bool ValidateCode(bool silent)
  {
    // Any box shorter than four characters disables OK without touching the status labels or
    // codeValid.
    if (this.codeTextBox1.Text.Length == 4 && this.codeTextBox2.Text.Length == 4 && this.codeTextBox3.Text.Length == 4)
    {
      if (!this.ValidateChecksum())
      {
        if (!silent)
        {
          this.ShowInvalidCodeMessage();
          this.codeTextBox1.Focus();
          // Focusing and selecting the first box lets the user retype the code over the old text.
          this.codeTextBox1.SelectAll();
        }
        this.okButton.Enabled = false;
        this.SetCodeStatus(valid: false);
        return false;
      }
      this.SetCodeStatus(valid: true);
      this.okButton.Enabled = true;
      return true;
    }
    this.okButton.Enabled = false;
    return false;
  }

  private void PrefillCode()
  {
    this.codeTextBox1.Text = StringTable.LookupString(1125005144);
  }

  private void codeTextBox_KeyDown(object sender, KeyEventArgs e)
  {
    // Space, numpad minus and the main minus key are kept out of the boxes; MaxLength 4 and
    // uppercase casing are set in InitializeComponent.
    if (e.KeyCode == Keys.Space)
    {
      e.SuppressKeyPress = true;
    }
    if (e.KeyCode == Keys.Subtract)
    {
      e.SuppressKeyPress = true;
    }
    if (e.KeyValue == (int)Keys.OemMinus)
    {
      e.SuppressKeyPress = true;
    }
  }

  private void auxiliaryButton_Click(object sender, EventArgs e)
  {
  }

  private void codeTextBox1_TextChanged(object sender, EventArgs e)
  {
    // A full box moves focus to the next box and validates without a dialog, so a wrong code is
    // only announced once the third box is full.
    if (this.codeTextBox1.Text.Length == 4)
    {
      this.codeTextBox2.Focus();
      this.codeTextBox2.SelectAll();
      this.ValidateCode(silent: true);
    }
    else if (this.codeValid)
    {
      this.UpdateFieldIndicators();
    }
  }

  private void codeTextBox2_TextChanged(object sender, EventArgs e)
  {
    if (this.codeTextBox2.Text.Length == 4)
    {
      this.codeTextBox3.Focus();
      this.codeTextBox3.SelectAll();
      this.ValidateCode(silent: true);
    }
    else if (this.codeValid)
    {
      this.UpdateFieldIndicators();
    }
  }

  private void codeTextBox3_TextChanged(object sender, EventArgs e)
  {
    if (this.codeTextBox3.Text.Length == 4)
    {
      // Only the last box validates with silent false, so a bad checksum shows the message dialog
      // here.
      this.ValidateCode(silent: false);
    }
    else if (this.codeValid)
    {
      this.UpdateFieldIndicators();
    }
  }

  /// <summary>
  /// Colors all three labels together, green for a matching checksum and red otherwise, and records
  /// the outcome in codeValid.
  /// </summary>
  private void SetCodeStatus(bool valid)
  {
    if (valid)
    {
      this.statusLabel1.BackColor = Color.Lime;
      this.statusLabel1.Visible = true;
      this.statusLabel2.BackColor = Color.Lime;
      this.statusLabel2.Visible = true;
      this.statusLabel3.BackColor = Color.Lime;
      this.statusLabel3.Visible = true;
      this.codeValid = true;
    }
    else
    {
      this.codeValid = false;
      this.statusLabel1.BackColor = Color.Red;
      this.statusLabel1.Visible = true;
      this.statusLabel2.BackColor = Color.Red;
      this.statusLabel2.Visible = true;
      this.statusLabel3.BackColor = Color.Red;
      this.statusLabel3.Visible = true;
    }
  }

  private void UpdateFieldIndicators()
  {
    // A box with 1 to 3 characters is marked red; an empty or full box hides its label, which the
    // silent ValidateCode below may turn back on for all three when every box is full.
    if (this.codeTextBox1.Text.Length != 0 && this.codeTextBox1.Text.Length != 4)
    {
      this.statusLabel1.BackColor = Color.Red;
      this.statusLabel1.Visible = true;
    }
    else
    {
      this.statusLabel1.Visible = false;
    }
    if (this.codeTextBox2.Text.Length != 0 && this.codeTextBox2.Text.Length != 4)
    {
      this.statusLabel2.BackColor = Color.Red;
      this.statusLabel2.Visible = true;
    }
    else
    {
      this.statusLabel2.Visible = false;
    }
    if (this.codeTextBox3.Text.Length != 0 && this.codeTextBox3.Text.Length != 4)
    {
      this.statusLabel3.BackColor = Color.Red;
      this.statusLabel3.Visible = true;
    }
    else
    {
      this.statusLabel3.Visible = false;
    }
    this.ValidateCode(silent: true);
  }

  private void codeTextBox1_Leave(object sender, EventArgs e)
  {
    this.UpdateFieldIndicators();
  }

  private void codeTextBox2_Leave(object sender, EventArgs e)
  {
    this.UpdateFieldIndicators();
  }

  private void codeTextBox3_Leave(object sender, EventArgs e)
  {
    this.UpdateFieldIndicators();
  }

  protected override void Dispose(bool disposing)
  {
    // components is only disposed when it was created; base.Dispose must still run in every case.
    if (disposing && this.components != null)
    {
      this.components.Dispose();
    }
    base.Dispose(disposing);
  }

  /// <summary>
  /// OK starts disabled until ValidateCode enables it. The SetChildIndex calls leave dashLabel2
  /// frontmost and the three status labels at the back, behind the text boxes.
  /// </summary>
  private void InitializeComponent()
  {
    System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(CodeEntryForm));
    this.promptLabel = new System.Windows.Forms.Label();
    this.okButton = new HoverLabelControl();
    this.cancelButton = new HoverLabelControl();
    this.auxiliaryButton = new HoverLabelControl();
    this.codeTextBox1 = new System.Windows.Forms.TextBox();
    this.codeTextBox2 = new System.Windows.Forms.TextBox();
    this.codeTextBox3 = new System.Windows.Forms.TextBox();
    this.dashLabel1 = new System.Windows.Forms.Label();
    this.dashLabel2 = new System.Windows.Forms.Label();
    this.statusLabel1 = new System.Windows.Forms.Label();
    this.statusLabel2 = new System.Windows.Forms.Label();
    this.statusLabel3 = new System.Windows.Forms.Label();
    base.SuspendLayout();
    this.promptLabel.Font = new System.Drawing.Font(StringTable.LookupString(1125034428), 24f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
    this.promptLabel.Location = new System.Drawing.Point(25, 169);
    this.promptLabel.Name = StringTable.LookupString(1125029941);
    this.promptLabel.Size = new System.Drawing.Size(750, 36);
    this.promptLabel.TabIndex = 7;
    this.promptLabel.Text = StringTable.LookupString(1125004965);
    this.promptLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
    this.okButton.BackColor = System.Drawing.Color.Transparent;
    this.okButton.BackgroundImage = (System.Drawing.Image)componentResourceManager.GetObject(StringTable.LookupString(1125052881));
    this.okButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
    this.okButton.Cursor = System.Windows.Forms.Cursors.Hand;
    this.okButton.Enabled = false;
    this.okButton.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
    this.okButton.SetTextColor(System.Drawing.Color.Black);
    this.okButton.ForeColor = System.Drawing.Color.Black;
    this.okButton.Location = new System.Drawing.Point(682, 492);
    this.okButton.Name = StringTable.LookupString(1125053980);
    this.okButton.Size = new System.Drawing.Size(75, 25);
    this.okButton.TabIndex = 5;
    this.okButton.TabStop = false;
    this.okButton.SetCaption(StringTable.LookupString(1125054062));
    this.okButton.Click += new System.EventHandler(this.okButton_Click);
    this.cancelButton.BackColor = System.Drawing.Color.Transparent;
    this.cancelButton.BackgroundImage = (System.Drawing.Image)componentResourceManager.GetObject(StringTable.LookupString(1125023779));
    this.cancelButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
    this.cancelButton.Cursor = System.Windows.Forms.Cursors.Hand;
    this.cancelButton.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
    this.cancelButton.SetTextColor(System.Drawing.Color.Black);
    this.cancelButton.ForeColor = System.Drawing.Color.Black;
    this.cancelButton.Location = new System.Drawing.Point(601, 492);
    this.cancelButton.Name = StringTable.LookupString(1125023805);
    this.cancelButton.Size = new System.Drawing.Size(75, 25);
    this.cancelButton.TabIndex = 6;
    this.cancelButton.TabStop = false;
    this.cancelButton.SetCaption(StringTable.LookupString(1125025634));
    this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
    this.auxiliaryButton.BackColor = System.Drawing.Color.Transparent;
    this.auxiliaryButton.BackgroundImage = (System.Drawing.Image)componentResourceManager.GetObject(StringTable.LookupString(1125004988));
    this.auxiliaryButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
    this.auxiliaryButton.Cursor = System.Windows.Forms.Cursors.Hand;
    this.auxiliaryButton.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)0);
    this.auxiliaryButton.SetTextColor(System.Drawing.Color.Black);
    this.auxiliaryButton.ForeColor = System.Drawing.Color.Black;
    this.auxiliaryButton.Location = new System.Drawing.Point(601, 492);
    this.auxiliaryButton.Name = StringTable.LookupString(1125004958);
    this.auxiliaryButton.Size = new System.Drawing.Size(75, 25);
    this.auxiliaryButton.TabIndex = 14;
    this.auxiliaryButton.SetCaption(StringTable.LookupString(1125005032));
    this.auxiliaryButton.Visible = false;
    this.auxiliaryButton.Click += new System.EventHandler(this.auxiliaryButton_Click);
    this.codeTextBox1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
    this.codeTextBox1.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 21.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
    this.codeTextBox1.Location = new System.Drawing.Point(181, 243);
    this.codeTextBox1.MaxLength = 4;
    this.codeTextBox1.Name = StringTable.LookupString(1125005045);
    this.codeTextBox1.Size = new System.Drawing.Size(117, 40);
    this.codeTextBox1.TabIndex = 0;
    this.codeTextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
    this.codeTextBox1.TextChanged += new System.EventHandler(this.codeTextBox1_TextChanged);
    this.codeTextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.codeTextBox_KeyDown);
    this.codeTextBox1.Leave += new System.EventHandler(this.codeTextBox1_Leave);
    this.codeTextBox2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
    this.codeTextBox2.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 21.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
    this.codeTextBox2.Location = new System.Drawing.Point(342, 243);
    this.codeTextBox2.MaxLength = 4;
    this.codeTextBox2.Name = StringTable.LookupString(1125004997);
    this.codeTextBox2.Size = new System.Drawing.Size(117, 40);
    this.codeTextBox2.TabIndex = 1;
    this.codeTextBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
    this.codeTextBox2.TextChanged += new System.EventHandler(this.codeTextBox2_TextChanged);
    this.codeTextBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.codeTextBox_KeyDown);
    this.codeTextBox2.Leave += new System.EventHandler(this.codeTextBox2_Leave);
    this.codeTextBox3.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
    this.codeTextBox3.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 21.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
    this.codeTextBox3.Location = new System.Drawing.Point(503, 244);
    this.codeTextBox3.MaxLength = 4;
    this.codeTextBox3.Name = StringTable.LookupString(1125005013);
    this.codeTextBox3.Size = new System.Drawing.Size(117, 40);
    this.codeTextBox3.TabIndex = 2;
    this.codeTextBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
    this.codeTextBox3.TextChanged += new System.EventHandler(this.codeTextBox3_TextChanged);
    this.codeTextBox3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.codeTextBox_KeyDown);
    this.codeTextBox3.Leave += new System.EventHandler(this.codeTextBox3_Leave);
    this.dashLabel1.AutoSize = true;
    this.dashLabel1.Font = new System.Drawing.Font(StringTable.LookupString(1125034428), 36f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
    this.dashLabel1.Location = new System.Drawing.Point(300, 233);
    this.dashLabel1.Name = StringTable.LookupString(1125004837);
    this.dashLabel1.Size = new System.Drawing.Size(40, 56);
    this.dashLabel1.TabIndex = 56;
    this.dashLabel1.Text = StringTable.LookupString(1125037608);
    this.dashLabel2.AutoSize = true;
    this.dashLabel2.Font = new System.Drawing.Font(StringTable.LookupString(1125034428), 36f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
    this.dashLabel2.Location = new System.Drawing.Point(461, 233);
    this.dashLabel2.Name = StringTable.LookupString(1125004852);
    this.dashLabel2.Size = new System.Drawing.Size(40, 56);
    this.dashLabel2.TabIndex = 57;
    this.dashLabel2.Text = StringTable.LookupString(1125037608);
    this.statusLabel1.BackColor = System.Drawing.Color.Red;
    this.statusLabel1.Location = new System.Drawing.Point(180, 242);
    this.statusLabel1.Name = StringTable.LookupString(1125004811);
    this.statusLabel1.Size = new System.Drawing.Size(119, 42);
    this.statusLabel1.TabIndex = 58;
    this.statusLabel1.Visible = false;
    this.statusLabel2.BackColor = System.Drawing.Color.Red;
    this.statusLabel2.Location = new System.Drawing.Point(341, 242);
    this.statusLabel2.Name = StringTable.LookupString(1125004827);
    this.statusLabel2.Size = new System.Drawing.Size(119, 42);
    this.statusLabel2.TabIndex = 59;
    this.statusLabel2.Visible = false;
    this.statusLabel3.BackColor = System.Drawing.Color.Red;
    this.statusLabel3.Location = new System.Drawing.Point(502, 243);
    this.statusLabel3.Name = StringTable.LookupString(1125004907);
    this.statusLabel3.Size = new System.Drawing.Size(119, 42);
    this.statusLabel3.TabIndex = 60;
    this.statusLabel3.Visible = false;
    this.BackgroundImage = (System.Drawing.Image)componentResourceManager.GetObject(StringTable.LookupString(1125026507));
    base.Controls.Add(this.dashLabel2);
    base.Controls.Add(this.cancelButton);
    base.Controls.Add(this.auxiliaryButton);
    base.Controls.Add(this.okButton);
    base.Controls.Add(this.promptLabel);
    base.Controls.Add(this.dashLabel1);
    base.Controls.Add(this.codeTextBox1);
    base.Controls.Add(this.codeTextBox3);
    base.Controls.Add(this.codeTextBox2);
    base.Controls.Add(this.statusLabel1);
    base.Controls.Add(this.statusLabel2);
    base.Controls.Add(this.statusLabel3);
    base.Name = StringTable.LookupString(1125004923);
    this.SetTitle(StringTable.LookupString(1125004869));
    base.Controls.SetChildIndex(this.statusLabel3, 0);
    base.Controls.SetChildIndex(this.statusLabel2, 0);
    base.Controls.SetChildIndex(this.statusLabel1, 0);
    base.Controls.SetChildIndex(this.codeTextBox2, 0);
    base.Controls.SetChildIndex(this.codeTextBox3, 0);
    base.Controls.SetChildIndex(this.codeTextBox1, 0);
    base.Controls.SetChildIndex(this.dashLabel1, 0);
    base.Controls.SetChildIndex(this.promptLabel, 0);
    base.Controls.SetChildIndex(this.okButton, 0);
    base.Controls.SetChildIndex(this.auxiliaryButton, 0);
    base.Controls.SetChildIndex(this.cancelButton, 0);
    base.Controls.SetChildIndex(this.dashLabel2, 0);
    base.ResumeLayout(false);
    base.PerformLayout();
  }
}
