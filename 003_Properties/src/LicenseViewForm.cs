/*
 * Shows the change log from ChangeLog.rtf in a rich text box and offers one button; pressing it
 * raises a navigation result toward the previous context. The file is read once in the
 * constructor, and navigation handlers are kept in a delegate field updated with compare-and-swap
 * loops.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using SPiComms;

public sealed class LicenseViewForm : BaseForm
{
    LoadCompletedHandler onNext;
    SolidBrush drawBrush = new SolidBrush(Color.Black);

    private System.ComponentModel.IContainer components;
    private HoverLabelControl nextButton;
    private System.Windows.Forms.RichTextBox richTextBox1;

    public LicenseViewForm(Context fromPage, Context to, Context back)
        : base(fromPage, to, back)
    {
        InitializeComponent();
        ApplyDynamicStyling();
        RefreshTextStrings();
        ApplyFonts();

        // Relative path, so it is resolved against the process's current working directory, not
        // the executable's folder.
        string changeLogPath = "ChangeLog.rtf";
        if (File.Exists(changeLogPath))
        {
            try
            {
                using (StreamReader sr = File.OpenText(changeLogPath))
                {
                    // Assigning Rtf parses the content; invalid RTF throws, and the catch shows
                    // the exception text in the box instead.
                    richTextBox1.Rtf = sr.ReadToEnd();
                }
            }
            catch (Exception exc)
            {
                richTextBox1.Text = exc.ToString();
            }
        }
        else
        {
            richTextBox1.Text = Localizer.Localize("(No change log found)", MainForm.resourceManager, MainForm.cultureInfo);
        }

    }

    /// <summary>
    /// Compare-and-swap retry. Combine builds the new list from the value read, and CompareExchange
    /// installs it only if no other thread changed the field first; otherwise the loop repeats with
    /// the newer value.
    /// </summary>
    public void AddNavigationHandler(LoadCompletedHandler del)
    {
        LoadCompletedHandler hold = onNext;
        LoadCompletedHandler assume;
        do
        {
            assume = hold;
            LoadCompletedHandler newValue = (LoadCompletedHandler)Delegate.Combine(assume, del);
            hold = System.Threading.Interlocked.CompareExchange(ref onNext, newValue, assume);
        } while (hold != assume);
    }

    /// <summary>
    /// Mirror of the add loop using Delegate.Remove; removing the last handler leaves the field
    /// null.
    /// </summary>
    public void RemoveNavigationHandler(LoadCompletedHandler del)
    {
        LoadCompletedHandler hold = onNext;
        LoadCompletedHandler assume;
        do
        {
            assume = hold;
            LoadCompletedHandler newValue = (LoadCompletedHandler)Delegate.Remove(assume, del);
            hold = System.Threading.Interlocked.CompareExchange(ref onNext, newValue, assume);
        } while (hold != assume);
    }

    private void ApplyDynamicStyling()
    {
        ApplyBaseTheme();
        nextButton.BackgroundImage = LocalizedResources.GetButtonImage();

        nextButton.SetTextColor(System.Drawing.Color.FromName(LocalizedResources.GetButtonTextColor()));
    }

    private void RefreshTextStrings()
    {
        SetTitle(Localizer.Localize(StringTable.LookupString(1125028619), MainForm.resourceManager, MainForm.cultureInfo));

        nextButton.SetCaption(Localizer.Localize("Done", MainForm.resourceManager, MainForm.cultureInfo));
    }

    private void ApplyFonts()
    {
        nextButton.SetTextFont(LocalizedResources.GetButtonFont());
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }

    /// <summary>
    /// Sends a FlaggedPair carrying the previous context as the target and true, so Done returns to
    /// the previous context. Any exception from a handler is swallowed.
    /// </summary>
    public override void RaiseCompleted()
    {
        try
        {
            if (onNext != null)
            {
                onNext(this, new FlaggedPair(GetCurrentContext(), GetPreviousContext(), true));
            }
        }
        catch
        {
        }
    }

    private void nextButton_Click(object sender, EventArgs e)
    {
        RaiseCompleted();
    }

    /// <summary>
    /// Opens the clicked link text with its default handler through Process.Start.
    /// </summary>
    private void richTextBox1_LinkClicked(object sender, LinkClickedEventArgs e)
    {
        System.Diagnostics.Process.Start(e.LinkText);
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseViewForm));
        this.nextButton = new HoverLabelControl();
        this.richTextBox1 = new System.Windows.Forms.RichTextBox();
        this.SuspendLayout();
        // 
        // nextButton
        // 
        this.nextButton.BackColor = System.Drawing.Color.Transparent;
        this.nextButton.BackgroundImage = (System.Drawing.Image)resources.GetObject(StringTable.LookupString(1125028722));
        this.nextButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.nextButton.Cursor = System.Windows.Forms.Cursors.Hand;
        this.nextButton.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
        this.nextButton.SetTextColor(System.Drawing.Color.White);
        this.nextButton.ForeColor = System.Drawing.Color.White;
        this.nextButton.Location = new System.Drawing.Point(682, 492);
        this.nextButton.Name = StringTable.LookupString(1125028690);
        this.nextButton.Size = new System.Drawing.Size(75, 25);
        this.nextButton.TabIndex = 5;
        this.nextButton.SetCaption(StringTable.LookupString(1125028514));
        this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
        // 
        // richTextBox1
        // 
        this.richTextBox1.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
        this.richTextBox1.Location = new System.Drawing.Point(33, 75);
        this.richTextBox1.Name = StringTable.LookupString(1125028525);
        this.richTextBox1.Size = new System.Drawing.Size(724, 400);
        this.richTextBox1.TabIndex = 7;
        this.richTextBox1.Text = string.Empty;
        this.richTextBox1.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.richTextBox1_LinkClicked);
        // 
        // LicenseViewForm
        // 
        this.Controls.Add(this.richTextBox1);
        this.Controls.Add(this.nextButton);
        this.Name = StringTable.LookupString(1125028480);
        SetTitle(StringTable.LookupString(1125028511));
        this.Controls.SetChildIndex(this.nextButton, 0);
        this.Controls.SetChildIndex(this.richTextBox1, 0);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
