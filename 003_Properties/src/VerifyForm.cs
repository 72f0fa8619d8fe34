using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SPiComms;

/// <summary>
/// After the token update, checks that the device still connected is the one that was connected
/// (its serial number) before the configuration is chosen for it. Trial mode has no device, as
/// everywhere in the program, so it passes. The check runs on a worker thread through Invoke.
/// </summary>
public sealed class VerifyForm : BaseForm
{
	private MemoryManagement memoryManagement;
	private uint serialNumber;
	private Thread verifyThread;

	private System.ComponentModel.IContainer components;
	private Label statusLabel;
	private ProgressBar progressBar;

	public VerifyForm(Context current, Context next, Context previous, uint serialNumber, DeviceCommands.DeviceType deviceType, string projectName, string siteName, ref MemoryManagement memory, string deviceName, int deviceModel, string deviceDescription) : base(current, next, previous)
	{
		InitializeComponent();
		ApplyStyle();
		ApplyTexts();
		ApplyFonts();
		SetNavigationEnabled(false);
		this.serialNumber = serialNumber;
		memoryManagement = memory;
	}

	private void ApplyStyle()
	{
		ApplyBaseTheme();
		statusLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
	}

	private void ApplyTexts()
	{
		SetTitle(Localizer.Localize("Checking the device", MainForm.resourceManager, MainForm.cultureInfo));
		statusLabel.Text = Localizer.Localize("Checking the device...", MainForm.resourceManager, MainForm.cultureInfo);
	}

	private void ApplyFonts()
	{
		statusLabel.Font = LocalizedResources.GetMessageFont();
	}

	protected override void Dispose(bool disposing)
	{
		if (verifyThread != null)
		{
			try
			{
				verifyThread.Abort();
				verifyThread = null;
			}
			catch
			{
			}
		}
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	public override void OnLoad()
	{
		base.OnLoad();
		verifyThread = new Thread(VerifyThread);
		verifyThread.Start();
	}

	private void VerifyThread()
	{
		Thread.Sleep(500);
		this.Invoke(new MethodInvoker(VerifyDevice));
	}

	private void VerifyDevice()
	{
		uint connectedSerial;
		// A device that was unplugged or answers with another serial number is refused.
		if (!MainForm.trialMode && (!memoryManagement.GetSerialNumber(out connectedSerial) || connectedSerial != serialNumber))
		{
			memoryManagement.Disconnect();
			MessageDialog dialog = new MessageDialog(this.Parent, Localizer.Localize("Device not found", MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize("The device that was read is no longer connected. Connect it again and start over.", MainForm.resourceManager, MainForm.cultureInfo), MessageBoxButtons.OK);
			dialog.ShowDialog();
			dialog.Dispose();
			RaiseFailed();
			return;
		}
		RaiseCompleted();
	}

	private void InitializeComponent()
	{
		statusLabel = new Label();
		progressBar = new ProgressBar();
		SuspendLayout();
		statusLabel.AutoSize = true;
		statusLabel.BackColor = Color.Transparent;
		statusLabel.Location = new Point(119, 240);
		statusLabel.Name = "statusLabel";
		statusLabel.TabIndex = 2;
		progressBar.Location = new Point(123, 267);
		progressBar.Name = "progressBar";
		progressBar.Size = new Size(557, 23);
		progressBar.Style = ProgressBarStyle.Marquee;
		progressBar.TabIndex = 3;
		Controls.Add(statusLabel);
		Controls.Add(progressBar);
		Name = "VerifyForm";
		Controls.SetChildIndex(progressBar, 0);
		Controls.SetChildIndex(statusLabel, 0);
		ResumeLayout(false);
		PerformLayout();
	}
}
