/*
 * A clickable caption control: a label over a stretched background image. The label's text color
 * switches to a hover color while the pointer is over the control or the label, and back to the
 * normal color when it leaves. Styling comes from LocalizedResources both in InitializeComponent
 * and again in the constructor. Clicks on the inner label are raised as the control's own Click
 * event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Makes Click the event the forms designer opens when the control is double-clicked.
/// </summary>
[DefaultEvent("Click")]
public sealed class HoverLabelControl : UserControl
{
    private IContainer components=null;
    private Label captionLabel=null;

    public HoverLabelControl()
    {
        // Must run first so captionLabel exists before the setters below use it.
        InitializeComponent();

        //输出控件基础式样
        this.BackgroundImage = LocalizedResources.GetButtonImage();
        SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
        this.Font = LocalizedResources.GetButtonFont();
    }

    //控件的文本
    /* 
    ◆以后统一使用此方法来设置
    输入参数：控件文本(string)
    输出参数：无
    */
    public string GetCaption() { return this.captionLabel.Text; }
    /// <summary>
    /// Recenters because AutoSize resizes the label to fit the new text. For example, a 75-pixel
    /// control and a 38-pixel label give a left edge of floor(37 / 2.1) = 17.
    /// </summary>
    public void SetCaption(string caption) { this.captionLabel.Text = caption; CenterCaption(); }

    //内部文本式样
    //◆文本色
    public Color GetTextColor() { return this.captionLabel.ForeColor; }
    public void SetTextColor(Color color) { this.captionLabel.ForeColor = color; }
    //◆字体设置
    public Font GetTextFont() { return this.captionLabel.Font; }
    public void SetTextFont(Font font) { this.captionLabel.Font = font; }
    
    //内部方法
    private void CenterCaption() { this.captionLabel.Left = (Int32)(Math.Floor(((this.Width - this.captionLabel.Size.Width) / 2.1f))); }

    //控件事件
    private void OnControlPaint(Object sender, PaintEventArgs e) { }
    /// <summary>
    /// Without this forwarding, clicks landing on the label would not raise the control's Click.
    /// </summary>
    private void OnLabelClick(Object sender, EventArgs e) { OnClick(e); }

    /// <summary>
    /// The label has its own enter and leave handlers because moving from the control onto the
    /// child label raises MouseLeave on the control. Without them the color would reset while the
    /// pointer is still over the caption.
    /// </summary>
    private void OnLabelMouseEnter(Object sender, EventArgs e) { this.captionLabel.ForeColor = Color.FromName(LocalizedResources.GetButtonHoverColor()); }
    private void OnControlMouseEnter(Object sender, EventArgs e) { this.captionLabel.ForeColor = Color.FromName(LocalizedResources.GetButtonHoverColor()); }
    private void OnControlMouseLeave(Object sender, EventArgs e) { this.captionLabel.ForeColor = Color.FromName(LocalizedResources.GetButtonTextColor()); }
    private void OnLabelMouseLeave(Object sender, EventArgs e) { this.captionLabel.ForeColor = Color.FromName(LocalizedResources.GetButtonTextColor()); }

    /// <summary>
    /// Keeps the caption centered whenever the control's size changes.
    /// </summary>
    private void OnControlResize(Object sender, EventArgs e) { CenterCaption(); }

    //基础方法
    protected override void Dispose(Boolean disposing) { if ((disposing == true) && (components != null)) { components.Dispose(); } base.Dispose(disposing); }

    //控件绑定
    private void InitializeComponent()
    {
        this.captionLabel = new Label();

        SuspendLayout();

        //控件设置
        captionLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
        captionLabel.AutoSize = true;
        captionLabel.Font = new Font(StringTable.LookupString(1125034125), 11f, FontStyle.Regular, GraphicsUnit.Pixel, ((Byte)(0)));
        captionLabel.ForeColor = Color.White;
        captionLabel.Location = new Point(19, 5);
        captionLabel.Name = StringTable.LookupString(1125034218);
        captionLabel.Size = new Size(38, 13);
        captionLabel.TabIndex = 0;
        captionLabel.Text = StringTable.LookupString(1125034235);
        captionLabel.MouseLeave += new EventHandler(OnLabelMouseLeave);
        captionLabel.Click += new EventHandler(OnLabelClick);
        captionLabel.MouseEnter += new EventHandler(OnLabelMouseEnter);
        AutoScaleMode = AutoScaleMode.None;
        BackColor = Color.Transparent;
        BackgroundImage = LocalizedResources.GetButtonImage();
        ForeColor = Color.FromName(LocalizedResources.GetButtonTextColor());
        BackgroundImageLayout = ImageLayout.Stretch;
        Controls.Add(this.captionLabel);
        Cursor = Cursors.Hand;
        DoubleBuffered = true;
        Font = new Font(StringTable.LookupString(1125034125), 8f, FontStyle.Regular, GraphicsUnit.Pixel, ((Byte)(0)));
        Name = StringTable.LookupString(1125034235);
        Size = new Size(75, 25);
        MouseLeave += new EventHandler(OnControlMouseLeave);
        Paint += new PaintEventHandler(OnControlPaint);
        Resize += new EventHandler(OnControlResize);
        MouseEnter += new EventHandler(OnControlMouseEnter);

        ResumeLayout(false);
        PerformLayout();
    }

}
