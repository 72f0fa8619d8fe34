/*
 * Shows a notice page for an RMA code with a single Next button. The mode flag picks one of two
 * text sets for the three labels, and the RMA code is placed into the code label. Next raises the
 * base completed result. The memory manager passed in is only stored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SPiComms;

public sealed class NoticeForm : BaseForm
{
    SPiComms.MemoryManagement mm;
    String rmaCode;
    bool onlyRMAMode;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label selectProceduresLabel;
    private HoverLabelControl nextButton;
    private System.Windows.Forms.Label cartPickLabel;
    private System.Windows.Forms.Label rmaCodeLabel;

    /// <summary>
    /// Equivalent to the second constructor with inOnlyRMAMode false. rmaCode and onlyRMAMode must
    /// be set before RefreshTextStrings, which reads both.
    /// </summary>
    public NoticeForm(Context fromPage, Context to, Context back, ref SPiComms.MemoryManagement refmm, String inRMACode)
        : base(fromPage, to, back)
    {
        InitializeComponent();
        ApplyDynamicStyling();
        rmaCode = inRMACode;
        onlyRMAMode = false;
        RefreshTextStrings();

        // The ref parameter is only read. The field holds the same object reference, and
        // reassigning mm later does not change the caller's variable.
        mm = refmm;
    }

    public NoticeForm(Context fromPage, Context to, Context back, ref SPiComms.MemoryManagement refmm, String inRMACode, bool inOnlyRMAMode)
        : base(fromPage, to, back)
    {
        InitializeComponent();
        ApplyDynamicStyling();
        rmaCode = inRMACode;
        onlyRMAMode = inOnlyRMAMode;
        RefreshTextStrings();

        mm = refmm;
    }

    private void ApplyDynamicStyling()
    {
        ApplyBaseTheme();
        this.BackgroundImage = LocalizedResources.GetImage04();

        nextButton.BackgroundImage = LocalizedResources.GetButtonImage();
        nextButton.SetTextColor(System.Drawing.Color.FromName(LocalizedResources.GetButtonTextColor()));

        rmaCodeLabel.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        selectProceduresLabel.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        cartPickLabel.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
    }


    /// <summary>
    /// onlyRMAMode chooses between two StringTable sets for the three labels; the Next caption and
    /// the title are the same in both modes.
    /// </summary>
    private void RefreshTextStrings()
    {
        if (onlyRMAMode)
        {
            selectProceduresLabel.Text = Localizer.Localize(StringTable.LookupString(1125006912), MainForm.resourceManager, MainForm.cultureInfo);
            cartPickLabel.Text = Localizer.Localize(StringTable.LookupString(1125006757), MainForm.resourceManager, MainForm.cultureInfo);
            // The localized template and rmaCode go to the three-argument Localize overload with a
            // second StringTable string, which both modes share.
            rmaCodeLabel.Text = Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125006729), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), rmaCode);
        }
        else
        {
            selectProceduresLabel.Text = Localizer.Localize(StringTable.LookupString(1125006825), MainForm.resourceManager, MainForm.cultureInfo);
            cartPickLabel.Text = Localizer.Localize(StringTable.LookupString(1125006792), MainForm.resourceManager, MainForm.cultureInfo);
            rmaCodeLabel.Text = Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125006638), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), rmaCode);
        }

        nextButton.SetCaption(Localizer.Localize("NEXT", MainForm.resourceManager, MainForm.cultureInfo));
        SetTitle(Localizer.Localize(StringTable.LookupString(1125006600), MainForm.resourceManager, MainForm.cultureInfo));
    }

    /// <summary>
    /// Calls the base RaiseCompleted; this class registers no result handler of its own.
    /// </summary>
    private void nextButtonPressed(object sender, EventArgs e)
    {
        RaiseCompleted();
    }

    #region Dispose
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NoticeForm));
        this.selectProceduresLabel = new System.Windows.Forms.Label();
        this.nextButton = new HoverLabelControl();
        this.cartPickLabel = new System.Windows.Forms.Label();
        this.rmaCodeLabel = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // selectProceduresLabel
        // 
        this.selectProceduresLabel.AutoSize = true;
        this.selectProceduresLabel.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
        this.selectProceduresLabel.Location = new System.Drawing.Point(43, 95);
        this.selectProceduresLabel.Name = StringTable.LookupString(1125029941);
        this.selectProceduresLabel.Size = new System.Drawing.Size(406, 25);
        this.selectProceduresLabel.TabIndex = 2;
        this.selectProceduresLabel.Text = StringTable.LookupString(1125006688);
        // 
        // nextButton
        // 
        this.nextButton.BackColor = System.Drawing.Color.Transparent;
        this.nextButton.BackgroundImage = (System.Drawing.Image)resources.GetObject(StringTable.LookupString(1125052881));
        this.nextButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.nextButton.Cursor = System.Windows.Forms.Cursors.Hand;
        this.nextButton.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
        this.nextButton.SetTextColor(System.Drawing.Color.Black);
        this.nextButton.ForeColor = System.Drawing.Color.White;
        this.nextButton.Location = new System.Drawing.Point(682, 492);
        this.nextButton.Name = StringTable.LookupString(1125053980);
        this.nextButton.Size = new System.Drawing.Size(75, 25);
        this.nextButton.TabIndex = 3;
        this.nextButton.SetCaption(StringTable.LookupString(1125054062));
        this.nextButton.Click += new System.EventHandler(this.nextButtonPressed);
        // 
        // cartPickLabel
        // 
        this.cartPickLabel.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
        this.cartPickLabel.Location = new System.Drawing.Point(11, 477);
        this.cartPickLabel.Name = StringTable.LookupString(1125007034);
        this.cartPickLabel.Size = new System.Drawing.Size(655, 63);
        this.cartPickLabel.TabIndex = 4;
        this.cartPickLabel.Text = StringTable.LookupString(1125006995);
        // 
        // rmaCodeLabel
        // 
        this.rmaCodeLabel.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
        this.rmaCodeLabel.Location = new System.Drawing.Point(444, 325);
        this.rmaCodeLabel.Name = StringTable.LookupString(1125007041);
        this.rmaCodeLabel.Size = new System.Drawing.Size(330, 134);
        this.rmaCodeLabel.TabIndex = 5;
        this.rmaCodeLabel.Text = StringTable.LookupString(1125007066);
        // 
        // NoticeForm
        // 
        this.BackgroundImage = (System.Drawing.Image)resources.GetObject(StringTable.LookupString(1125026507));
        this.Controls.Add(this.rmaCodeLabel);
        this.Controls.Add(this.cartPickLabel);
        this.Controls.Add(this.nextButton);
        this.Controls.Add(this.selectProceduresLabel);
        this.Name = StringTable.LookupString(1125006679);
        SetTitle(StringTable.LookupString(1125006957));
        this.Controls.SetChildIndex(this.selectProceduresLabel, 0);
        this.Controls.SetChildIndex(this.nextButton, 0);
        this.Controls.SetChildIndex(this.cartPickLabel, 0);
        this.Controls.SetChildIndex(this.rmaCodeLabel, 0);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
