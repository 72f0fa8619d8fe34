using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using SPiComms;
using Xunit;

public class FirmwareAndCodeFlowTests
{
	// Where FileDownloader keeps a download of the firmware for device type 0, MainForm's type
	// before any connect; the separator is a hidden string, so it is its id's text here.
	private static readonly string ImagePath = Application.UserAppDataPath + "1125033658" + "Firmware0.xml";

	/// <summary>
	/// The device as the connect screen leaves it for the next one: connected.
	/// </summary>
	private static MainForm ConnectedMainForm()
	{
		MainForm form = Harness.NewMainForm();
		string message;
		Assert.True(Harness.Get<MemoryManagement>(form, "memory").Connect(out message));
		return form;
	}

	private static void SaveImage(ushort major, ushort minor, byte[] payload)
	{
		using (FileStream stream = new FileStream(ImagePath, FileMode.Create))
		{
			new XmlSerializer(typeof(Frame)).Serialize(stream, new Frame { MajorVersion = major, MinorVersion = minor, Payload = payload, Enabled = true });
		}
	}

	[Fact]
	public void FirmwareUpdateInstallsANewerImageShowingItsProgressThenGoesOnToTheDownloadStep()
	{
		string device = Harness.NewDevice("serial=123456", "model=17", "firmware_major=1", "firmware_minor=9");
		MainForm form = ConnectedMainForm();
		Harness.Set(form, "firmwareMajor", (ushort)1);
		Harness.Set(form, "firmwareMinor", (ushort)9);
		byte[] payload = new byte[10000];
		new Random(8).NextBytes(payload);
		SaveImage(2, 0, payload);
		try
		{
			BaseForm screen = Harness.Draw(form, Context.FirmwareUpdate);
			Context raised = Context.Home;
			screen.AddPageRenderedHandler((sender, e) => raised = e.controlToLoad);
			Assert.True(Harness.WaitFor(() => raised != Context.Home));
			Assert.Equal(Context.FirmwareDownload, raised);
			Assert.Equal(payload, File.ReadAllBytes(Path.Combine(device, "firmware.bin")));
			Assert.Contains("firmware_major=2", File.ReadAllLines(Path.Combine(device, "device.ini")));
			Assert.Equal(100, Harness.Get<ProgressBar>(screen, "progressBar").Value);
			Assert.EndsWith(" KB", Harness.Get<Label>(screen, "bytesLabel").Text);
		}
		finally
		{
			File.Delete(ImagePath);
		}
	}

	[Fact]
	public void FirmwareUpdateInstallsNothingWithoutANewerImageAndSaysWhy()
	{
		string device = Harness.NewDevice("serial=123456", "model=17", "firmware_major=1", "firmware_minor=9");
		File.Delete(ImagePath);
		try
		{
			foreach (string expected in new[] { "The firmware for this device could not be downloaded.", "The device's firmware is up to date." })
			{
				MainForm form = ConnectedMainForm();
				Harness.Set(form, "firmwareMajor", (ushort)1);
				Harness.Set(form, "firmwareMinor", (ushort)9);
				using (Dialogs dialogs = new Dialogs())
				{
					Harness.Draw(form, Context.FirmwareUpdate);
					Assert.True(Harness.WaitFor(() => Harness.Current(form) is StatusForm));
					Assert.Equal(new[] { expected }, dialogs.Messages);
				}
				// The next round has an image of the device's own version.
				SaveImage(1, 9, new byte[] { 1, 2, 3 });
			}
			Assert.False(File.Exists(Path.Combine(device, "firmware.bin")));
		}
		finally
		{
			File.Delete(ImagePath);
		}
	}

	[Fact]
	public void TheDataDownloadReadsTheDevicesTowbarTokensAndReportsTheServersFailureThenGoesHome()
	{
		string device = Harness.NewDevice("serial=123456", "model=15", "towbar_tokens=3");
		string settings = File.ReadAllText(Path.Combine(device, "device.ini"));
		MainForm form = ConnectedMainForm();
		Harness.Set(form, "deviceModel", 15);
		using (Dialogs dialogs = new Dialogs())
		{
			BaseForm screen = Harness.Draw(form, Context.DataDownload);
			Assert.True(Harness.WaitFor(() => Harness.Current(form) is StatusForm));
			Assert.Equal((byte)3, Harness.Get<byte>(screen, "currentTokens"));
			// The server can't be reached (its connection can't be built): code 6 and its text.
			Assert.Equal(new[] { "1125030335" + "6" + "1125030915" + "1125030900" }, dialogs.Messages);
		}
		Assert.Equal(settings, File.ReadAllText(Path.Combine(device, "device.ini")));
	}

	[Fact]
	public void TheJobLogListsTheDevicesPendingAndStoredFilesAndReportsThatThePendingOneWasNotSent()
	{
		string device = Harness.NewDevice("serial=123456", "model=17");
		File.WriteAllText(Path.Combine(device, "storage", "JOB1.TXT"), "job");
		File.WriteAllText(Path.Combine(device, "storage", "DONE.TXT"), "done");
		File.WriteAllLines(Path.Combine(device, "attributes.ini"), new[] { "JOB1.TXT=128", "DONE.TXT=64" });
		MainForm form = ConnectedMainForm();
		BaseForm screen = Harness.Draw(form, Context.JobLog);
		RichTextBox log = Harness.Get<RichTextBox>(screen, "txtLog");
		Assert.True(Harness.WaitFor(() => log.Text.Contains("DONE.TXT")));
		// Start, files read, the pending file and its error (no server), the stored files: no
		// closing success line.
		Assert.Equal(new[] { "1125006585", "1125006556", "JOB1.TXT", "1125006490", "1125005938", "DONE.TXT", "" }, log.Lines);
		Assert.True(File.Exists(Path.Combine(device, "storage", "JOB1.TXT")));
		Harness.Click(screen, "lblOk");
		Assert.IsType<StatusForm>(Harness.Current(form));
	}

	[Fact]
	public void TheEnteredCodeReachesTheDeviceAsScreenDataEncipheredForItsSerial()
	{
		string device = Harness.NewDevice("serial=305419896", "model=17");
		MainForm form = ConnectedMainForm();
		Harness.Set(form, "serialNumber", 0x12345678u);
		Harness.Set(form, "screenName", "000000000001");
		BaseForm screen = Harness.Draw(form, Context.ScreenData);
		string file = Path.Combine(device, "storage", "SCREEN.DAT");
		Assert.True(Harness.WaitFor(() => Harness.Get<Label>(screen, "statusLabel").Text == "The screen data was written to the device."));

		byte[] data = File.ReadAllBytes(file);
		ushort[] words = new ushort[data.Length / 2];
		for (int i = 0; i < words.Length; i++)
		{
			words[i] = (ushort)((data[i * 2 + 1] << 8) + data[i * 2]);
		}
		BlockCipher.DecryptChain(0x5678, 0x1234, words, (ushort)(words.Length * 2));
		StringBuilder code = new StringBuilder();
		foreach (ushort word in words)
		{
			code.Append((char)(word & 0xFF)).Append((char)(word >> 8));
		}
		Assert.Equal("000000000001", code.ToString());

		Harness.Click(screen, "nextButton");
		Assert.IsType<StatusForm>(Harness.Current(form));
	}

	/// <summary>
	/// Holds the device's version file (its hidden name is its id's text) open, so the connect
	/// screen's read of it fails.
	/// </summary>
	private static FileStream HeldVersionFile(string folder)
	{
		string file = Path.Combine(folder, "storage", "1125055319");
		File.WriteAllBytes(file, new byte[12]);
		return new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.None);
	}

	/// <summary>
	/// The registration's connect screen (ConnectForm) and the unlock's (DeviceConnectForm) each
	/// read the device themselves.
	/// </summary>
	[Theory]
	[InlineData(Context.RegistrationConnect)]
	[InlineData(Context.UnlockConnect)]
	public void TheConnectScreenReportsAFailedReadAndGoesBack(Context connect)
	{
		MainForm form = Harness.NewMainForm();
		using (HeldVersionFile(Harness.NewDevice("serial=123456", "model=18")))
		using (Dialogs dialogs = new Dialogs())
		{
			Harness.Draw(form, connect);
			Assert.True(Harness.WaitFor(() => Harness.Current(form) is StatusForm));
			Assert.Equal(new[] { "1125055137" }, dialogs.Messages);
		}
	}

	[Fact]
	public void TheRegistrationConnectGoesBackAfterRebootingAnUnsupportedDevice()
	{
		Harness.NewDevice("serial=123456", "model=18", "debug0=1");
		MainForm form = ConnectedMainForm();
		// Trial mode's device is model 18, as the server would give it.
		MainForm.trialMode = true;
		try
		{
			using (Dialogs dialogs = new Dialogs())
			{
				Harness.Draw(form, Context.RegistrationConnect);
				Assert.True(Harness.WaitFor(() => Harness.Current(form) is StatusForm));
				Assert.Equal(new[] { "1125055017", "1125055083" }, dialogs.Messages);
			}
		}
		finally
		{
			MainForm.trialMode = false;
		}
	}

	[Fact]
	public void RegistrationReportsAMissingFieldAndStays()
	{
		MainForm form = Harness.NewMainForm();
		BaseForm registration = Harness.Draw(form, Context.Registration);
		Harness.Get<TextBox>(registration, "firstNameTextBox").Text = "JANE";
		Harness.Get<TextBox>(registration, "lastNameTextBox").Text = "DOE";
		using (Dialogs dialogs = new Dialogs())
		{
			Harness.Click(registration, "submitButton");
			Assert.Equal(new[] { "1125053230" }, dialogs.Titles);
		}
		Assert.Same(registration, Harness.Current(form));
	}

	[Fact]
	public void TheReportShowsTheRegistrationAndTheDeviceItWasGiven()
	{
		MainForm form = Harness.NewMainForm();
		DatabaseOperations.ProfileRecord profile = new DatabaseOperations.ProfileRecord();
		profile.SetFirstName("JANE");
		profile.SetCompany("ACME");
		profile.SetEmail("JANE@HOST");
		Harness.Set(form, "authorizationKey", profile);
		Harness.Set(form, "serialNumber", 123456u);
		Harness.Set(form, "revision", "REV B");
		BaseForm report = Harness.Draw(form, Context.Report);
		string[] lines = Harness.Get<RichTextBox>(report, "reportBox").Lines;
		Assert.Contains("1125053739: JANE", lines);
		Assert.Contains("1125053807: ACME", lines);
		Assert.Contains("1125053529: JANE@HOST", lines);
		Assert.Contains("Serial number: 123456", lines);
		Assert.Contains("Revision: REV B", lines);
	}

	[Fact]
	public void TheReportsPrintPreviewPagesALongBodyWithTheHeaderAndTheFooterOnEachPage()
	{
		MainForm form = Harness.NewMainForm();
		BaseForm report = Harness.Draw(form, Context.Report);
		HeaderFooterPrintDocument document = null;
		using (Timer timer = new Timer())
		{
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (PrintPreviewDialog preview in Application.OpenForms.OfType<PrintPreviewDialog>().Where(d => d.Visible).ToList())
				{
					document = (HeaderFooterPrintDocument)preview.Document;
					preview.Close();
				}
			};
			timer.Start();
			Harness.Click(report, "printButton");
		}
		Assert.NotNull(document);

		// Ten copies of the report make the body; an item that doesn't fit goes to the next page.
		const int copies = 10;
		for (int i = 1; i < copies; i++)
		{
			document.AddItem((IVisitor)report);
		}
		PreviewPrintController controller = new PreviewPrintController();
		document.PrintController = controller;
		document.Print();
		PreviewPageInfo[] pages = controller.GetPreviewPageInfo();

		Rectangle margins = new Rectangle(75, 75, pages[0].PhysicalSize.Width - 150, pages[0].PhysicalSize.Height - 150);
		float line = document.bodyFont.GetHeight(Graphics.FromImage(pages[0].Image));
		// Header and footer: a line of text and a 5-unit rule each.
		float band = line + 5;
		float item = Harness.Get<List<string>>(report, "lines").Count * line;
		int perPage = (int)((margins.Height - 2 * band) / item);
		Assert.InRange(perPage, 1, copies - 1);
		Assert.Equal((copies + perPage - 1) / perPage, pages.Length);
		foreach (PreviewPageInfo page in pages)
		{
			Bitmap image = (Bitmap)page.Image;
			Assert.True(Inked(image, margins.Left, margins.Right, margins.Top, (int)(margins.Top + band)), "no header");
			Assert.True(Inked(image, margins.Left, margins.Right, (int)(margins.Bottom - band), margins.Bottom), "no footer");
		}
	}

	private static bool Inked(Bitmap image, int left, int right, int top, int bottom)
	{
		for (int y = top; y < bottom; y++)
		{
			for (int x = left; x < right; x++)
			{
				if (image.GetPixel(x, y).GetBrightness() < 0.5f)
				{
					return true;
				}
			}
		}
		return false;
	}

	[Fact]
	public void ARegistrationTheServerCannotTakeIsReportedAndGoesBack()
	{
		MainForm form = Harness.NewMainForm();
		BaseForm report = Harness.Draw(form, Context.Report);
		using (Dialogs dialogs = new Dialogs())
		{
			Harness.Click(report, "nextButton");
			Assert.Equal(new[] { "The registration could not be sent. Try again later." }, dialogs.Messages);
		}
		Assert.IsType<StatusForm>(Harness.Current(form));
	}
}
