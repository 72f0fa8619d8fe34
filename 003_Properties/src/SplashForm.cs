/*
 * A small fixed-border splash window that shows a stretched picture under a caption. It is hidden
 * from the taskbar and has no maximize box. Callers set its image and caption after construction.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class SplashForm : Form
{
    private IContainer components;
    private PictureBox pictureBox;

    public SplashForm()
    {
        this.InitializeComponent();
        // Runs after InitializeComponent, so this icon replaces the one loaded from the form's
        // resources.
        this.Icon = LocalizedResources.GetAppIcon();
    }

    private void SplashForm_Load(object sender, EventArgs e)
    {
    }

    public void SetImage(Image image)
    {
        this.pictureBox.Image = image;
    }

    public void SetTitle(string title)
    {
        this.Text = title;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// The picture box is 256x128 inside a 281x156 client area and stretches any image to fill that
    /// box.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (SplashForm));
        this.pictureBox = new PictureBox();
        ((ISupportInitialize) this.pictureBox).BeginInit();
        SuspendLayout();
        this.pictureBox.BackColor = Color.Transparent;
        this.pictureBox.Location = new Point(11, 12);
        this.pictureBox.Name = StringTable.LookupString(1125027292);
        this.pictureBox.Size = new Size(256, 128);
        this.pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
        this.pictureBox.TabIndex = 0;
        this.pictureBox.TabStop = false;
        this.AutoScaleMode = AutoScaleMode.None;
        this.BackColor = Color.White;
        this.ClientSize = new Size(281, 156);
        this.Controls.Add(this.pictureBox);
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.Icon = (Icon) componentResourceManager.GetObject(StringTable.LookupString(1125027122));
        this.MaximizeBox = false;
        this.Name = StringTable.LookupString(1125027073);
        this.ShowInTaskbar = false;
        this.Text = StringTable.LookupString(1125027095);
        Load += SplashForm_Load;
        ((ISupportInitialize) this.pictureBox).EndInit();
        ResumeLayout(false);
    }
}
