using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The program's modal message box: a title, a message and the buttons asked for. ShowDialog
/// returns the result of the button pressed.
/// </summary>
public sealed class MessageDialog : Form
{
	private Label messageLabel;

	public MessageDialog(Control owner, string title, string message, MessageBoxButtons buttons)
	{
		DialogResult[] results;
		switch (buttons)
		{
			case MessageBoxButtons.OKCancel:
				results = new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
				break;
			case MessageBoxButtons.YesNo:
				results = new DialogResult[] { DialogResult.Yes, DialogResult.No };
				break;
			case MessageBoxButtons.YesNoCancel:
				results = new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
				break;
			case MessageBoxButtons.RetryCancel:
				results = new DialogResult[] { DialogResult.Retry, DialogResult.Cancel };
				break;
			case MessageBoxButtons.AbortRetryIgnore:
				results = new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
				break;
			default:
				results = new DialogResult[] { DialogResult.OK };
				break;
		}
		this.SuspendLayout();
		this.messageLabel = new Label();
		this.messageLabel.Location = new Point(12, 12);
		this.messageLabel.Size = new Size(396, 100);
		this.messageLabel.Text = message;
		this.Controls.Add(this.messageLabel);
		for (int i = 0; i < results.Length; i++)
		{
			Button button = new Button();
			button.DialogResult = results[i];
			button.Text = results[i].ToString();
			button.Size = new Size(80, 26);
			button.Location = new Point(420 - (results.Length - i) * 88, 122);
			this.Controls.Add(button);
			if (i == 0)
			{
				this.AcceptButton = button;
			}
			if (results[i] == DialogResult.Cancel || results[i] == DialogResult.No)
			{
				this.CancelButton = button;
			}
		}
		this.ClientSize = new Size(420, 160);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterParent;
		this.Text = title;
		this.Owner = owner == null ? null : owner.FindForm();
		this.ResumeLayout(false);
	}
}
