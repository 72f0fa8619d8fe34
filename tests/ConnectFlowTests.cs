using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SPiComms;
using Xunit;

/// <summary>
/// The configure flow as MainForm joins it, on the simulated device: the message, the connect
/// screen, the synchronisation, the configuration and the upgrade with what follows it.
/// </summary>
public class ConnectFlowTests
{
	// The device's version file, as the connect screen reads it (its hidden name is its id's text).
	private const string VersionFile = "1125055319";

	private static MemoryManagement Connect(MainForm form)
	{
		MemoryManagement memory = Harness.Get<MemoryManagement>(form, "memory");
		string message;
		Assert.True(memory.Connect(out message));
		return memory;
	}

	private static byte[] VersionRecord(string name, short major, short minor)
	{
		byte[] data = new byte[12];
		for (int i = 0; i < name.Length; i++)
		{
			data[i] = (byte)name[i];
		}
		BitConverter.GetBytes(major).CopyTo(data, 8);
		BitConverter.GetBytes(minor).CopyTo(data, 10);
		return data;
	}

	private static RecordHeader Item(string name, string path, short major, short minor)
	{
		RecordHeader item = default(RecordHeader);
		item.Name = name;
		item.Path = path;
		item.Major = major;
		item.Minor = minor;
		return item;
	}

	private static T WaitForScreen<T>(MainForm form) where T : BaseForm
	{
		Assert.True(Harness.WaitFor(() => Harness.Current(form) is T), "still on " + Harness.Current(form).GetType().Name);
		return (T)Harness.Current(form);
	}

	[Fact]
	public void InTrialModeTheConnectScreenRaisesTheDevicesDataAndTheFlowGoesOnToTheConfiguration()
	{
		Harness.NewDevice("serial=123456", "model=17");
		MainForm form = Harness.NewMainForm();
		MainForm.trialMode = true;
		try
		{
			using (Dialogs dialogs = new Dialogs())
			{
				BaseForm message = Harness.Draw(form, Context.ConnectMessage);
				Harness.Click(message, "nextButton");
				Assert.IsType<DeviceConnectForm2>(Harness.Current(form));
				// Sync and check need neither server nor device in trial mode; the token step
				// finds no device connected, so no token support, says so and goes on.
				WaitForScreen<ConfigurationForm>(form);
				Assert.Equal(new[] { "1125041112" }, dialogs.Titles);
			}
		}
		finally
		{
			MainForm.trialMode = false;
		}
		// Trial mode's fixed device: serial 12345, firmware 1.90, the first allowed type (15),
		// model 18 from the resources, and its item at version 19.3.
		Assert.Equal(12345u, Harness.Get<uint>(form, "serialNumber"));
		Assert.Equal((ushort)1, Harness.Get<ushort>(form, "firmwareMajor"));
		Assert.Equal((ushort)90, Harness.Get<ushort>(form, "firmwareMinor"));
		Assert.Equal((DeviceCommands.DeviceType)15, Harness.Get<DeviceCommands.DeviceType>(form, "deviceType"));
		Assert.Equal(18, Harness.Get<int>(form, "deviceModel"));
		RecordHeader item = Harness.Get<RecordHeader[]>(form, "deviceItems").Single();
		Assert.Equal(Harness.Get<string>(form, "deviceName"), item.Name);
		Assert.Equal(19, item.Major);
		Assert.Equal(3, item.Minor);
	}

	[Fact]
	public void TheSyncRaisesTheItemItReadFromTheDevice()
	{
		string folder = Harness.NewDevice("serial=123456", "model=17");
		File.WriteAllBytes(Path.Combine(folder, "storage", VersionFile), VersionRecord("ITEMNAME", 19, 3));
		MainForm form = Harness.NewMainForm();
		Connect(form);
		Harness.Set(form, "deviceName", "device");
		// Trial mode has no server, so the sync raises what it read.
		MainForm.trialMode = true;
		try
		{
			Assert.IsType<SyncProgressForm>(Harness.Draw(form, Context.SyncProgress));
			WaitForScreen<TokenUpdateForm>(form);
		}
		finally
		{
			MainForm.trialMode = false;
		}
		RecordHeader item = Harness.Get<RecordHeader[]>(form, "syncItems").Single();
		Assert.Equal(Item("device", "ITEMNAME", 19, 3), item);
		Assert.NotNull(Harness.Get<Frame>(form, "selectedDevice"));
		Assert.NotNull(Harness.Get<SessionState>(form, "session"));
		Assert.Empty(Harness.Get<ProfileSettings[]>(form, "saveConfigurationSettings"));
		// No device item was read at connect here, so the item is one to update.
		Assert.Equal(new[] { item }, Harness.Get<RecordHeader[]>(form, "itemsToUpdate"));
	}

	[Fact]
	public void TheTokenStepReadsTheDevicesTokensAndReportsTheServersFailureWithoutWritingToTheDevice()
	{
		string folder = Harness.NewDevice("serial=123456", "model=18", "tokens=5", "token_data=77");
		string settings = File.ReadAllText(Path.Combine(folder, "device.ini"));
		MainForm form = Harness.NewMainForm();
		Connect(form);
		Harness.Set(form, "deviceModel", 18);
		Harness.Set(form, "serialNumber", 123456u);
		using (Dialogs dialogs = new Dialogs())
		{
			BaseForm screen = Harness.Draw(form, Context.TokenUpdate);
			WaitForScreen<ConfigurationForm>(form);
			Assert.Equal((byte)5, Harness.Get<byte>(screen, "currentTokens"));
			Assert.Equal("1125029361", Harness.Get<Label>(screen, "statusLabel").Text);
			// The server can't be reached (its connection can't be built): code 6 and its text.
			Assert.Equal("1125030335" + "6" + "1125030915" + "1125030900", dialogs.Messages.First());
		}
		Assert.Equal(settings, File.ReadAllText(Path.Combine(folder, "device.ini")));
	}

	[Fact]
	public void TheUpgradeWritesTheChosenItemsToTheDeviceAndLeadsOnToTheNextDevice()
	{
		string folder = Harness.NewDevice("serial=123456", "model=17");
		MainForm form = Harness.NewMainForm();
		Connect(form);
		Harness.Set(form, "deviceModel", 17);
		Harness.Set(form, "selectedDevice", new Frame());
		Harness.Set(form, "session", new SessionState());
		Harness.Set(form, "itemsToUpdate", new[] { Item("device", "NEWITEM", 20, 1) });
		Harness.Set(form, "itemsUpToDate", new[] { Item("device", "OLDITEM", 19, 3) });
		StatusInfo group = new StatusInfo();
		group.GroupNumber = 5;
		Harness.Set(form, "configurationReports", new[] { group });
		string versionFile = Path.Combine(folder, "storage", VersionFile);

		BaseForm upgrade = Harness.Draw(form, Context.UpgradeStart);
		Assert.IsType<UpgradeOptionsForm>(upgrade);
		Harness.Click(upgrade, "upgradeButton");
		BaseForm result = WaitForScreen<ResultForm>(form);
		// Only the item the device lacks is written, and only the configured group is on.
		Assert.Equal(VersionRecord("NEWITEM", 20, 1), File.ReadAllBytes(versionFile));
		Assert.Contains("groups=5", File.ReadAllLines(Path.Combine(folder, "device.ini")));
		Harness.Click(result, "panelButtonRight");
		WaitForScreen<StatusForm>(form);

		// Reprogramming writes every item again, the unchanged one last, and is confirmed.
		Connect(form);
		Harness.Click(Harness.Draw(form, Context.UpgradeStart), "reprogramButton");
		BaseForm confirmation = WaitForScreen<ConfirmationForm>(form);
		Assert.Equal(VersionRecord("OLDITEM", 19, 3), File.ReadAllBytes(versionFile));
		Harness.Click(confirmation, "panelButtonRight");
		Assert.Equal(Context.ConnectMessage, WaitForScreen<MessageForm>(form).GetCurrentContext());
	}

	[Fact]
	public void FirmwareChosenInTheConfigurationIsInstalledByTheUpgradeAndSaved()
	{
		string folder = Harness.NewDevice("serial=123456", "model=17");
		MainForm form = Harness.NewMainForm();
		Connect(form);
		Frame firmware = new Frame();
		firmware.MajorVersion = 2;
		firmware.MinorVersion = 5;
		firmware.Payload = new byte[] { 1, 2, 3 };
		Harness.Set(form, "deviceModel", 17);
		Harness.Set(form, "selectedDevice", firmware);
		Harness.Set(form, "session", new SessionState());
		Harness.Set(form, "deviceItems", new[] { Item("device", "ONDEVICE", 1, 2) });

		// The item list shows the device's items and comes back to the configuration.
		Harness.Click(Harness.Draw(form, Context.Configuration), "itemsButton");
		ListView items = Harness.Get<ListView>(WaitForScreen<ItemListForm>(form), "itemList");
		Assert.Equal(new[] { "device", "ONDEVICE", "1.2" }, items.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
		Harness.Click(Harness.Current(form), "okButton");

		BaseForm configuration = WaitForScreen<ConfigurationForm>(form);
		Harness.Get<CheckBox>(configuration, "firmwareCheckBox").Checked = true;
		Assert.True(firmware.IsEnabled());
		Harness.Click(configuration, "nextButton");
		Harness.Click(WaitForScreen<ReadmeForm>(form), "closeButton");
		Harness.Click(WaitForScreen<UpgradeOptionsForm>(form), "upgradeButton");
		WaitForScreen<NoticeForm>(form);
		Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(folder, "firmware.bin")));
		Assert.Contains("firmware_major=2", File.ReadAllLines(Path.Combine(folder, "device.ini")));
	}

	[Fact]
	public void ARefusedStepShowsItsMessageAndGoesBack()
	{
		string folder = Harness.NewDevice("serial=123456", "model=17");
		MainForm form = Harness.NewMainForm();
		using (Dialogs dialogs = new Dialogs())
		{
			// The device answers, but only the server knows it: the unknown-device error, and
			// back to the message before connecting.
			Harness.Draw(form, Context.DeviceConnect);
			Assert.Equal(Context.ConnectMessage, WaitForScreen<MessageForm>(form).GetCurrentContext());
			Assert.Equal(new[] { "1125055132" }, dialogs.Titles);

			// The server refuses the sync: home.
			Connect(form);
			Harness.Draw(form, Context.SyncProgress);
			WaitForScreen<StatusForm>(form);
			Assert.Equal("Synchronisation failed", dialogs.Titles.Last());

			// The device has gone by the time it is checked, and by the time it is upgraded.
			Harness.Set(form, "serialNumber", 123456u);
			Connect(form);
			File.Delete(Path.Combine(folder, "device.ini"));
			Harness.Draw(form, Context.Verify);
			WaitForScreen<StatusForm>(form);
			Assert.Equal("Device not found", dialogs.Titles.Last());

			Harness.Set(form, "itemsToUpdate", new[] { Item("device", "NEWITEM", 20, 1) });
			Harness.Click(Harness.Draw(form, Context.UpgradeStart), "upgradeButton");
			WaitForScreen<StatusForm>(form);
			Assert.Equal("Upgrade failed", dialogs.Titles.Last());
		}
	}
}
