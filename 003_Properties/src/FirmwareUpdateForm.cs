using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using SPiComms;

/// <summary>
/// The firmware flow's screen after the device is connected. A worker thread gets the firmware
/// for the device's type the way CachedDataForm gets its data: FileDownloader puts the server's
/// copy in the program's data folder and the screen reads the copy found there, a Frame saved with
/// XmlSerializer. When the image is enabled and newer than the firmware the device reported at
/// connect, it is installed with the device's progress shown, and the flow goes on to the firmware
/// download step; otherwise it goes home.
/// </summary>
public sealed class FirmwareUpdateForm : BaseForm
{
	private MemoryManagement memory;
	private DeviceCommands.DeviceType deviceType;
	private ushort firmwareMajor;
	private ushort firmwareMinor;
	private string deviceName;
	private Frame firmware;
	private Thread workerThread;
	private string statusText = string.Empty;
	private string remainingText = string.Empty;
	private uint bytesWritten;
	private long bytesTotal;
	private IContainer components;

	private Label statusLabel;
	private Label bytesLabel;
	private Label remainingLabel;
	private ProgressBar progressBar;

	/// <summary>
	/// MainForm gives home (Connect) second and the firmware download step third. As ReadmeForm's
	/// close leads to its third context, the third is where the flow goes on, so it becomes next and
	/// home becomes the way back.
	/// </summary>
	public FirmwareUpdateForm(Context current, Context home, Context download, uint serialNumber, DeviceCommands.DeviceType deviceType, string projectName, string siteName, ushort firmwareMajor, ushort firmwareMinor, ref MemoryManagement memory, bool flag, string deviceName) : base(current, download, home)
	{
		InitializeComponent();
		ApplyStyle();
		ApplyTexts();
		ApplyFonts();
		SetNavigationEnabled(false);

		this.deviceType = deviceType;
		this.firmwareMajor = firmwareMajor;
		this.firmwareMinor = firmwareMinor;
		this.deviceName = deviceName;
		this.memory = memory;

		SetTitle(Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125001636), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), this.deviceName));

		// Raised on the worker thread while the image is installed; removed in Dispose.
		this.memory.SetProgressBytes += new SetProgressBytesEventHandler(OnSetProgressBytes);
		this.memory.SetText += new SetTextEventHandler(OnSetText);
		this.memory.SetRemainingText += new SetTextEventHandler(OnSetRemainingText);
	}

	private void ApplyStyle()
	{
		ApplyBaseTheme();
		this.statusLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
		this.bytesLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
		this.remainingLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
	}

	private void ApplyTexts()
	{
		this.statusLabel.Text = Localizer.Localize("Downloading the firmware...", MainForm.resourceManager, MainForm.cultureInfo);
	}

	private void ApplyFonts()
	{
		this.statusLabel.Font = LocalizedResources.GetMessageFont();
		this.bytesLabel.Font = LocalizedResources.GetMessageFont();
		this.remainingLabel.Font = LocalizedResources.GetMessageFont();
	}

	protected override void Dispose(bool disposing)
	{
		if (workerThread != null)
		{
			try
			{
				workerThread.Abort();
				workerThread = null;
			}
			catch
			{
			}
		}

		memory.SetProgressBytes -= new SetProgressBytesEventHandler(OnSetProgressBytes);
		memory.SetText -= new SetTextEventHandler(OnSetText);
		memory.SetRemainingText -= new SetTextEventHandler(OnSetRemainingText);

		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	public override void OnLoad()
	{
		base.OnLoad();

		workerThread = new Thread(new ThreadStart(DoUpdate));
		workerThread.Start();
	}

	private void DoUpdate()
	{
		string fileName = "Firmware" + ((byte)deviceType).ToString(CultureInfo.InvariantCulture) + ".xml";
		// As in CachedDataForm the result is not used: a failed download leaves the copy an
		// earlier one kept, if any.
		FileDownloader.DownloadFile(fileName, ((byte)deviceType).ToString(CultureInfo.InvariantCulture), RegistrySettings.LoadAuthToken());
		firmware = LoadImage(Application.UserAppDataPath + StringTable.LookupString(1125033658) + fileName);

		if (firmware == null || firmware.Payload == null || firmware.Payload.Length == 0)
		{
			this.Invoke(new MethodInvoker(ShowNotAvailable));
			return;
		}

		if (!firmware.IsEnabled() || firmware.MajorVersion < firmwareMajor || (firmware.MajorVersion == firmwareMajor && firmware.MinorVersion <= firmwareMinor))
		{
			this.Invoke(new MethodInvoker(ShowUpToDate));
			return;
		}

		statusText = Localizer.Localize("Installing the firmware", MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125034190) + firmware.MajorVersion.ToString() + StringTable.LookupString(1125033602) + firmware.MinorVersion.ToString();
		this.Invoke(new MethodInvoker(UpdateStatusText));

		MemoryStream image = new MemoryStream();
		image.Write(firmware.Payload, 0, firmware.Payload.Length);
		bool installed;
		try
		{
			installed = memory.InstallFirmware(image, firmware.MajorVersion, firmware.MinorVersion);
		}
		catch
		{
			installed = false;
		}
		image.Close();

		if (!installed)
		{
			// Released before the dialog, as FirmwareUpdateForm2 does.
			memory.Disconnect();
			this.Invoke(new MethodInvoker(FirmwareFailure));
			this.Invoke(new MethodInvoker(RaiseFailed));
			return;
		}

		this.Invoke(new MethodInvoker(RaiseCompleted));
	}

	/// <summary>
	/// The Frame in the file, or null when there is no file or it holds no Frame.
	/// </summary>
	private static Frame LoadImage(string path)
	{
		try
		{
			using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
			{
				return (Frame)new XmlSerializer(typeof(Frame)).Deserialize(stream);
			}
		}
		catch (Exception)
		{
			return null;
		}
	}

	private void OnSetProgressBytes(object sender, SetProgressBytesEventArgs e)
	{
		bytesWritten = e.uiBytesWritten;
		bytesTotal = e.lBytesTotal;
		this.Invoke(new MethodInvoker(UpdateProgress));
	}

	private void OnSetText(object sender, SetTextEventArgs e)
	{
		statusText = e.Text;
		this.Invoke(new MethodInvoker(UpdateStatusText));
	}

	private void OnSetRemainingText(object sender, SetTextEventArgs e)
	{
		remainingText = e.Text;
		this.Invoke(new MethodInvoker(UpdateRemainingText));
	}

	private void UpdateStatusText()
	{
		this.statusLabel.Text = statusText;
	}

	private void UpdateRemainingText()
	{
		this.remainingLabel.Text = remainingText;
	}

	/// <summary>
	/// Both figures are shown in the unit the total needs, as FirmwareUpdateForm2 shows them.
	/// </summary>
	private void UpdateProgress()
	{
		if (bytesTotal > 0)
		{
			this.progressBar.Value = (int)Math.Min(100L, (long)bytesWritten * 100 / bytesTotal);
		}
		AppCleanup.ByteUnit unit = AppCleanup.GetByteUnit(bytesTotal);
		this.bytesLabel.Text = AppCleanup.FormatByteCount(bytesWritten, unit, false) + StringTable.LookupString(1125040427) + AppCleanup.FormatByteCount(bytesTotal, unit, true);
		this.bytesLabel.Visible = true;
	}

	private void ShowNotAvailable()
	{
		ShowMessage(Localizer.Localize("The firmware for this device could not be downloaded.", MainForm.resourceManager, MainForm.cultureInfo));
		RaiseFailed();
	}

	private void ShowUpToDate()
	{
		ShowMessage(Localizer.Localize("The device's firmware is up to date.", MainForm.resourceManager, MainForm.cultureInfo));
		RaiseFailed();
	}

	/// <summary>
	/// FirmwareUpdateForm2's dialog for a failed installation.
	/// </summary>
	private void FirmwareFailure()
	{
		MessageDialog dialog = new MessageDialog(this.Parent, StringTable.LookupString(1124999298), StringTable.LookupString(1124999198), MessageBoxButtons.OK);
		dialog.ShowDialog();
		dialog.Dispose();
	}

	private void ShowMessage(string message)
	{
		MessageDialog dialog = new MessageDialog(this.Parent, Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125001636), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), deviceName), message, MessageBoxButtons.OK);
		dialog.ShowDialog();
		dialog.Dispose();
	}

	private void InitializeComponent()
	{
		this.statusLabel = new Label();
		this.bytesLabel = new Label();
		this.remainingLabel = new Label();
		this.progressBar = new ProgressBar();
		this.SuspendLayout();
		// 
		// statusLabel
		// 
		this.statusLabel.Font = new Font(StringTable.LookupString(1125034125), 20F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
		this.statusLabel.Location = new Point(129, 190);
		this.statusLabel.Name = "statusLabel";
		this.statusLabel.Size = new Size(561, 30);
		this.statusLabel.TabIndex = 1;
		// 
		// progressBar
		// 
		this.progressBar.Location = new Point(133, 225);
		this.progressBar.Name = "progressBar";
		this.progressBar.Size = new Size(557, 23);
		this.progressBar.Style = ProgressBarStyle.Continuous;
		this.progressBar.TabIndex = 2;
		// 
		// bytesLabel
		// 
		this.bytesLabel.Font = new Font(StringTable.LookupString(1125034125), 11F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
		this.bytesLabel.Location = new Point(133, 252);
		this.bytesLabel.Name = "bytesLabel";
		this.bytesLabel.Size = new Size(270, 22);
		this.bytesLabel.TabIndex = 3;
		this.bytesLabel.Visible = false;
		// 
		// remainingLabel
		// 
		this.remainingLabel.Font = new Font(StringTable.LookupString(1125034125), 11F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
		this.remainingLabel.Location = new Point(420, 252);
		this.remainingLabel.Name = "remainingLabel";
		this.remainingLabel.Size = new Size(270, 22);
		this.remainingLabel.TabIndex = 4;
		this.remainingLabel.TextAlign = ContentAlignment.TopRight;
		// 
		// FirmwareUpdateForm
		// 
		this.Controls.Add(this.statusLabel);
		this.Controls.Add(this.progressBar);
		this.Controls.Add(this.bytesLabel);
		this.Controls.Add(this.remainingLabel);
		this.Name = "FirmwareUpdateForm";
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
