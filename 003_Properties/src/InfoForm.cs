/*
 * Shows one information screen of localized note lines, three step markers and a bottom button,
 * built on BaseForm with the current, next and previous contexts. The constructor lays out the
 * controls and styles the button, then replaces the designer text with localized strings. Clicking
 * the button raises completion.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#pragma warning disable

public sealed class InfoForm : BaseForm {
    private IContainer components;

    private Label lbNote;
    private Label lbNote1;
    private Label lbNote2;
    private Label lbStep1;
    private Label lbNote3;
    private Label lbStep2;
    private Label lbNote4;
    private Label lbStep3;
    private HoverLabelControl btnBottom;
    private Label lbNote5;

    /// <summary>
    /// InitializeComponent must run first, because the theme, font and text steps below use the
    /// label and button fields it creates.
    /// </summary>
    public InfoForm(Context current, Context next, Context previous) : base(current, next, previous) {
        InitializeComponent();
        ApplyTheme();
        ApplyFonts();
        // Each string is looked up by key, then localized with the main form's resource manager
        // and culture. The step labels are skipped and keep their designer text.
        lbNote.Text = Localizer.Localize(StringTable.LookupString(1125054719), MainForm.resourceManager, MainForm.cultureInfo);
        lbNote1.Text = Localizer.Localize(StringTable.LookupString(1125054497), MainForm.resourceManager, MainForm.cultureInfo);
        lbNote2.Text = Localizer.Localize(StringTable.LookupString(1125054470), MainForm.resourceManager, MainForm.cultureInfo);
        lbNote3.Text = Localizer.Localize(StringTable.LookupString(1125054571), MainForm.resourceManager, MainForm.cultureInfo);
        lbNote4.Text = Localizer.Localize(StringTable.LookupString(1125054536), MainForm.resourceManager, MainForm.cultureInfo);
        btnBottom.SetCaption(Localizer.Localize(StringTable.LookupString(1125054381), MainForm.resourceManager, MainForm.cultureInfo));
        lbNote5.Text = Localizer.Localize(StringTable.LookupString(1125054396), MainForm.resourceManager, MainForm.cultureInfo);
        SetTitle(Localizer.Localize(StringTable.LookupString(1125054432), MainForm.resourceManager, MainForm.cultureInfo));
        SetHeader(true);
    }

    /// <summary>
    /// Base styling is applied before the button overrides. The text color is resolved from a color
    /// name.
    /// </summary>
    public void ApplyTheme() {
        ApplyBaseTheme();
        btnBottom.BackgroundImage = LocalizedResources.GetButtonImage();
        btnBottom.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
    }

    public void ApplyFonts() {
        btnBottom.SetTextFont(LocalizedResources.GetButtonFont());
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    public override void OnLoad() {
        base.OnLoad();
    }

    private void btnBottom_Click(object sender, System.EventArgs e) {
        RaiseCompleted();
    }

    /// <summary>
    /// Except for the step labels, the texts and title set here are overwritten by the constructor.
    /// Each SetChildIndex(…, 0) brings a control to the front, so lbNote5, moved last, ends up on
    /// top.
    /// </summary>
    private void InitializeComponent() {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoForm));
        this.lbNote = new System.Windows.Forms.Label();
        this.lbNote1 = new System.Windows.Forms.Label();
        this.lbNote2 = new System.Windows.Forms.Label();
        this.lbStep1 = new System.Windows.Forms.Label();
        this.lbNote3 = new System.Windows.Forms.Label();
        this.lbStep2 = new System.Windows.Forms.Label();
        this.lbNote4 = new System.Windows.Forms.Label();
        this.lbStep3 = new System.Windows.Forms.Label();
        this.btnBottom = new HoverLabelControl();
        this.lbNote5 = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // lbNote
        // 
        this.lbNote.AutoSize = true;
        this.lbNote.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lbNote.Location = new System.Drawing.Point(110, 92);
        this.lbNote.Name = StringTable.LookupString(1125024425);
        this.lbNote.Size = new System.Drawing.Size(522, 25);
        this.lbNote.TabIndex = 3;
        this.lbNote.Text = StringTable.LookupString(1125054456);
        // 
        // lbNote1
        // 
        this.lbNote1.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lbNote1.Location = new System.Drawing.Point(17, 149);
        this.lbNote1.Name = StringTable.LookupString(1125031679);
        this.lbNote1.Size = new System.Drawing.Size(773, 24);
        this.lbNote1.TabIndex = 4;
        this.lbNote1.Text = StringTable.LookupString(1125054264);
        // 
        // lbNote2
        // 
        this.lbNote2.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lbNote2.Location = new System.Drawing.Point(53, 185);
        this.lbNote2.Name = StringTable.LookupString(1125031473);
        this.lbNote2.Size = new System.Drawing.Size(747, 24);
        this.lbNote2.TabIndex = 5;
        this.lbNote2.Text = StringTable.LookupString(1125054275);
        // 
        // lbStep1
        // 
        this.lbStep1.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lbStep1.Location = new System.Drawing.Point(26, 181);
        this.lbStep1.Name = StringTable.LookupString(1125054083);
        this.lbStep1.Size = new System.Drawing.Size(23, 24);
        this.lbStep1.TabIndex = 6;
        this.lbStep1.Text = StringTable.LookupString(1125055838);
        // 
        // lbNote3
        // 
        this.lbNote3.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lbNote3.Location = new System.Drawing.Point(53, 209);
        this.lbNote3.Name = StringTable.LookupString(1125054094);
        this.lbNote3.Size = new System.Drawing.Size(747, 24);
        this.lbNote3.TabIndex = 7;
        this.lbNote3.Text = StringTable.LookupString(1125054105);
        // 
        // lbStep2
        // 
        this.lbStep2.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lbStep2.Location = new System.Drawing.Point(26, 205);
        this.lbStep2.Name = StringTable.LookupString(1125054207);
        this.lbStep2.Size = new System.Drawing.Size(23, 24);
        this.lbStep2.TabIndex = 8;
        this.lbStep2.Text = StringTable.LookupString(1125055838);
        // 
        // lbNote4
        // 
        this.lbNote4.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lbNote4.Location = new System.Drawing.Point(53, 233);
        this.lbNote4.Name = StringTable.LookupString(1125054154);
        this.lbNote4.Size = new System.Drawing.Size(747, 24);
        this.lbNote4.TabIndex = 9;
        this.lbNote4.Text = StringTable.LookupString(1125054165);
        // 
        // lbStep3
        // 
        this.lbStep3.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 26F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lbStep3.Location = new System.Drawing.Point(26, 229);
        this.lbStep3.Name = StringTable.LookupString(1125053969);
        this.lbStep3.Size = new System.Drawing.Size(23, 24);
        this.lbStep3.TabIndex = 10;
        this.lbStep3.Text = StringTable.LookupString(1125055838);
        // 
        // btnBottom
        // 
        this.btnBottom.Location = new System.Drawing.Point(682, 492);
        this.btnBottom.Name = StringTable.LookupString(1125053980);
        this.btnBottom.Size = new System.Drawing.Size(75, 25);
        this.btnBottom.TabIndex = 11;
        this.btnBottom.SetCaption(StringTable.LookupString(1125054062));
        this.btnBottom.Click += new System.EventHandler(this.btnBottom_Click);
        // 
        // lbNote5
        // 
        this.lbNote5.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 20F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.lbNote5.Location = new System.Drawing.Point(27, 465);
        this.lbNote5.Name = StringTable.LookupString(1125054075);
        this.lbNote5.Size = new System.Drawing.Size(773, 24);
        this.lbNote5.TabIndex = 12;
        this.lbNote5.Text = StringTable.LookupString(1125054022);
        // 
        // InfoForm
        // 
        this.Controls.Add(this.lbNote5);
        this.Controls.Add(this.btnBottom);
        this.Controls.Add(this.lbNote4);
        this.Controls.Add(this.lbStep3);
        this.Controls.Add(this.lbNote3);
        this.Controls.Add(this.lbStep2);
        this.Controls.Add(this.lbNote2);
        this.Controls.Add(this.lbStep1);
        this.Controls.Add(this.lbNote1);
        this.Controls.Add(this.lbNote);
        this.Name = StringTable.LookupString(1125053837);
        this.SetTitle(StringTable.LookupString(1125053931));
        this.Controls.SetChildIndex(this.lbNote, 0);
        this.Controls.SetChildIndex(this.lbNote1, 0);
        this.Controls.SetChildIndex(this.lbStep1, 0);
        this.Controls.SetChildIndex(this.lbNote2, 0);
        this.Controls.SetChildIndex(this.lbStep2, 0);
        this.Controls.SetChildIndex(this.lbNote3, 0);
        this.Controls.SetChildIndex(this.lbStep3, 0);
        this.Controls.SetChildIndex(this.lbNote4, 0);
        this.Controls.SetChildIndex(this.btnBottom, 0);
        this.Controls.SetChildIndex(this.lbNote5, 0);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion
}
