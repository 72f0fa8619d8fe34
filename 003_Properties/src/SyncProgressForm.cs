using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SPiComms;

/// <summary>
/// Reads the connected device and synchronises it with the server: the customer's details are
/// checked, the records the connect screen read are sent, and the device's stored file is
/// exchanged. It then raises what the configuration and upgrade screens need. The work runs on a
/// worker thread, and every control update goes through Invoke.
/// </summary>
public sealed class SyncProgressForm : BaseForm
{
	private ProgressHandler handler;

	private MemoryManagement memoryManagement;
	private uint serialNumber;
	private DeviceCommands.DeviceType deviceType;
	private string projectName;
	private string siteName;
	private string locationName;
	private int connectionTimeout;
	private string deviceName;
	private List<ImportRecord> importRecords;
	private List<ArchiveRecord> archiveRecords;

	// What the screen raises.
	private RecordHeader[] entries = new RecordHeader[0];
	private Frame selectedFrame = new Frame();
	private SessionState session = new SessionState();
	private ProfileSettings[] settings = new ProfileSettings[0];
	private StatusInfo[] statusEntries = new StatusInfo[0];
	private int passwordId;
	private List<DataFile> previousDataFiles;

	private Thread syncThread;

	private System.ComponentModel.IContainer components;
	private Label statusLabel;
	private ProgressBar progressBar;

	public SyncProgressForm(Context current, Context next, Context previous, uint serialNumber, DeviceCommands.DeviceType deviceType, string projectName, string siteName, string locationName, ushort firmwareMajor, ushort firmwareMinor, ushort fpgaVersion, int versionMajor, int versionMinor, int connectionTimeout, string deviceName, int deviceModel, string deviceDescription, List<TextRecord> eventLogRange, List<TextRecord> eventList, List<ImportRecord> importRecords, List<ArchiveRecord> archiveRecords, List<DataFile> oldDataFiles, uint networkState, bool negotiateActive, ProfileSettings[] spectralSettings, byte accessTokens, bool hasAccessToken, string passcode, MemoryManagement memory) : base(current, next, previous)
	{
		InitializeComponent();
		ApplyStyle();
		ApplyTexts();
		ApplyFonts();
		// The screen works with the device until it raises its event.
		SetNavigationEnabled(false);
		this.serialNumber = serialNumber;
		this.deviceType = deviceType;
		this.projectName = projectName;
		this.siteName = siteName;
		this.locationName = locationName;
		this.connectionTimeout = connectionTimeout;
		this.deviceName = deviceName;
		// The lists are unset when the connect screen raised none.
		this.importRecords = importRecords ?? new List<ImportRecord>();
		this.archiveRecords = archiveRecords ?? new List<ArchiveRecord>();
		previousDataFiles = oldDataFiles ?? new List<DataFile>();
		memoryManagement = memory;
	}

	public void AddCompletedHandler(ProgressHandler handler)
	{
		this.handler = (ProgressHandler)Delegate.Combine(this.handler, handler);
	}

	private void ApplyStyle()
	{
		ApplyBaseTheme();
		statusLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
	}

	private void ApplyTexts()
	{
		SetTitle(Localizer.Localize("Synchronising the device", MainForm.resourceManager, MainForm.cultureInfo));
		statusLabel.Text = Localizer.Localize("Reading the device...", MainForm.resourceManager, MainForm.cultureInfo);
	}

	private void ApplyFonts()
	{
		statusLabel.Font = LocalizedResources.GetMessageFont();
	}

	protected override void Dispose(bool disposing)
	{
		// Stops the worker so it cannot Invoke on a disposed screen.
		if (syncThread != null)
		{
			try
			{
				syncThread.Abort();
				syncThread = null;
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
		syncThread = new Thread(SyncThread);
		syncThread.Start();
	}

	public override void RaiseCompleted()
	{
		RaiseProgress(GetNextContext());
	}

	public override void RaiseFailed()
	{
		RaiseProgress(GetPreviousContext());
	}

	private void RaiseProgress(Context context)
	{
		if (handler != null)
		{
			JobCompletedArgs args = new JobCompletedArgs(GetCurrentContext(), context, entries, selectedFrame, session);
			args.Settings = settings;
			args.StatusEntries = statusEntries;
			args.PasswordId = passwordId;
			args.PreviousDataFiles = previousDataFiles;
			handler(this, args);
		}
	}

	private void SyncThread()
	{
		Thread.Sleep(500);
		this.Invoke(new MethodInvoker(ReadDevice));
		Thread.Sleep(500);
		// Trial mode has no server, as everywhere in the program.
		if (!MainForm.trialMode)
		{
			this.Invoke(new MethodInvoker(ShowSyncingStatus));
			if (!SyncWithServer())
			{
				this.Invoke(new MethodInvoker(ShowSyncError));
				return;
			}
			Thread.Sleep(500);
		}
		this.Invoke(new MethodInvoker(RaiseCompleted));
	}

	/// <summary>
	/// The device's item: the version file the connect screen reads, 4 bytes (major, minor) or 12
	/// (an 8-byte name, major, minor), little-endian. A device without it holds no item.
	/// </summary>
	private void ReadDevice()
	{
		DataFile versionFile = new DataFile();
		if (!versionFile.LoadFrom(StringTable.LookupString(1125055319), ref memoryManagement))
		{
			return;
		}
		byte[] data = versionFile.ToBytes();
		if (data.Length != 4 && data.Length != 12)
		{
			return;
		}
		int offset = data.Length - 4;
		RecordHeader entry = default(RecordHeader);
		entry.Name = deviceName;
		entry.Path = (offset == 8) ? new string(Array.ConvertAll(data, b => (char)b), 0, 8) : LocalizedResources.GetString25();
		entry.Major = (short)((data[offset + 1] << 8) + data[offset]);
		entry.Minor = (short)((data[offset + 3] << 8) + data[offset + 2]);
		entries = new RecordHeader[] { entry };
	}

	/// <summary>
	/// Runs on the worker thread. The customer's details give the id the upgrade records with the
	/// device; any step the server refuses ends the synchronisation.
	/// </summary>
	private bool SyncWithServer()
	{
		if (!DatabaseOperations.ValidateUser(projectName, siteName, out passwordId))
		{
			return false;
		}
		if (!ImportRecord.SaveAll(importRecords, serialNumber, deviceType, projectName, siteName, locationName, connectionTimeout))
		{
			return false;
		}
		if (!ArchiveRecord.SaveAll(archiveRecords, serialNumber, deviceType, projectName, siteName, locationName, connectionTimeout))
		{
			return false;
		}
		int errorCode;
		if (!TextRecord.SaveRecord(ref previousDataFiles, serialNumber, deviceType, projectName, siteName, locationName, connectionTimeout, out errorCode))
		{
			return false;
		}
		string errorMessage;
		byte statusCode;
		return DatabaseFileSync.SyncStoredFileWithDatabase(ref memoryManagement, serialNumber, deviceType, projectName, siteName, locationName, out errorCode, out errorMessage, out statusCode) && errorCode == 0;
	}

	private void ShowSyncingStatus()
	{
		statusLabel.Text = Localizer.Localize("Synchronising with the server...", MainForm.resourceManager, MainForm.cultureInfo);
	}

	private void ShowSyncError()
	{
		MessageDialog dialog = new MessageDialog(this.Parent, Localizer.Localize("Synchronisation failed", MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize("The device could not be synchronised with the server. Check the connection and try again.", MainForm.resourceManager, MainForm.cultureInfo), MessageBoxButtons.OK);
		dialog.ShowDialog();
		dialog.Dispose();
		RaiseFailed();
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
		Name = "SyncProgressForm";
		Controls.SetChildIndex(progressBar, 0);
		Controls.SetChildIndex(statusLabel, 0);
		ResumeLayout(false);
		PerformLayout();
	}
}
