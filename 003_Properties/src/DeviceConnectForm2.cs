public sealed class DeviceConnectForm2 : BaseForm {
	private ValidatingHandler validatingHandler;

	private RecordHeader[] recordHeaders = new RecordHeader[0];

	private SPiComms.MemoryManagement memoryManagement;

	private uint serialNumber;

	private ushort firmwareMajor;

	private ushort firmwareMinor;

	private string revision;

	private ushort fpgaVersion;

	private System.DateTime connectDate;

	private uint activationState;

	private string deviceName = string.Empty;

	private DeviceCommands.DeviceType deviceType;

	private int deviceModel;

	private string deviceDescription;

	private System.Threading.Thread connectThread;

	private string errorMessage;

	private System.Collections.Generic.List<DeviceCommands.DeviceType> allowedDeviceTypes = new System.Collections.Generic.List<DeviceCommands.DeviceType>();

	private bool resetRegistry;

	private System.Collections.Generic.List<DataFile> dataFiles = new System.Collections.Generic.List<DataFile>();

	private System.Collections.Generic.List<TextRecord> recordEntries = new System.Collections.Generic.List<TextRecord>();

	private System.Collections.Generic.List<TextRecord> secondaryEntries = new System.Collections.Generic.List<TextRecord>();

	private System.Collections.Generic.List<ImportRecord> importRecords = new System.Collections.Generic.List<ImportRecord>();

	private System.Collections.Generic.List<ArchiveRecord> archiveRecords = new System.Collections.Generic.List<ArchiveRecord>();

	private System.Collections.Generic.List<DataFile> extraDataFiles = new System.Collections.Generic.List<DataFile>();

	private System.Collections.Generic.List<DataFile> backupDataFiles = new System.Collections.Generic.List<DataFile>();

	private uint networkState;

	private ProfileSettings[] storedFiles = new ProfileSettings[0];

	private byte accessTokens;

	private bool hasAccessToken;

	private string settingsText = string.Empty;

	private System.ComponentModel.IContainer components;

	private System.Windows.Forms.Label statusLabel;

	private System.Windows.Forms.ProgressBar progressBar;

	public DeviceConnectForm2(Context currentContext, Context nextContext, Context previousContext, ref SPiComms.MemoryManagement memory, bool resetRegistryOnConnect)
		: base(currentContext, nextContext, previousContext)
	{
		InitializeComponent();
		ApplyStyle();
		LocalizeTexts();
		// Navigation stays off during connection. The page only leaves through RaiseCompleted or
		// RaiseFailed.
		SetNavigationEnabled(false);
		allowedDeviceTypes.Clear();
		memoryManagement = memory;
		resetRegistry = resetRegistryOnConnect;
		revision = string.Empty;
		connectDate = System.DateTime.Today;
	}

	public void AddValidatingHandler(ValidatingHandler handler)
	{
		// Lock-free add: if another thread changes the handler between the read and
		// CompareExchange, the loop retries with the new value. No subscription is lost.
		ValidatingHandler current = validatingHandler;
		ValidatingHandler previous;
		do
		{
			previous = current;
			ValidatingHandler combined = (ValidatingHandler)System.Delegate.Combine(previous, handler);
			current = System.Threading.Interlocked.CompareExchange(ref validatingHandler, combined, previous);
		}
		while ((object)current != (object)previous);
	}

	public void RemoveValidatingHandler(ValidatingHandler handler)
	{
		ValidatingHandler current = validatingHandler;
		ValidatingHandler previous;
		do
		{
			previous = current;
			ValidatingHandler remaining = (ValidatingHandler)System.Delegate.Remove(previous, handler);
			current = System.Threading.Interlocked.CompareExchange(ref validatingHandler, remaining, previous);
		}
		while ((object)current != (object)previous);
	}

	private void ApplyStyle()
	{
		ApplyBaseTheme();
		statusLabel.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
	}

	private void LocalizeTexts()
	{
		SetTitle(Localizer.Localize(StringTable.LookupString(1125055254), MainForm.resourceManager, MainForm.cultureInfo));
		statusLabel.Text = Localizer.Localize(StringTable.LookupString(1125055350), MainForm.resourceManager, MainForm.cultureInfo);
	}

	protected override void Dispose(bool disposing)
	{
		// Stops the connect thread so it cannot Invoke on a disposed form. Abort failures are
		// ignored.
		if (connectThread != null)
		{
			try
			{
				connectThread.Abort();
				connectThread = null;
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
		// Each of the five settings that parses as a byte adds one allowed type. Non-numeric or
		// out-of-range values are skipped, and duplicates are kept.
		if (byte.TryParse(LocalizedResources.GetString17(), out var result))
		{
			allowedDeviceTypes.Add((DeviceCommands.DeviceType)result);
		}
		if (byte.TryParse(LocalizedResources.GetString20(), out var result2))
		{
			allowedDeviceTypes.Add((DeviceCommands.DeviceType)result2);
		}
		if (byte.TryParse(LocalizedResources.GetString21(), out var result3))
		{
			allowedDeviceTypes.Add((DeviceCommands.DeviceType)result3);
		}
		if (byte.TryParse(LocalizedResources.GetString22(), out var result4))
		{
			allowedDeviceTypes.Add((DeviceCommands.DeviceType)result4);
		}
		if (byte.TryParse(LocalizedResources.GetString23(), out var result5))
		{
			allowedDeviceTypes.Add((DeviceCommands.DeviceType)result5);
		}
		connectThread = new System.Threading.Thread(ConnectThread);
		connectThread.Start();
	}

	public override void RaiseCompleted()
	{
		try
		{
			// Handler exceptions are swallowed, so a failing handler does not stop the connect
			// thread.
			if (validatingHandler != null)
			{
				validatingHandler(this, new ConnectionResult(GetCurrentContext(), GetNextContext(), recordHeaders, serialNumber, deviceType, firmwareMajor, firmwareMinor, fpgaVersion, deviceName, deviceModel, deviceDescription, revision, connectDate, recordEntries, secondaryEntries, importRecords, archiveRecords, dataFiles, networkState, storedFiles, 0, accessTokens, hasAccessToken, extraDataFiles, backupDataFiles, settingsText));
			}
		}
		catch
		{
		}
	}

	public override void RaiseFailed()
	{
		try
		{
			if (validatingHandler != null)
			{
				// Cancel reports serial 0, type UNKNOWN, firmware and FPGA 0 and network 65535,
				// and goes to the previous context.
				validatingHandler(this, new ConnectionResult(GetCurrentContext(), GetPreviousContext(), recordHeaders, 0u, DeviceCommands.DeviceType.UNKNOWN, 0, 0, 0, deviceName, deviceModel, deviceDescription, revision, connectDate, recordEntries, secondaryEntries, importRecords, archiveRecords, dataFiles, 65535u, storedFiles, 0, accessTokens, hasAccessToken, extraDataFiles, backupDataFiles, settingsText));
			}
		}
		catch
		{
		}
	}

	private void ConnectThread()
	{
		int attempts = 0;
		bool connected = false;
		// Up to 5 attempts with a 5 s pause after each failure, including the last, so a device
		// that never answers gives about 25 s of sleeping plus connect time before the error
		// dialog. Trial mode always succeeds after 2 s.
		while (!connected && attempts < 5)
		{
			if (MainForm.trialMode)
			{
				connected = true;
				System.Threading.Thread.Sleep(2000);
			}
			else
			{
				if (resetRegistry)
				{
					SPiComms.MemoryManagement.RegistryDelete();
				}
				connected = memoryManagement.Connect(out errorMessage);
			}
			if (connected)
			{
				break;
			}
			System.Threading.Thread.Sleep(5000);
			attempts++;
		}
		if (connected)
		{
			// Each step runs on the UI thread through Invoke. The 500 ms pauses let every status
			// text stay visible.
			System.Threading.Thread.Sleep(500);
			this.Invoke(new System.Windows.Forms.MethodInvoker(ShowConnectingStatus));
			System.Threading.Thread.Sleep(500);
			this.Invoke(new System.Windows.Forms.MethodInvoker(ShowReadingInfoStatus));
			System.Threading.Thread.Sleep(500);
			this.Invoke(new System.Windows.Forms.MethodInvoker(ReadDeviceInfo));
			System.Threading.Thread.Sleep(500);
			if (deviceModel == 15)
			{
				this.Invoke(new System.Windows.Forms.MethodInvoker(ShowReadingFilesStatus));
				System.Threading.Thread.Sleep(500);
				if (!MainForm.trialMode)
				{
					this.Invoke(new System.Windows.Forms.MethodInvoker(ReadDeviceFiles));
				}
				System.Threading.Thread.Sleep(500);
			}
			else if (deviceModel == 18)
			{
				this.Invoke(new System.Windows.Forms.MethodInvoker(ShowReadingFilesStatus));
				System.Threading.Thread.Sleep(500);
				if (!MainForm.trialMode)
				{
					this.Invoke(new System.Windows.Forms.MethodInvoker(ReadDeviceFiles));
				}
				System.Threading.Thread.Sleep(500);
			}
			this.Invoke(new System.Windows.Forms.MethodInvoker(ShowConnectedStatus));
			System.Threading.Thread.Sleep(500);
			this.Invoke(new System.Windows.Forms.MethodInvoker(RaiseCompleted));
		}
		else
		{
			this.Invoke(new System.Windows.Forms.MethodInvoker(ShowConnectionError));
		}
	}

	/// <summary>
	/// Returns the GetString25 default, the same one used for the record header path, unless the
	/// file is exactly 12 bytes.
	/// </summary>
	private string ReadVersionName()
	{
		string result = LocalizedResources.GetString25();
		byte[] data = new byte[8];
		char[] chars = new char[8];
		if (memoryManagement.OpenFile(StringTable.LookupString(1125055319)) && memoryManagement.FileSize() == 12u)
		{
			// Each byte becomes one char, so this is a single-byte text. Trailing zero bytes stay
			// in the string as '\0'.
			data = memoryManagement.ReadFile(0u, 8u, out var _);
			chars[0] = (char)data[0];
			chars[1] = (char)data[1];
			chars[2] = (char)data[2];
			chars[3] = (char)data[3];
			chars[4] = (char)data[4];
			chars[5] = (char)data[5];
			chars[6] = (char)data[6];
			chars[7] = (char)data[7];
			result = new string(chars);
		}
		return result;
	}

	private short ReadVersionMajor()
	{
		short result = short.MinValue;
		byte[] data = new byte[2];
		if (memoryManagement.OpenFile(StringTable.LookupString(1125055319)))
		{
			// Two layouts: a 4-byte file holds major at offset 0 and minor at 2. A 12-byte file
			// holds an 8-byte name, then major at 8 and minor at 10.
			if (memoryManagement.FileSize() == 4)
			{
				data = memoryManagement.ReadFile(0u, 2u, out var _);
				// Little-endian 16-bit value: bytes 0x13, 0x00 give 19. short.MinValue stays when
				// the file cannot be opened or is neither 4 nor 12 bytes long.
				result = (short)((data[1] << 8) + data[0]);
			}
			else if (memoryManagement.FileSize() == 12)
			{
				data = memoryManagement.ReadFile(8u, 2u, out var _);
				result = (short)((data[1] << 8) + data[0]);
			}
		}
		return result;
	}

	private short ReadVersionMinor()
	{
		short result = short.MinValue;
		byte[] data = new byte[2];
		if (memoryManagement.OpenFile(StringTable.LookupString(1125055319)))
		{
			if (memoryManagement.FileSize() == 4)
			{
				data = memoryManagement.ReadFile(2u, 2u, out var _);
				result = (short)((data[1] << 8) + data[0]);
			}
			else if (memoryManagement.FileSize() == 12)
			{
				data = memoryManagement.ReadFile(10u, 2u, out var _);
				result = (short)((data[1] << 8) + data[0]);
			}
		}
		return result;
	}

	private void ReadDeviceInfo()
	{
		bool readVersionFile = false;
		try
		{
			if (MainForm.trialMode)
			{
				// Trial mode uses fixed identity values. Activation 1 here means the activation
				// check passes without reading the device.
				serialNumber = 12345u;
				firmwareMajor = 1;
				firmwareMinor = 90;
				activationState = 1u;
			}
			else
			{
				memoryManagement.GetSerialNumber(out serialNumber);
				firmwareMajor = memoryManagement.GetFirmwareVersionMajor();
				firmwareMinor = memoryManagement.GetFirmwareVersionMinor();
			}
			if (!DeviceCommands.GetDeviceDetails(serialNumber, out deviceName, out deviceType, out deviceModel, out deviceDescription))
			{
				this.Invoke(new System.Windows.Forms.MethodInvoker(ShowUnknownDeviceError));
				return;
			}
			// Expected SD card state: 1 for model 15, 0 for every other model. Any other reading
			// below rejects the device.
			byte expectedSdCardState = (byte)((deviceModel == 15) ? 1 : 0);
			if (!MainForm.trialMode)
			{
				switch (deviceModel)
				{
				case 17:
					activationState = 1u;
					break;
				default:
					activationState = memoryManagement.ReadDebugFunction(9);
					break;
				}
			}
			// Model 18 with debug function 0 equal to 1 is rebooted here, before the allowed-type
			// check. The 2 s sleep runs between the two dialogs.
			if (deviceModel == 18 && memoryManagement.ReadDebugFunction(0) == 1)
			{
				this.Invoke(new System.Windows.Forms.MethodInvoker(RebootDevice));
				System.Threading.Thread.Sleep(2000);
				this.Invoke(new System.Windows.Forms.MethodInvoker(ShowRebootDone));
			}
			// An UNKNOWN type takes the first configured allowed type. This needs OnLoad to
			// have added at least one, or the index throws into the catch below.
			if (deviceType == DeviceCommands.DeviceType.UNKNOWN)
			{
				deviceType = allowedDeviceTypes[0];
			}
			if (!allowedDeviceTypes.Contains(deviceType))
			{
				errorMessage = Localizer.Localize(StringTable.LookupString(1125054897), MainForm.resourceManager, MainForm.cultureInfo);
				errorMessage = Localizer.Localize(errorMessage, StringTable.LookupString(1125054868), serialNumber.ToString());
				this.Invoke(new System.Windows.Forms.MethodInvoker(ShowConnectionError));
				return;
			}
			if (deviceModel == 15 && !RegistrySettings.IsShowHints())
			{
				RegistrySettings.SaveMachineName(deviceName);
			}
			// Each rejection disconnects first, then shows its dialog, then cancels back with
			// InvalidConnection, so the device is released before the modal dialog blocks.
			if (memoryManagement.GetSDCardState() != expectedSdCardState)
			{
				memoryManagement.Disconnect();
				MessageDialog dialog = new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125001889), MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125048086), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), deviceName), System.Windows.Forms.MessageBoxButtons.OK);
				dialog.ShowDialog();
				SetPreviousContext(Context.InvalidConnection);
				RaiseFailed();
				return;
			}
			if (activationState == 0)
			{
				memoryManagement.Disconnect();
				MessageDialog dialog = new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125001904), MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125001872), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), deviceName), System.Windows.Forms.MessageBoxButtons.OK);
				dialog.ShowDialog();
				SetPreviousContext(Context.InvalidConnection);
				RaiseFailed();
				return;
			}
			if (deviceModel == 15)
			{
				uint debug19 = memoryManagement.ReadDebugFunction(19);
				uint debug10 = memoryManagement.ReadDebugFunction(10);
				// Model 15 is refused with NetworkNotInactive when debug function 19 reads 2 and
				// debug function 10 is nonzero.
				if (debug19 == 2 && debug10 != 0)
				{
					memoryManagement.Disconnect();
					SetPreviousContext(Context.NetworkNotInactive);
					RaiseFailed();
					return;
				}
			}
			if (!MainForm.trialMode)
			{
				// The clock is synced only after every rejection check has passed, so a rejected
				// device never has its clock written.
				RtcClockSync.SyncRtc(ref memoryManagement);
			}
			if (deviceModel == 15)
			{
				// Firmware is compared as major, then minor as a number. For example 1.64 and 2.0
				// pass, while 1.63 and 1.9 get the ushort.MaxValue value instead.
				if (firmwareMajor > 1 || (firmwareMajor == 1 && firmwareMinor > 63))
				{
					fpgaVersion = ((!MainForm.trialMode) ? memoryManagement.GetFPGAVersion() : ushort.MaxValue);
				}
				else
				{
					fpgaVersion = ushort.MaxValue;
				}
			}
			if (deviceModel == 15)
			{
				networkState = memoryManagement.ReadDebugFunction(19);
				// uint.MaxValue is folded to 65535, the same network value RaiseFailed reports.
				// Models other than 15 leave networkState at 0.
				if (networkState == uint.MaxValue)
				{
					networkState = 65535u;
				}
			}
			hasAccessToken = AccessTokenService.ReadAccessToken(ref memoryManagement, deviceModel, out accessTokens);
			recordHeaders = new RecordHeader[1];
			int num3 = 0;
			recordHeaders[num3] = default(RecordHeader);
			recordHeaders[num3].Name = deviceName;
			recordHeaders[num3].Path = LocalizedResources.GetString25();
			recordHeaders[num3].Major = 0;
			recordHeaders[num3].Minor = 0;
			switch (deviceModel)
			{
			case 15:
				// Version file reading is allowed for model 15 above firmware 1.40 and always for
				// model 17. It also needs bit 15 of debug function 3 to be clear.
				if (firmwareMajor > 1 || (firmwareMajor == 1 && firmwareMinor > 40))
				{
					readVersionFile = true;
				}
				break;
			case 17:
				readVersionFile = true;
				break;
			}
			if (MainForm.trialMode)
			{
				recordHeaders[num3].Major = 19;
				recordHeaders[num3].Minor = 3;
			}
			else if (readVersionFile && (memoryManagement.ReadDebugFunction(3) & 0x8000u) == 0)
			{
				recordHeaders[num3].Path = ReadVersionName();
				recordHeaders[num3].Major = ReadVersionMajor();
				recordHeaders[num3].Minor = ReadVersionMinor();
			}
			if (DataAccess2.HasStoredFiles(deviceModel))
			{
				// A registry reset or trial mode leaves stored files and settings empty instead of
				// reading them from the device.
				if (!resetRegistry && !MainForm.trialMode)
				{
					storedFiles = FileStore.LoadStoredFiles(ref memoryManagement);
					settingsText = FileStore.ReadSettingsText(ref memoryManagement);
				}
				else
				{
					storedFiles = new ProfileSettings[0];
					settingsText = string.Empty;
				}
			}
		}
		catch (System.Exception ex)
		{
			ex.ToString();
		}
	}

	private void ReadDeviceFiles()
	{
		System.Collections.Generic.List<FolderInfo> folders = FileListReader.ListFiles(StringTable.LookupString(1125001977), ref memoryManagement);
		recordEntries = LoadRecordEntries(folders);
		secondaryEntries = LoadSecondaryEntries(folders);
		importRecords = LoadImportRecords(folders);
		archiveRecords = LoadArchiveRecords(folders);
		System.Collections.Generic.List<FolderInfo> dataFolders = FileListReader.ListFiles(StringTable.LookupString(1125042710), ref memoryManagement);
		System.Collections.Generic.List<DataFile> loadedDataFiles = LoadDataFiles(dataFolders);
		// Data files are merged with the ones held from before. Extra and backup lists below are
		// replaced outright.
		dataFiles = MergeDataFiles(dataFiles, loadedDataFiles);
		System.Collections.Generic.List<FolderInfo> extraFolders = FileListReader.ListFiles(StringTable.LookupString(1125001931), ref memoryManagement);
		extraDataFiles = LoadDataFiles(extraFolders);
		System.Collections.Generic.List<FolderInfo> backupFolders = FileListReader.ListFiles(StringTable.LookupString(1125001942), ref memoryManagement);
		backupDataFiles = LoadDataFiles(backupFolders);
	}

	private void ShowConnectionError()
	{
		MessageDialog dialog = new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125027143), MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125055137), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125055108), errorMessage), System.Windows.Forms.MessageBoxButtons.OK);
		dialog.ShowDialog();
		RaiseFailed();
	}

	private void ShowUnknownDeviceError()
	{
		MessageDialog dialog = new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125055132), MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize(StringTable.LookupString(1125055169), MainForm.resourceManager, MainForm.cultureInfo), System.Windows.Forms.MessageBoxButtons.OK);
		dialog.ShowDialog();
		RaiseFailed();
	}

	private void RebootDevice()
	{
		MessageDialog dialog = new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125027143), MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize(StringTable.LookupString(1125055017), MainForm.resourceManager, MainForm.cultureInfo), System.Windows.Forms.MessageBoxButtons.OK);
		dialog.ShowDialog();
		statusLabel.Text = Localizer.Localize(StringTable.LookupString(1125054998), MainForm.resourceManager, MainForm.cultureInfo);
		memoryManagement.RebootHandset();
		memoryManagement.Disconnect_Unplug();
	}

	private void ShowRebootDone()
	{
		MessageDialog dialog = new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125027143), MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize(StringTable.LookupString(1125055083), MainForm.resourceManager, MainForm.cultureInfo), System.Windows.Forms.MessageBoxButtons.OK);
		dialog.ShowDialog();
	}

	private void ShowConnectedStatus()
	{
		statusLabel.Text = Localizer.Localize(StringTable.LookupString(1125043694), MainForm.resourceManager, MainForm.cultureInfo);
	}

	private void ShowReadingInfoStatus()
	{
		statusLabel.Text = Localizer.Localize(StringTable.LookupString(1125055049), MainForm.resourceManager, MainForm.cultureInfo);
	}

	private void ShowReadingFilesStatus()
	{
		statusLabel.Text = Localizer.Localize(StringTable.LookupString(1125001760), MainForm.resourceManager, MainForm.cultureInfo);
	}

	private System.Collections.Generic.List<TextRecord> LoadRecordEntries(System.Collections.Generic.List<FolderInfo> folders)
	{
		System.Collections.Generic.List<TextRecord> list = new System.Collections.Generic.List<TextRecord>();
		foreach (FolderInfo item in folders)
		{
			if ((item.Folder.Attributes & 4) == 0 && item.Folder.FileName.StartsWith(StringTable.LookupString(1125001736), System.StringComparison.InvariantCulture))
			{
				list.AddRange(TextRecord.LoadFile(item.Path, ref memoryManagement));
			}
			// The two prefix checks are independent, so a name matching both loads the file twice.
			if ((item.Folder.Attributes & 4) == 0 && item.Folder.FileName.StartsWith(StringTable.LookupString(1125001754), System.StringComparison.InvariantCulture))
			{
				list.AddRange(TextRecord.LoadFile(item.Path, ref memoryManagement));
			}
		}
		return list;
	}

	private System.Collections.Generic.List<TextRecord> LoadSecondaryEntries(System.Collections.Generic.List<FolderInfo> folders)
	{
		System.Collections.Generic.List<TextRecord> list = new System.Collections.Generic.List<TextRecord>();
		foreach (FolderInfo item in folders)
		{
			if ((item.Folder.Attributes & 4) == 0 && item.Folder.FileName.StartsWith(StringTable.LookupString(1125001829), System.StringComparison.InvariantCulture))
			{
				list.AddRange(TextRecord.LoadFile(item.Path, ref memoryManagement));
			}
		}
		return list;
	}

	private System.Collections.Generic.List<ImportRecord> LoadImportRecords(System.Collections.Generic.List<FolderInfo> folders)
	{
		System.Collections.Generic.List<ImportRecord> list = new System.Collections.Generic.List<ImportRecord>();
		foreach (FolderInfo item in folders)
		{
			if ((item.Folder.Attributes & 4) == 0 && item.Folder.FileName.StartsWith(StringTable.LookupString(1125001847)))
			{
				list.AddRange(ImportRecord.LoadFile(item.Path, ref memoryManagement));
			}
		}
		return list;
	}

	private System.Collections.Generic.List<ArchiveRecord> LoadArchiveRecords(System.Collections.Generic.List<FolderInfo> folders)
	{
		System.Collections.Generic.List<ArchiveRecord> list = new System.Collections.Generic.List<ArchiveRecord>();
		foreach (FolderInfo item in folders)
		{
			if ((item.Folder.Attributes & 4) == 0 && item.Folder.FileName.StartsWith(StringTable.LookupString(1125001794)))
			{
				list.AddRange(ArchiveRecord.LoadFile(item.Path, ref memoryManagement));
			}
		}
		return list;
	}

	private System.Collections.Generic.List<DataFile> LoadDataFiles(System.Collections.Generic.List<FolderInfo> folders)
	{
		System.Collections.Generic.List<DataFile> list = new System.Collections.Generic.List<DataFile>();
		foreach (FolderInfo item in folders)
		{
			// Entries with attribute bit 4 set are skipped here and in every Load method. Files
			// whose LoadFrom fails are dropped.
			if ((item.Folder.Attributes & 4) == 0 && !item.Folder.FileName.StartsWith(StringTable.LookupString(1125001800)))
			{
				DataFile dataFile = new DataFile();
				if (dataFile.LoadFrom(item.Path, ref memoryManagement))
				{
					list.Add(dataFile);
				}
			}
		}
		// One fixed-path file is appended after the folder scan whenever it loads.
		DataFile dataFile2 = new DataFile();
		if (dataFile2.LoadFrom(StringTable.LookupString(1125001808), ref memoryManagement))
		{
			list.Add(dataFile2);
		}
		return list;
	}

	private System.Collections.Generic.List<DataFile> MergeDataFiles(System.Collections.Generic.List<DataFile> existing, System.Collections.Generic.List<DataFile> loaded)
	{
		if (existing == null)
		{
			existing = new System.Collections.Generic.List<DataFile>();
		}
		// The loaded list is modified and returned. Entries already held are appended only if the
		// loaded list lacks them, so loaded entries win on duplicates.
		foreach (DataFile item in existing)
		{
			if (!item.ContainsFile(loaded))
			{
				loaded.Add(item);
			}
		}
		return loaded;
	}

	private void ShowConnectingStatus()
	{
		statusLabel.Text = Localizer.Localize(StringTable.LookupString(1125024538), MainForm.resourceManager, MainForm.cultureInfo);
	}

	private void InitializeComponent()
	{
		statusLabel = new System.Windows.Forms.Label();
		progressBar = new System.Windows.Forms.ProgressBar();
		SuspendLayout();
		statusLabel.AutoSize = true;
		statusLabel.Font = new System.Drawing.Font(StringTable.LookupString(1125034428), 20f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
		statusLabel.Location = new System.Drawing.Point(119, 240);
		statusLabel.Name = StringTable.LookupString(1125054959);
		statusLabel.Size = new System.Drawing.Size(374, 23);
		statusLabel.TabIndex = 5;
		statusLabel.Text = StringTable.LookupString(1125054917);
		progressBar.Location = new System.Drawing.Point(123, 267);
		progressBar.Name = StringTable.LookupString(1125054775);
		progressBar.Size = new System.Drawing.Size(557, 23);
		progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
		progressBar.TabIndex = 4;
		base.Controls.Add(statusLabel);
		base.Controls.Add(progressBar);
		base.Name = StringTable.LookupString(1125054732);
		SetTitle(StringTable.LookupString(1125054826));
		base.Controls.SetChildIndex(progressBar, 0);
		base.Controls.SetChildIndex(statusLabel, 0);
		ResumeLayout(performLayout: false);
		PerformLayout();
	}
}
