using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The base of every screen that MainForm shows below its banner. A screen is created with its own
/// context, the context it leads to on success (next) and the one it goes back to. It raises
/// PageRendered with a BaseRecord, or its own event, and MainForm then draws the record's
/// controlToLoad.
/// </summary>
public class BaseForm : UserControl
{
	private Context currentContext;

	private Context nextContext;

	private Context previousContext;

	private bool navigationEnabled = true;

	private bool cancelled;

	private PageRenderedHandler pageRendered;

	private Label titleLabel;

	public BaseForm()
	{
		this.titleLabel = new Label();
		this.SuspendLayout();
		this.titleLabel.BackColor = Color.Transparent;
		this.titleLabel.Location = new Point(30, 15);
		this.titleLabel.Size = new Size(740, 40);
		this.titleLabel.TextAlign = ContentAlignment.MiddleLeft;
		this.AutoScaleMode = AutoScaleMode.None;
		this.BackColor = Color.White;
		this.Size = new Size(800, 540);
		this.Controls.Add(this.titleLabel);
		this.ResumeLayout(false);
	}

	public BaseForm(Context current, Context next, Context previous) : this()
	{
		this.currentContext = current;
		this.nextContext = next;
		this.previousContext = previous;
	}

	/// <summary>
	/// MainForm calls this once the screen is placed, before OnLoad: the screen comes in front of
	/// MainForm's busy overlay, which MainForm brings back in front when it shows it.
	/// </summary>
	public virtual void Initialise()
	{
		this.BringToFront();
	}

	/// <summary>
	/// MainForm calls this when the screen is shown; screens start their work here.
	/// </summary>
	public virtual void OnLoad()
	{
	}

	public virtual void UserHasLeftProcessScreen()
	{
	}

	/// <summary>
	/// A screen that works with the device turns navigation off while it is shown, and closing the
	/// program then asks about the device.
	/// </summary>
	public bool IsConnected()
	{
		return !this.navigationEnabled;
	}

	public void SetNavigationEnabled(bool enabled)
	{
		this.navigationEnabled = enabled;
	}

	public void SetCancelled(bool cancelled)
	{
		this.cancelled = cancelled;
	}

	public void AddPageRenderedHandler(PageRenderedHandler handler)
	{
		this.pageRendered = (PageRenderedHandler)Delegate.Combine(this.pageRendered, handler);
	}

	/// <summary>
	/// Leads to the next context. Screens with an event of their own raise it instead.
	/// </summary>
	public virtual void RaiseCompleted()
	{
		this.RaiseNavigate(this.nextContext);
	}

	/// <summary>
	/// Goes back to the previous context. Screens with an event of their own raise it instead.
	/// </summary>
	public virtual void RaiseFailed()
	{
		this.RaiseNavigate(this.previousContext);
	}

	public virtual void RaiseNavigate(Context context)
	{
		if (this.pageRendered != null)
		{
			this.pageRendered(this, new BaseRecord(this.currentContext, context));
		}
	}

	public Context GetCurrentContext()
	{
		return this.currentContext;
	}

	public Context GetNextContext()
	{
		return this.nextContext;
	}

	public Context GetPreviousContext()
	{
		return this.previousContext;
	}

	public void SetNextContext(Context context)
	{
		this.nextContext = context;
	}

	public void SetPreviousContext(Context context)
	{
		this.previousContext = context;
	}

	public void SetTitle(string text)
	{
		this.titleLabel.Text = text;
	}

	public void SetHeader(bool visible)
	{
		this.titleLabel.Visible = visible;
	}

	/// <summary>
	/// The common skin: the background and the title's font and colour. Screens call it first and
	/// then style their own controls.
	/// </summary>
	public void ApplyBaseTheme()
	{
		this.BackgroundImage = LocalizedResources.GetScreenBackground();
		this.titleLabel.Font = LocalizedResources.GetFont05();
		this.titleLabel.ForeColor = Color.FromName(LocalizedResources.GetTitleColor());
	}
}
