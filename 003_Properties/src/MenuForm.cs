using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The menu of the tasks the home screen names no entry for. Each entry opens the first screen of
/// its task: the device tasks start at their sign-in screen, and the firmware and download tasks
/// come back here when their connect message is left. Back returns home.
/// </summary>
public sealed class MenuForm : BaseForm
{
    private System.ComponentModel.IContainer components;
    private HoverLabelControl backButton;
    private Label[] entries;

    /// <summary>
    /// The entries, in the order they are shown: the text key of each and the screen it opens. The
    /// first six fill the left column and the rest the right one.
    /// </summary>
    private static readonly string[] entryKeys = { "Configure device", "Update firmware", "Enter code", "Download data", "Unlock device", "Job log", "Register device", "Report details", "Tools", "Options", "About" };
    private static readonly Context[] entryContexts = { Context.Login, Context.FirmwareLogin, Context.CodeLogin, Context.DownloadLogin, Context.UnlockLogin, Context.JobLogin, Context.RegistrationMessage, Context.ReportDetails, Context.ToolsMessage, Context.Options, Context.About };
    private static readonly int[] rowTops = { 125, 169, 214, 262, 309, 353 };

    public MenuForm(Context current, Context next, Context previous) : base(current, next, previous)
    {
        InitializeComponent();
        ApplySkin();
        ApplyLanguage();
        ApplyFonts();
    }

    private void ApplySkin()
    {
        ApplyBaseTheme();
        backButton.BackgroundImage = LocalizedResources.GetButtonImage();
        backButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
        foreach (Label entry in entries)
        {
            entry.ForeColor = Color.FromName(LocalizedResources.GetMenuColor());
        }
    }

    private void ApplyLanguage()
    {
        SetTitle(Localizer.Localize("Menu", MainForm.resourceManager, MainForm.cultureInfo));
        backButton.SetCaption(Localizer.Localize("Back", MainForm.resourceManager, MainForm.cultureInfo));
        for (int i = 0; i < entries.Length; i++)
        {
            entries[i].Text = Localizer.Localize(entryKeys[i], MainForm.resourceManager, MainForm.cultureInfo);
        }
    }

    private void ApplyFonts()
    {
        backButton.SetTextFont(LocalizedResources.GetButtonFont());
        foreach (Label entry in entries)
        {
            entry.Font = LocalizedResources.GetMenuFont();
        }
    }

    /// <summary>
    /// The entry's Tag holds the screen it opens.
    /// </summary>
    private void entry_Click(object sender, EventArgs e)
    {
        RaiseNavigate((Context)((Label)sender).Tag);
    }

    private void entry_MouseEnter(object sender, EventArgs e)
    {
        ((Label)sender).ForeColor = Color.FromName(LocalizedResources.GetMenuHoverColor());
    }

    private void entry_MouseLeave(object sender, EventArgs e)
    {
        ((Label)sender).ForeColor = Color.FromName(LocalizedResources.GetMenuColor());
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
        this.backButton = new HoverLabelControl();
        this.entries = new Label[entryKeys.Length];
        this.SuspendLayout();
        // 
        // entries
        // 
        for (int i = 0; i < entryKeys.Length; i++)
        {
            Label entry = new Label();
            entry.AutoSize = true;
            entry.BackColor = Color.Transparent;
            entry.Cursor = Cursors.Hand;
            entry.Location = new Point(i < rowTops.Length ? 89 : 449, rowTops[i % rowTops.Length]);
            entry.Name = "entry" + i.ToString();
            entry.TabIndex = i;
            entry.Tag = entryContexts[i];
            entry.Text = entryKeys[i];
            entry.Click += new EventHandler(this.entry_Click);
            entry.MouseEnter += new EventHandler(this.entry_MouseEnter);
            entry.MouseLeave += new EventHandler(this.entry_MouseLeave);
            this.entries[i] = entry;
            this.Controls.Add(entry);
        }
        // 
        // backButton
        // 
        this.backButton.BackColor = Color.Transparent;
        this.backButton.BackgroundImageLayout = ImageLayout.Stretch;
        this.backButton.Cursor = Cursors.Hand;
        this.backButton.Location = new Point(682, 492);
        this.backButton.Name = "backButton";
        this.backButton.Size = new Size(75, 25);
        this.backButton.TabIndex = entryKeys.Length;
        this.backButton.SetCaption("Back");
        this.backButton.Click += new EventHandler(this.backButton_Click);
        // 
        // MenuForm
        // 
        this.Controls.Add(this.backButton);
        this.Name = "MenuForm";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
