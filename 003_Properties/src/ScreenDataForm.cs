using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SPiComms;

/// <summary>
/// The code flow's last screen: the code checked on CodeEntryForm goes onto the connected device as
/// its screen data. A worker thread enciphers the code's characters with BlockCipher, keyed by the
/// device's serial number (its low half the key, its high half the seed), and writes them to the
/// device's card. NEXT then leads on; a failed write is reported and goes back.
/// </summary>
public sealed class ScreenDataForm : BaseForm
{
	private const string ScreenDataFile = "\\SCREEN.DAT";

	private MemoryManagement memory;
	private string screenName;
	private uint serialNumber;
	private Thread workerThread;
	private IContainer components;

	private Label codeLabel;
	private Label statusLabel;
	private ProgressBar progressBar;
	private HoverLabelControl nextButton;

	public ScreenDataForm(Context current, Context next, Context previous, string screenName, uint serialNumber, DeviceCommands.DeviceType deviceType, string projectName, string siteName, ushort firmwareMajor, ushort firmwareMinor, ref MemoryManagement memory, bool flag, string deviceName, int deviceModel, string deviceDescription) : base(current, next, previous)
	{
		InitializeComponent();
		ApplyStyle();
		ApplyTexts();
		ApplyFonts();
		SetNavigationEnabled(false);

		this.screenName = screenName ?? string.Empty;
		this.serialNumber = serialNumber;
		this.memory = memory;

		// Shown in CodeEntryForm's three groups of four.
		string code = this.screenName;
		if (code.Length == 12)
		{
			code = code.Substring(0, 4) + "-" + code.Substring(4, 4) + "-" + code.Substring(8, 4);
		}
		this.codeLabel.Text = code;
	}

	private void ApplyStyle()
	{
		ApplyBaseTheme();
		this.nextButton.BackgroundImage = LocalizedResources.GetButtonImage();
		this.nextButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
		this.codeLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
		this.statusLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
	}

	private void ApplyTexts()
	{
		SetTitle(Localizer.Localize("Screen data", MainForm.resourceManager, MainForm.cultureInfo));
		this.statusLabel.Text = Localizer.Localize("Writing the screen data to the device...", MainForm.resourceManager, MainForm.cultureInfo);
		this.nextButton.SetCaption(Localizer.Localize("NEXT", MainForm.resourceManager, MainForm.cultureInfo));
	}

	private void ApplyFonts()
	{
		this.codeLabel.Font = LocalizedResources.GetMessageFont();
		this.statusLabel.Font = LocalizedResources.GetMessageFont();
		this.nextButton.SetTextFont(LocalizedResources.GetButtonFont());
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

		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	public override void OnLoad()
	{
		base.OnLoad();

		workerThread = new Thread(new ThreadStart(WriteScreenData));
		workerThread.Start();
	}

	private void WriteScreenData()
	{
		// An odd last byte stays as it is: BlockCipher works on 16-bit words.
		byte[] data = Encoding.ASCII.GetBytes(screenName);
		BlockCipher.EncryptBuffer(data, (ushort)(serialNumber & 0xFFFF), (ushort)(serialNumber >> 16));

		DataFile file = new DataFile();
		file.FileName(ScreenDataFile);
		file.SetContents(data);
		if (!file.SaveTo(ref memory))
		{
			this.Invoke(new MethodInvoker(OnWriteFailed));
			return;
		}

		this.Invoke(new MethodInvoker(OnWritten));
	}

	private void OnWritten()
	{
		this.progressBar.Visible = false;
		this.statusLabel.Text = Localizer.Localize("The screen data was written to the device.", MainForm.resourceManager, MainForm.cultureInfo);
		this.nextButton.Visible = true;
	}

	private void OnWriteFailed()
	{
		this.progressBar.Visible = false;
		MessageDialog dialog = new MessageDialog(this.Parent, Localizer.Localize("Screen data", MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize("The screen data could not be written to the device.", MainForm.resourceManager, MainForm.cultureInfo), MessageBoxButtons.OK);
		dialog.ShowDialog();
		dialog.Dispose();
		RaiseFailed();
	}

	private void nextButton_Click(object sender, EventArgs e)
	{
		RaiseCompleted();
	}

	private void InitializeComponent()
	{
		this.codeLabel = new Label();
		this.statusLabel = new Label();
		this.progressBar = new ProgressBar();
		this.nextButton = new HoverLabelControl();
		this.SuspendLayout();
		// 
		// codeLabel
		// 
		this.codeLabel.Font = new Font(StringTable.LookupString(1125034125), 20F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
		this.codeLabel.Location = new Point(129, 140);
		this.codeLabel.Name = "codeLabel";
		this.codeLabel.Size = new Size(561, 30);
		this.codeLabel.TabIndex = 1;
		this.codeLabel.TextAlign = ContentAlignment.MiddleCenter;
		// 
		// statusLabel
		// 
		this.statusLabel.Font = new Font(StringTable.LookupString(1125034125), 20F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
		this.statusLabel.Location = new Point(129, 190);
		this.statusLabel.Name = "statusLabel";
		this.statusLabel.Size = new Size(561, 30);
		this.statusLabel.TabIndex = 2;
		// 
		// progressBar
		// 
		this.progressBar.Location = new Point(133, 225);
		this.progressBar.Name = "progressBar";
		this.progressBar.Size = new Size(557, 23);
		this.progressBar.Style = ProgressBarStyle.Marquee;
		this.progressBar.TabIndex = 3;
		// 
		// nextButton
		// 
		this.nextButton.BackColor = Color.Transparent;
		this.nextButton.BackgroundImageLayout = ImageLayout.Stretch;
		this.nextButton.Cursor = Cursors.Hand;
		this.nextButton.Location = new Point(682, 492);
		this.nextButton.Name = "nextButton";
		this.nextButton.Size = new Size(75, 25);
		this.nextButton.TabIndex = 4;
		this.nextButton.Visible = false;
		this.nextButton.Click += new EventHandler(this.nextButton_Click);
		// 
		// ScreenDataForm
		// 
		this.Controls.Add(this.codeLabel);
		this.Controls.Add(this.statusLabel);
		this.Controls.Add(this.progressBar);
		this.Controls.Add(this.nextButton);
		this.Name = "ScreenDataForm";
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
