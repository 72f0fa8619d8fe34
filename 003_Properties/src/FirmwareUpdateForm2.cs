/*
 * Runs a device update on a worker thread while this screen shows its progress. The update can
 * install firmware, copy profile files to the device's SD card, switch groups on or off, and
 * delete artwork files from the device. The constructor stores the work lists and subscribes to
 * the comms engine's progress and text events. OnLoad starts DoProcess on a new thread. DoProcess
 * and the event handlers write shared fields such as counters, label strings and flags, then run
 * small UI methods through Invoke that read those fields, so each field must be set before its
 * Invoke. Most failure paths show a dialog and raise failure; success disconnects and raises
 * completion.
 */
using System;

using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SPiComms;
using System.Xml.Serialization;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;

using Microsoft.Win32.SafeHandles;

public sealed class FirmwareUpdateForm2 : BaseForm
{
	/// <summary>
	/// Flags for SetThreadExecutionState. Continuous keeps the other flags in force until a later
	/// call replaces them.
	/// </summary>
	[Flags]
	public enum ThreadExecutionState : uint
	{
		SystemRequired = 0x00000001,
		DisplayRequired = 0x00000002,
		AwayModeRequired = 0x00000040,
		Continuous = 0x80000000
	}

	/// <summary>
	/// The Win32 call returns the previous state, or 0 when it fails, and DoProcess checks for that
	/// 0.
	/// </summary>
	[DllImport("kernel32.dll", EntryPoint="SetThreadExecutionState", CharSet=CharSet.Auto, SetLastError=true)]
	private static extern uint SetThreadExecutionState(ThreadExecutionState esFlags);
	
	/// <summary>
	/// The device connection from the caller, stored by reference. Its events are subscribed in the
	/// constructor and unsubscribed in Dispose, and DoProcess passes this field by ref to the
	/// MemoryWriter, FileStore and DataAccess2 helpers.
	/// </summary>
	private SPiComms.MemoryManagement m_CommsEngine;
	private ushort m_FirmwareMajor;
	private Frame m_Firmware;
	private SessionState m_PresetPacket;
	private uint m_SerialNumber;
	private string m_ThemeName;
	private string m_ThemeArtist;
	private DeviceCommands.DeviceType m_DeviceType;
	private string m_DeviceName;
	private int m_DeviceModel;
	private string m_DeviceDescription;
	private int m_AutoUpdateMinsInterval;
	private System.ComponentModel.IContainer components;
	/// <summary>
	/// WriteFileListHeader uses these fonts to style each part of the rich-text header. Dispose
	/// releases them only when disposing is true.
	/// </summary>
	private Font	HighlightedFontBig = new Font(FontFamily.GenericSerif, 11, FontStyle.Bold);
	private Font	HighlightedFontSmall = new Font(FontFamily.GenericSerif, 11, FontStyle.Bold);
	private Font	NormalFontSmall = new Font(FontFamily.GenericSerif, 10, FontStyle.Regular);
	private Font	NormalFontTiny = new Font(FontFamily.GenericSerif, 10, FontStyle.Bold);
	private Font	ExtraTinyFont = new Font(FontFamily.GenericSerif, 9, FontStyle.Regular);
	private SolidBrush BlackBrush = new SolidBrush(Color.Black);
	private RecordHeader[] m_RecordsToCopy = new RecordHeader[0];
	private RecordHeader[] m_RecordsToCheck = new RecordHeader[0];
	/// <summary>
	/// Files written to the device, in array order. WriteFileListHeader reads the entry at
	/// m_iCurrentFileIndex.
	/// </summary>
	private ProfileSettings[] m_NewFilesToCopy = new ProfileSettings[0];
	/// <summary>
	/// DoProcess turns these into the StoredFiles record list, which follows each file written or
	/// removed and is saved to the device.
	/// </summary>
	private ProfileSettings[] m_PresetFilesToCopy = new ProfileSettings[0];
	private ProfileSettings[] m_OldFilesToDelete = new ProfileSettings[0];
	/// <summary>
	/// Groups switched on after all 64 groups have been switched off.
	/// </summary>
	private StatusInfo[] m_GroupsToActivate = new StatusInfo[0];
	
	private List<DataFile> m_TilesToCopy = new List<DataFile>();
	/// <summary>
	/// Only entries whose IsLoaded is true are used, and their file is deleted from the device.
	/// </summary>
	private List<ArchiveRecord> m_ArtworkToCopy = new List<ArchiveRecord>();
	
	private System.Windows.Forms.Label OperationLabel;
	private System.Windows.Forms.Label FileInfo;
	private System.Windows.Forms.ProgressBar progressCopy;
	private System.Windows.Forms.Label TitleLabel;
	private System.Windows.Forms.Label TimeRemaining;
	private System.Windows.Forms.Label StatusLabel;
	private System.Windows.Forms.Label WarningLabel;
	private System.Windows.Forms.RichTextBox FileHeader;
	private System.Windows.Forms.Label BytesTransferred;
	private System.Windows.Forms.ProgressBar BigProgress;
	private System.Windows.Forms.WebBrowser webBrowserAd120x600;
	private System.Windows.Forms.WebBrowser webBrowserAd728x90;
	private System.Windows.Forms.WebBrowser webBrowserAd160x600;
	private System.Windows.Forms.Timer timerShowAds;
	
	// date/time used to calulate remaining time
	private DateTime m_StartTime;
	/// <summary>
	/// Time of the last shown byte-based estimate. UpdateRemainingTime_bytes uses it to limit how
	/// often the label changes.
	/// </summary>
	private DateTime m_LastTimeUpdate;
	// interval between calculating remaining time to decide if we should recalc
	private int m_iTimeUpdateIntervalSecs = 1;
	/// <summary>
	/// Last estimate shown. 0 means none yet, and UpdateTime then accepts any positive value.
	/// </summary>
	private int m_iLastSecondsRemaining;
	
	/// <summary>
	/// Step number shown as "current of total". UpdateDetails also copies it into
	/// BigProgress.Value.
	/// </summary>
	private int m_iCurrentFileCount;
	/// <summary>
	/// Total number of steps. SetBigProgressToNormal copies it into BigProgress.Maximum.
	/// </summary>
	private int m_iTotalFileCount;
	private int m_iCurrentFileIndex;
	private int m_iCurrentFilePercent;
	/// <summary>
	/// The worker fills these texts just before invoking UpdateDetails, UpdateStepText or
	/// UpdateLabelText, which read them on the UI thread.
	/// </summary>
	private string m_sCurrentLabelText;
	private string m_sCurrentStepText;
	private string m_sCurrentDetailText;
	private string m_szOperationLabelText;
	private string m_szTimeLeftMessage;
	private string m_szInfoString;
	private string m_szRemainingText;
	/// <summary>
	/// Read only by UpdateDetails: true shows the TimeRemaining label, false hides it.
	/// </summary>
	private bool m_bShowTimeRemaining;
	private bool m_bIsReadOnlyFile;
	/// <summary>
	/// Last byte counts from the comms engine, read by UpdateRemainingTime_bytes.
	/// </summary>
	private uint m_uiBytesWritten;
	private long m_lBytesTotal;
	private string m_szMessageText = string.Empty;
	private string m_szMessageTitle = string.Empty;

	/// <summary>
	/// Worker running DoProcess. Dispose aborts it if it is still set.
	/// </summary>
	private Thread m_ProcessThread;		
	
	/// <summary>
	/// InitializeComponent must run first, because ApplyColours, ResetLabels, SetFonts and LoadAds
	/// all use the controls it creates.
	/// </summary>
	public FirmwareUpdateForm2(Context current, Context next, Context saveContext, Context previous, ProfileSettings[] NewFilesToCopy, ProfileSettings[] PresetFilesToCopy, ushort FirmwareMajor, ushort FirmwareMinor, Frame firmware, SessionState presetPacket, ref SPiComms.MemoryManagement CommsEngine, uint SerialNumber, string ThemeName, string ThemeArtist, string DeviceName, DeviceCommands.DeviceType DeviceType, List<ArchiveRecord> Tiles, List<DataFile> TilesToCopyToDevice, StatusInfo[] GroupsToActivate, int AutoUpdateMinsInterval, int DeviceModel, string DeviceDescription) : base(current, next, previous)
	{
		InitializeComponent();

		m_DeviceType = DeviceType;
		m_DeviceName = DeviceName;
		m_DeviceModel = DeviceModel;
		m_DeviceDescription = DeviceDescription;
		
		SetNavigationEnabled(false);
		
		ApplyColours();
		
		ResetLabels();
		
		SetFonts();
		
		this.LoadAds();
		
		// With model 15 and firmware enabled, the screen after this one is saveContext.
		if (m_DeviceModel == 15 && firmware.IsEnabled())
		{
			SetNextContext(saveContext);
		}
		
		m_CommsEngine = CommsEngine;
		// The engine raises these events on its own thread, the worker here, so each handler
		// passes the UI work on through Invoke.
		m_CommsEngine.SetProgressBytes += new SetProgressBytesEventHandler(OnSetProgressBytes);
		m_CommsEngine.SetText += new SetTextEventHandler(OnSetText);
		
		m_CommsEngine.SetRemainingText += new SetTextEventHandler(OnSetRemainingText);
		
		// Lets UpdateDetails show the time label until a step turns it off.
		m_bShowTimeRemaining = true;
		
		m_NewFilesToCopy = NewFilesToCopy;
		m_PresetFilesToCopy = PresetFilesToCopy;
		m_GroupsToActivate = GroupsToActivate;
		m_Firmware = firmware;
		m_PresetPacket = presetPacket;
		m_FirmwareMajor = FirmwareMajor;
		m_ArtworkToCopy = Tiles;
		m_SerialNumber = SerialNumber;
		m_ThemeName = ThemeName;
		m_ThemeArtist = ThemeArtist;
		m_AutoUpdateMinsInterval = AutoUpdateMinsInterval;
	}
	
	/// <summary>
	/// Aborts a running worker and ignores any error from that. It then removes the event handlers
	/// so the engine stops calling into this form.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if (m_ProcessThread != null)
		{
			try
			{
				m_ProcessThread.Abort();
				m_ProcessThread = null;
			}
			catch
			{
			}
		}
		
		// Removing a handler with a new delegate works because delegates are equal when they have
		// the same target and method.
		m_CommsEngine.SetProgressBytes -= new SetProgressBytesEventHandler(OnSetProgressBytes);
		m_CommsEngine.SetText -= new SetTextEventHandler(OnSetText);
		m_CommsEngine.SetRemainingText -= new SetTextEventHandler(OnSetRemainingText);

		// Managed resources are freed only on an explicit dispose, not from a finalizer.
		if(disposing)
		{
			if(components != null)
			{
				components.Dispose();
			}
			HighlightedFontBig.Dispose();
			HighlightedFontSmall.Dispose();
			NormalFontSmall.Dispose();
			NormalFontTiny.Dispose();
			ExtraTinyFont.Dispose();
			BlackBrush.Dispose();
		}
		
		base.Dispose(disposing);
	}
	
	public override void UserHasLeftProcessScreen()
	{
		base.UserHasLeftProcessScreen ();
	}
	
	/// <summary>
	/// From here on DoProcess runs off the UI thread, so every control change it makes goes through
	/// Invoke.
	/// </summary>
	public override void OnLoad()
	{
		base.OnLoad ();
		 
		// The thread is not a background thread, so it keeps the process alive until DoProcess
		// returns.
		m_ProcessThread = new Thread(new ThreadStart(DoProcess));
		m_ProcessThread.Start();
	}
	
	private void ApplyColours()
	{
		ApplyBaseTheme();
		
		// Each label colour comes from a colour name turned into a Color.
		this.OperationLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
		this.FileInfo.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
		this.TimeRemaining.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
		this.BytesTransferred.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
		this.TitleLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
	}
	
	private void ResetLabels()
	{
		// The inner Localize looks up the resource text. The outer call combines that text with
		// m_DeviceName through the given token.
		SetTitle(Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125001636), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), m_DeviceName));
		this.TitleLabel.Text = Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125001615), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), m_DeviceName);
		// Stored here so UpdateTime can fill in minutes and seconds without a new lookup.
		m_szTimeLeftMessage = Localizer.Localize(StringTable.LookupString(1125001720), MainForm.resourceManager, MainForm.cultureInfo);
		this.WarningLabel.Text = Localizer.Localize(StringTable.LookupString(1125001536), MainForm.resourceManager, MainForm.cultureInfo);
	}
	
	private void SetFonts()
	{
		this.OperationLabel.Font = LocalizedResources.GetMessageFont();
		this.FileInfo.Font = LocalizedResources.GetMessageFont();
		this.TimeRemaining.Font = LocalizedResources.GetMessageFont();
		this.BytesTransferred.Font = LocalizedResources.GetMessageFont();
		this.TitleLabel.Font = LocalizedResources.GetMessageFont();
	}
	
	private void LoadAds()
	{
		// Builds each ad URL from a slot-specific base, the device type number, the language and
		// the saved token. The browsers stay hidden until the timer ticks.
		string szToken = RegistrySettings.LoadAuthToken();
		string szDeviceType = string.Empty;
		string szLanguage = LocalizedResources.GetString32();
		// The byte cast keeps only the low 8 bits of the enum value, and the invariant culture
		// gives a plain decimal, for example "3".
		int iDeviceType = (byte)m_DeviceType;
		szDeviceType = iDeviceType.ToString(CultureInfo.InvariantCulture);
		
		this.webBrowserAd160x600.Url = new Uri(StringTable.LookupString(1124999939) + szDeviceType + StringTable.LookupString(1125024051) + szLanguage + StringTable.LookupString(1125024001) + szToken);
		this.webBrowserAd728x90.Url = new Uri(StringTable.LookupString(1124999842) + szDeviceType + StringTable.LookupString(1125024051) + szLanguage + StringTable.LookupString(1125024001) + szToken);
		this.webBrowserAd120x600.Url = new Uri(StringTable.LookupString(1124999872) + szDeviceType + StringTable.LookupString(1125024051) + szLanguage + StringTable.LookupString(1125024001) + szToken);
		
		this.timerShowAds.Enabled = true;
	}
	
	// Show all ads
	private void ShowAds()
	{
		this.webBrowserAd160x600.Visible = true;
		this.webBrowserAd728x90.Visible = true;
		this.webBrowserAd120x600.Visible = true;
	}
	
	private void OnSetProgressEvent(object sender, SetProgressEventArgs e)
	{
		OnSetProgress(e.iProgress);
	}
	
	/// <summary>
	/// Called on the engine's thread; OnSetProgress moves the work to the UI.
	/// </summary>
	private void OnSetProgressBytes(object sender, SetProgressBytesEventArgs e)
	{
		OnSetProgress(e.uiBytesWritten, e.lBytesTotal);
	}
	
	private void OnSetText(object sender, SetTextEventArgs e)
	{
		OnSetText(e.Text);
	}
	
	private void OnSetRemainingText(object sender, SetTextEventArgs e)
	{
		SetRemainingText(e.Text);
	}
	
	/// <summary>
	/// Runs on the UI thread for the file at m_iCurrentFileIndex. DoProcess sets that index before
	/// invoking this method.
	/// </summary>
	private void WriteFileListHeader()
	{
		this.FileHeader.Clear();
		this.FileHeader.Visible = true;
		// SelectionFont is set before each AppendText so the appended text takes that font. The
		// title is bold and the date and description are regular.
		this.FileHeader.SelectionFont = HighlightedFontSmall;
		this.FileHeader.AppendText(m_NewFilesToCopy[m_iCurrentFileIndex].Label() + StringTable.LookupString(1125044592));
		this.FileHeader.SelectionFont = NormalFontTiny;
		this.FileHeader.AppendText(StringTable.LookupString(1124999782));
		this.FileHeader.SelectionFont = NormalFontSmall;
		this.FileHeader.AppendText(m_NewFilesToCopy[m_iCurrentFileIndex].Created().ToString() + StringTable.LookupString(1125044592));
		this.FileHeader.SelectionFont = NormalFontSmall;
		this.FileHeader.AppendText(m_NewFilesToCopy[m_iCurrentFileIndex].Description());
		// Puts the caret back at the start so the top of the header stays in view.
		this.FileHeader.SelectionStart = 0;
		this.FileHeader.SelectionLength = 0;
	}
	
	private void HideFileHeader()
	{
		this.FileHeader.Visible = false;
	}
	
	private void HideBytesTransferred()
	{
		this.BytesTransferred.Visible = false;
	}
	
	private void ClearLabel()
	{
		this.BytesTransferred.Text = string.Empty;
	}
	
	private void ShowBytesTransferred()
	{
		this.BytesTransferred.Visible = true;
	}
	
	private void SetInactiveStatusMessageToBigLabel()
	{
		this.StatusLabel.Text = string.Empty;
	}
	
	private void ShowOperationLabel()
	{
		this.OperationLabel.Visible = true;
	}
	
	private void SetProgressToMarque()
	{
		this.progressCopy.Style = ProgressBarStyle.Marquee;
	}
	
	/// <summary>
	/// Only sets Maximum. A ProgressBar throws if Value goes above Maximum, so DoProcess calls this
	/// again after each increase of the total.
	/// </summary>
	private void SetBigProgressToNormal()
	{
		this.BigProgress.Maximum = m_iTotalFileCount;
	}
	
	private void ShowProgress()
	{
		this.progressCopy.Visible = true;
	}
	
	private void HideProgress()
	{
		this.progressCopy.Visible = false;
	}
	
	/// <summary>
	/// The main bulk of the work
	/// </summary>
	private void DoProcess()
	{
		// Example: 3 files with firmware and a model other than 15 gives a total of 4. Firmware is
		// step 1 and the files are steps 2 to 4.
		m_iCurrentFileCount = 0;
		m_iTotalFileCount += m_RecordsToCopy.Length;
		m_iTotalFileCount += m_NewFilesToCopy.Length;
		
		int i;
		int iResult;
		MemoryStream memRead;
		int iGroup;
		bool bOverwriteFile = true;
		uint uiSpacerCount;
		byte ucGroup;
		bool bSameName = true;

		// Prevent the computer from going to sleep while we work
		if (SetThreadExecutionState(ThreadExecutionState.Continuous | ThreadExecutionState.SystemRequired | ThreadExecutionState.AwayModeRequired) == 0) // Failure
		{
			// The first request, which includes away mode, returned 0, so the call is retried
			// without AwayModeRequired.
			SetThreadExecutionState(ThreadExecutionState.Continuous | ThreadExecutionState.SystemRequired);
		}

		// User has requested a firmware update operation
		if (m_Firmware.IsEnabled())
		{
			// Add a step for the firmware to the progress bar
			m_iTotalFileCount += 1;
			
			// Clears any status text left over before the firmware steps begin.
			this.Invoke(new MethodInvoker(SetInactiveStatusMessageToBigLabel));
			m_StartTime = DateTime.Now;
			// An interval of 0 lets UpdateRemainingTime_bytes refresh on every progress event
			// during the firmware install. File copies set it back to 1.
			m_iTimeUpdateIntervalSecs = 0;
			this.Invoke(new MethodInvoker(SetBigProgressToNormal));
			
			// Model 15 adds its own step. For example, with no files the total becomes 2 and the
			// counter goes 1 then 2.
			if (m_DeviceModel == 15)
			{
				m_iCurrentFileCount += 1;
				m_iTotalFileCount += 1;
				m_sCurrentLabelText = string.Empty;
				m_szOperationLabelText = Localizer.Localize(StringTable.LookupString(1125026224), MainForm.resourceManager, MainForm.cultureInfo);
				m_sCurrentStepText = string.Empty;
				m_sCurrentDetailText = string.Empty;
				m_bIsReadOnlyFile = false;
				this.Invoke(new MethodInvoker(SetBigProgressToNormal));
				this.Invoke(new MethodInvoker(UpdateDetails));
				this.Invoke(new MethodInvoker(UpdateLabelText));
				
				// For model 15, data, checksum and version are written in this order before
				// InstallFirmware runs.
				MemoryWriter.WriteFirmwareData(ref m_CommsEngine, m_Firmware.Payload);
				// The checksum is computed from the firmware itself and written between the data
				// and the version.
				MemoryWriter.WriteChecksum(ref m_CommsEngine, m_Firmware.ComputeChecksum());
				MemoryWriter.WriteVersion(ref m_CommsEngine, m_Firmware.MajorVersion, m_Firmware.MinorVersion);
			}

			// Counts the InstallFirmware step.
			m_iCurrentFileCount += 1;
			m_sCurrentLabelText = Localizer.Localize(StringTable.LookupString(1125001395), MainForm.resourceManager, MainForm.cultureInfo);
			m_sCurrentStepText = Localizer.Localize(StringTable.LookupString(1125001371), MainForm.resourceManager, MainForm.cultureInfo);
			// The detail text is major version, separator, minor version.
			m_sCurrentDetailText = m_Firmware.MajorVersion.ToString() + StringTable.LookupString(1125033602) + m_Firmware.MinorVersion.ToString();
			m_bIsReadOnlyFile = false;
			this.Invoke(new MethodInvoker(UpdateDetails));
			
			memRead = new MemoryStream();
			memRead.Write(m_Firmware.Payload, 0, m_Firmware.Payload.Length);
			
			// Any exception here, including one thrown by Invoke, goes to the catch below.
			try
			{	
				this.Invoke(new MethodInvoker(ClearLabel));
				this.Invoke(new MethodInvoker(ShowBytesTransferred));
				m_StartTime = DateTime.Now;
				// Invoke waits until the modal failure dialog is closed, so RaiseFailed runs only
				// after the user dismisses it.
				if(!m_CommsEngine.InstallFirmware(memRead, m_Firmware.MajorVersion, m_Firmware.MinorVersion))
				{
					memRead.Close();
					m_CommsEngine.Disconnect();
					
					this.Invoke(new MethodInvoker(FirmwareFailure));
					// Complete OnClosing event of the Window and close down
					this.Invoke(new MethodInvoker(RaiseFailed));
					return;
				}
			}
			catch
			{
				// The stream is closed and the device disconnected before any UI is shown.
				memRead.Close();
				m_CommsEngine.Disconnect();
				
				// If Invoke itself fails, the form is assumed gone and the thread returns without
				// calling RaiseFailed.
				try
				{
					this.Invoke(new MethodInvoker(FirmwareFailure));
				}
				catch
				{
					return;
				}
				
				// Complete OnClosing event of the Window and close down
				this.Invoke(new MethodInvoker(RaiseFailed));
				return;
			}

			this.Invoke(new MethodInvoker(HideBytesTransferred));
			memRead.Close();

			// Model 15 stops after the firmware; no files, groups or artwork are processed.
			if (m_DeviceModel == 15)
			{
				// Skips all later work, including the final Disconnect and the sleep-state reset
				// at the end.
				this.Invoke(new MethodInvoker(RaiseCompleted));
				return;
			}
		}
		
		// Path of a default tile file that is removed near the end.
		string szDefaultSystemTileFilePath;
		
		// Copy files to device
		if (m_NewFilesToCopy.Length != 0)
		{
			// Used for writing the file list occasionally so it is still on the device if the transfer breaks off
			uiSpacerCount = 0;
			
			// In trial mode no device calls are made; each file only waits 200 ms and moves the
			// counters along.
			if(!MainForm.trialMode)
			{
				// Enter SD Card Update Mode
				m_CommsEngine.SetSDCardUpdateStatus(true);
			}
			
			// Attribute bits written for the current file.
			byte ucAttributes;
			// Record list of stored files. Each written file sets its CRC here, and each read-only
			// file is removed. The list is written to the device every so often and once more at
			// the end.
			List<DeviceTag> StoredFiles = FileStore.ConvertToRecords(m_PresetFilesToCopy);
			
			this.Invoke(new MethodInvoker(SetBigProgressToNormal));
			
			DateTime dtLastSync;
			
			// Any failure inside the loop shows CopyFailure, raises failure and leaves DoProcess.
			for (i = 0; i < m_NewFilesToCopy.Length; i += 1)
			{	
				// Update the GUI as we go along
				m_iCurrentFileCount += 1;
				// Counts files since the last save of StoredFiles. With no read-only files the
				// list is saved after files 51, 102 and so on.
				uiSpacerCount += 1;
				m_iCurrentFileIndex = i;
				m_sCurrentLabelText = m_NewFilesToCopy[i].FilePath();
				byte ucAttributeMask;
				m_sCurrentDetailText = m_NewFilesToCopy[i].Created().ToShortDateString() + StringTable.LookupString(1125034190);
				
				// Read-only files get the shorter label format in UpdateDetails.
				m_bIsReadOnlyFile = m_NewFilesToCopy[i].IsReadOnly();
				
				this.Invoke(new MethodInvoker(SetInactiveStatusMessageToBigLabel));
				m_StartTime = DateTime.Now;
				m_iTimeUpdateIntervalSecs = 1;
				this.Invoke(new MethodInvoker(ClearLabel));
				this.Invoke(new MethodInvoker(WriteFileListHeader));
				// Invoke is synchronous, so UpdateDetails sees false and hides the time label.
				// Setting it back to true affects only later UpdateDetails calls.
				m_bShowTimeRemaining = false;
				this.Invoke(new MethodInvoker(HideProgress));
				this.Invoke(new MethodInvoker(UpdateDetails));
				this.Invoke(new MethodInvoker(ShowBytesTransferred));
				m_bShowTimeRemaining = true;
				
				if (!MainForm.trialMode)
				{
					// A read-only entry is only deleted from the device if present and dropped
					// from StoredFiles. No data is written for it.
					if (m_NewFilesToCopy[i].IsReadOnly())
					{
						if (m_CommsEngine.FileExists(m_NewFilesToCopy[i].FilePath()))
						{
							if (m_CommsEngine.DeleteFile(m_NewFilesToCopy[i].FilePath()) != 1)
							{
								Invoke(new MethodInvoker(CopyFailure));
								// Complete OnClosing event of the Window and close down
								Invoke(new MethodInvoker(RaiseFailed));
								return;
							}
							// Pauses 250 ms after a successful delete before the next device
							// command.
							Thread.Sleep(250);
						}
						
						FileStore.RemoveByName(ref StoredFiles, m_NewFilesToCopy[i].FilePath());
					}
					else
					{
						try
						{
							// An existing file is reused by emptying it in place while bSameName
							// holds. Otherwise it is deleted and created again.
							if (m_CommsEngine.FileExists(m_NewFilesToCopy[i].FilePath()))
							{			
								if (bSameName == true)
								{
									if (m_CommsEngine.OpenFile(m_NewFilesToCopy[i].FilePath()) == true)
									{
										if (m_CommsEngine.ClearFileContents() == true)
										{
											// Existing file has been emptied, so reuse it
											bOverwriteFile = false;
											
											m_CommsEngine.CloseFile();
										}
										else
										{
											// The NAK byte from the failed clear decides what
											// happens next.
											SPiComms.CommsEngine.NAKTypes nak = m_CommsEngine.GetNAKByte();
											m_CommsEngine.CloseFile();
											// A NAK equal to the enum's zero value turns bSameName
											// off for this file and for all later files, because
											// it is never set back inside the loop. Any other NAK
											// stops the run.
											if (nak == default(SPiComms.CommsEngine.NAKTypes))
											{
												bSameName = false;
											}
											else
											{
												Invoke(new MethodInvoker(CopyFailure));
												// Complete OnClosing event of the Window and close down
												Invoke(new MethodInvoker(RaiseFailed));
												return;
											}
										}
									}
									else
									{
										Invoke(new MethodInvoker(CopyFailure));
										// Complete OnClosing event of the Window and close down
										Invoke(new MethodInvoker(RaiseFailed));
										return;
									}
								}
								// Fallback path: the existing file is deleted and bOverwriteFile
								// makes CreateFile run below.
								if (bSameName == false)
								{
									// As a backup plan we will delete the named file explicitly on the device
									if (m_CommsEngine.DeleteFile(m_NewFilesToCopy[i].FilePath()) == 1)
									{
										bOverwriteFile = true;
									}
									else
									{
										Invoke(new MethodInvoker(CopyFailure));
										// Complete OnClosing event of the Window and close down
										Invoke(new MethodInvoker(RaiseFailed));
										return;
									}
								}
							}
							else
							{
								// no file yet, so create a new one
								bOverwriteFile = true;
							}

							// Every path above sets bOverwriteFile. A reused file counts as
							// created, with result 1.
							if (bOverwriteFile == true)
							{
								iResult = m_CommsEngine.CreateFile(m_NewFilesToCopy[i].FilePath());
							}
							else
							{
								iResult = 1;
							}

							// Parent folders are missing, so create them and retry
							if ((iResult == 6) || (iResult == 0))
							{
								// Only folders that do not exist are created, because && skips
								// CreateFolder when FolderExists is true. A result other than 1
								// stops the run.
								foreach (String szParentDirectory in m_NewFilesToCopy[i].GetParentFolders())
								{
									if (!m_CommsEngine.FolderExists(szParentDirectory) && m_CommsEngine.CreateFolder(szParentDirectory) != 1)
									{
										Invoke(new MethodInvoker(CopyFailure));
										// Complete OnClosing event of the Window and close down
										Invoke(new MethodInvoker(RaiseFailed));
										return;
									}
								}
								
								// One retry. After it, only a result of 1 goes on.
								iResult = m_CommsEngine.CreateFile(m_NewFilesToCopy[i].FilePath());
							}
							
							if (iResult == 1)
							{
								// The whole payload is written from offset 0 in one call, and the
								// file is closed before its attributes are changed.
								if (m_CommsEngine.OpenFile(m_NewFilesToCopy[i].FilePath()))
								{
									m_StartTime = DateTime.Now;
									m_bShowTimeRemaining = false;
									this.Invoke(new MethodInvoker(UpdateDetails));
									m_bShowTimeRemaining = true;
									
									if (!m_CommsEngine.SDWriteFile(0u, m_NewFilesToCopy[i].Payload()))
									{
										m_CommsEngine.CloseFile();
										Invoke(new MethodInvoker(CopyFailure));
										// Complete OnClosing event of the Window and close down
										Invoke(new MethodInvoker(RaiseFailed));
										return;
									}
									
									m_CommsEngine.CloseFile();
									
									ucAttributes = 0;
									// Mask 192 covers the top two bits. Priority 1 sets bit 128
									// and priority 2 sets bit 64. Any other priority clears both;
									// for example priority 3 writes 0 under mask 192.
									ucAttributeMask = 192;
									if (m_NewFilesToCopy[i].Priority() == 1)
									{
										ucAttributes = 128;
									}
									else if (m_NewFilesToCopy[i].Priority() == 2)
									{
										ucAttributes = 64;
									}
									
									if (m_CommsEngine.SetFileAttributes(m_NewFilesToCopy[i].FilePath(), ucAttributes, ucAttributeMask) != 1)
									{
										Invoke(new MethodInvoker(CopyFailure));
										// Complete OnClosing event of the Window and close down
										Invoke(new MethodInvoker(RaiseFailed));
										return;
									}
									
									this.Invoke(new MethodInvoker(HideBytesTransferred));
									// The CRC is recorded only after data and attributes have been
									// written.
									FileStore.SetValueByName(ref StoredFiles, m_NewFilesToCopy[i].FilePath(), m_NewFilesToCopy[i].Crc());
									
									// Saves the record list to the device part way through, then
									// starts counting again.
									if (uiSpacerCount > 50)
									{
										m_szOperationLabelText = StringTable.LookupString(1124999800);
										this.Invoke(new MethodInvoker(UpdateLabelText));
										FileStore.WriteRecordsToFile(ref m_CommsEngine, StoredFiles);
										uiSpacerCount = 0;
									}
								}
								else
								{
									Invoke(new MethodInvoker(CopyFailure));
									// Complete OnClosing event of the Window and close down
									Invoke(new MethodInvoker(RaiseFailed));
									return;
								}
							}
							else
							{
								Invoke(new MethodInvoker(CopyFailure));
								// Complete OnClosing event of the Window and close down
								Invoke(new MethodInvoker(RaiseFailed));
								return;
							}
						}
						catch (System.Exception)
						{
							// Close port, attempt to clean up.
							m_CommsEngine.Disconnect();

							// If even the failure dialog cannot be invoked, the thread returns
							// without RaiseFailed.
							try
							{							
								// Device file operation has failed
								this.Invoke(new MethodInvoker(CopyFailure));
							}
							catch
							{
								return;
							}
							
							// Complete OnClosing event of the Window and close down
							this.Invoke(new MethodInvoker(RaiseFailed));
							return;
						}
					}
				}
				else
				{
					// Trial mode only.
					Thread.Sleep(200);
				}
			}
			
			// Ends the file stage.
			this.Invoke(new MethodInvoker(HideFileHeader));

			m_szOperationLabelText = StringTable.LookupString(1124999775);
			this.Invoke(new MethodInvoker(UpdateLabelText));
			
			// The record list is written before SD card update mode is left.
			if (!MainForm.trialMode)
			{
				FileStore.WriteRecordsToFile(ref m_CommsEngine, StoredFiles);
			}
			
			// Leave SD Card Update Mode
			if(!MainForm.trialMode)
			{
				m_CommsEngine.SetSDCardUpdateStatus(false);
			}
			
			int iRecordCount;
			// The date record is written only when a saved sync time exists for this serial
			// number, theme and artist.
			if (!MainForm.trialMode && DataAccess.TryLoadRecord(m_SerialNumber, m_ThemeName, m_ThemeArtist, out dtLastSync, out iRecordCount))
			{
				DataAccess2.WriteDateRecord(ref m_CommsEngine, DateTime.Now, dtLastSync, RecordHeader.StorageArea.Device);
			}
			
			if (!MainForm.trialMode)
			{
				// Runs only when there were files to copy and trial mode is off.
				DataAccess2.ApplyStatusChange(m_SerialNumber, m_ThemeName, m_ThemeArtist, m_AutoUpdateMinsInterval);
			}
		}
		
		// Switches off groups 1 to 64, then switches on the listed ones. ucGroup is a byte, so the
		// loop stops at 65 without wrapping.
		if ((m_GroupsToActivate.Length != 0) && (!MainForm.trialMode))
		{
			m_szOperationLabelText = StringTable.LookupString(1124999596);
			this.Invoke(new MethodInvoker(UpdateLabelText));
			this.Invoke(new MethodInvoker(ShowOperationLabel));
			this.Invoke(new MethodInvoker(SetProgressToMarque));
			
			// disable all groups
			for (ucGroup = 1; ucGroup <= 64; ucGroup += 1)
				m_CommsEngine.ActivateGroup(ucGroup, false);	
			
			// UpdateStepText joins this text with each group name.
			m_szOperationLabelText = StringTable.LookupString(1124999571);
			
			// The device results of ActivateGroup are not used here.
			for (iGroup = 0; iGroup < m_GroupsToActivate.Length; iGroup += 1)
			{
				m_sCurrentLabelText = m_GroupsToActivate[iGroup].GroupName;
				
				this.Invoke(new MethodInvoker(UpdateStepText));
				
				// GroupNumber is the group to activate.
				m_CommsEngine.ActivateGroup(m_GroupsToActivate[iGroup].GroupNumber, true);
			}
		}
		
		m_szOperationLabelText = StringTable.LookupString(1124999650);
		this.Invoke(new MethodInvoker(UpdateLabelText));
		
		// This runs whether or not files or groups were processed.
		foreach (ArchiveRecord artwork in m_ArtworkToCopy)
		{
			if (artwork.IsLoaded())
			{
				m_szOperationLabelText = StringTable.LookupString(1124999669);
				m_sCurrentLabelText = artwork.FilePath();
				
				this.Invoke(new MethodInvoker(UpdateStepText));
				
				if(m_CommsEngine.FileExists(artwork.FilePath()))
				{
					m_CommsEngine.DeleteFile(artwork.FilePath());
				}
			}
		}
		
		szDefaultSystemTileFilePath = StringTable.LookupString(1124999622);
		// The path comes from the string table, and the file is deleted only if the device reports
		// it exists.
		if(m_CommsEngine.FileExists(szDefaultSystemTileFilePath))
		{
			m_szOperationLabelText = StringTable.LookupString(1124999669);
			m_sCurrentLabelText = szDefaultSystemTileFilePath;
			this.Invoke(new MethodInvoker(UpdateStepText));
			
			m_CommsEngine.DeleteFile(szDefaultSystemTileFilePath);
		}
		
		// The device is disconnected before RaiseCompleted runs on the UI thread.
		m_CommsEngine.Disconnect();
		
		// A total of 0 means no firmware and no files. Group work does not add to the count. The
		// message is shown, and the next screen becomes Options before completion.
		if (m_iTotalFileCount == 0)
		{
			this.Invoke(new MethodInvoker(ShowNoneMessage));
			
			SetNextContext(Context.Options);
		}
		
		this.Invoke(new MethodInvoker(RaiseCompleted)); // Complete OnClosing event of the Window and close down
		
		// Reset the thread execution state
		SetThreadExecutionState(ThreadExecutionState.Continuous);
	}
	
	/// <summary>
	/// Runs on the UI thread and builds all text from the fields the worker set. It resets the
	/// per-file bar to 0 and moves BigProgress to the current step.
	/// </summary>
	private void UpdateDetails()
	{
		this.progressCopy.Value = 0;
		
		if (m_bIsReadOnlyFile)
		{
			this.OperationLabel.Text = Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125042334), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125042319), m_sCurrentLabelText);
		}
		else
		{
			// The three Localize calls each fill one token in turn: label, step, then detail.
			this.OperationLabel.Text = Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125000995), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125000969), m_sCurrentLabelText);
			this.OperationLabel.Text = Localizer.Localize(this.OperationLabel.Text, StringTable.LookupString(1125000988), m_sCurrentStepText);
			this.OperationLabel.Text = Localizer.Localize(this.OperationLabel.Text, StringTable.LookupString(1125026664), m_sCurrentDetailText);
		}
		
		if (m_bShowTimeRemaining)
		{
			this.TimeRemaining.Text = Localizer.Localize(StringTable.LookupString(1125001077), MainForm.resourceManager, MainForm.cultureInfo);
			this.TimeRemaining.Visible = true;
		}
		else
		{
			this.TimeRemaining.Visible = false;
		}
		
		this.progressCopy.Style = ProgressBarStyle.Continuous;
		// The file counter text fills the current and total counts into the localized template.
		this.FileInfo.Text = Localizer.Localize(Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125000866), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125000847), m_iCurrentFileCount.ToString()), StringTable.LookupString(1125000933), m_iTotalFileCount.ToString());
		
		this.OperationLabel.Visible = true;
		this.FileInfo.Visible = true;
		this.BytesTransferred.Visible = true;
		this.BigProgress.Value = m_iCurrentFileCount;
	}
	
	/// <summary>
	/// Joins the operation text and the current item with a separator.
	/// </summary>
	private void UpdateStepText()
	{
		this.OperationLabel.Text = m_szOperationLabelText + StringTable.LookupString(1125034190) + m_sCurrentLabelText;
	}
	
	/// <summary>
	/// Modal; the worker's Invoke waits until the user closes it.
	/// </summary>
	private void ShowNoneMessage()
	{
		MessageDialog dialog = new MessageDialog(this.Parent, StringTable.LookupString(1124999647), StringTable.LookupString(1124999476), MessageBoxButtons.OK);
		dialog.ShowDialog();
	}
	
	private void UpdateLabelText()
	{
		this.OperationLabel.Text = m_szOperationLabelText;
	}
	
	private void OnSetProgress(int iPercent)
	{
		m_iCurrentFilePercent = iPercent;
		this.Invoke(new MethodInvoker(UpdateTime));
	}
	
	/// <summary>
	/// Runs on the engine's thread.
	/// </summary>
	private void OnSetProgress(uint uiBytesWritten, long lBytesTotal)
	{
		m_uiBytesWritten = uiBytesWritten;
		m_lBytesTotal = lBytesTotal;
		// The multiplication is done in long, so bytes times 100 does not overflow. Example: 512
		// of 2048 bytes gives 51200 / 2048 = 25 percent.
		m_iCurrentFilePercent = (int)((long)uiBytesWritten * 100 / lBytesTotal);
		this.Invoke(new MethodInvoker(UpdateRemainingTime_bytes));
	}
	
	/// <summary>
	/// Display text from the device about the time remaining
	/// </summary>
	private void SetRemainingText(string szText)
	{
		m_szRemainingText = szText;
		this.Invoke(new MethodInvoker(UpdateRemainingText));
	}
	
	/// <summary>
	/// Display estimated remaining time for file transfers
	/// </summary>
	private void UpdateTime()
	{
		this.progressCopy.Value = m_iCurrentFilePercent;
		// Already on the UI thread here, so Invoke runs ShowProgress directly.
		this.Invoke(new MethodInvoker(ShowProgress));
		
		TimeSpan timeSpanTransferElapsed = DateTime.Now - m_StartTime;
		try
		{
			// calc seconds left for our transfer by multiplying amount remaining by seconds taken so far
			// then dividing by amount that we've completed
			int secondsRemain = (int)((100 - m_iCurrentFilePercent) * (timeSpanTransferElapsed.TotalSeconds/m_iCurrentFilePercent));
			// A result of exactly 0 clears the label. Negative results leave it unchanged.
			if (secondsRemain > 0)
			{
				// Only a lower estimate replaces the shown one, so the display never goes up. The
				// byte-based path also writes this field.
				if (secondsRemain < m_iLastSecondsRemaining || m_iLastSecondsRemaining == 0)
				{
					m_iLastSecondsRemaining = secondsRemain;
					int sec;
					// DivRem gives whole minutes and the leftover seconds.
					int min = Math.DivRem(secondsRemain, 60, out sec);
					TimeRemaining.Text = Localizer.Localize(Localizer.Localize(m_szTimeLeftMessage, StringTable.LookupString(1125000899), min.ToString(StringTable.LookupString(1125000915))), StringTable.LookupString(1125000922), sec.ToString(StringTable.LookupString(1125000915)));
					TimeRemaining.Visible = true;
				}
			}
			else if (secondsRemain == 0)
			{
				TimeRemaining.Text = string.Empty;
			}
		}
		catch
		{
		}
	}
	
	/// <summary>
	/// Display estimated remaining time and bytes transferred for file transfers
	/// </summary>
	private void UpdateRemainingTime_bytes()
	{
		TimeSpan TimeSoFar = DateTime.Now - m_StartTime;
		
		// calc seconds left for our transfer by multiplying amount remaining by seconds taken so far
		// then dividing by amount that we've completed
		int secondsRemain = (int)((m_lBytesTotal - m_uiBytesWritten) * (TimeSoFar.TotalSeconds/m_uiBytesWritten));
		
		// The progress bar moves on every event; only the time text is limited.
		this.progressCopy.Value = m_iCurrentFilePercent;
		this.Invoke(new MethodInvoker(ShowProgress));
		
		AppCleanup.ByteUnit unit;
		
		// Seconds is the seconds part (0 to 59) of the TimeSpan, not the total. With an interval
		// of 0 the check always passes.
		if ((DateTime.Now - m_LastTimeUpdate).Seconds >= m_iTimeUpdateIntervalSecs)
		{
			try
			{
				if (secondsRemain > 0)
				{
					m_iLastSecondsRemaining = secondsRemain;
					int sec;
					int min = Math.DivRem(secondsRemain, 60, out sec);
					TimeRemaining.Text = StringTable.LookupString(1124999518) + min.ToString(StringTable.LookupString(1125000915)) + StringTable.LookupString(1125031115) + sec.ToString(StringTable.LookupString(1125000915));
					TimeRemaining.Visible = true;
					m_LastTimeUpdate = DateTime.Now;
				}
				else if (secondsRemain == 0)
				{
					// when completed entire copy, then remove time remaining estimation
					TimeRemaining.Text = string.Empty;
					BytesTransferred.Text = string.Empty;
				}
			}
			catch
			{
			}
		}
		
		// The unit is chosen from the total, so both byte counts show in the same unit.
		unit = AppCleanup.GetByteUnit(m_lBytesTotal);
		BytesTransferred.Text = AppCleanup.FormatByteCount(m_uiBytesWritten, unit, false) + StringTable.LookupString(1125040427) + AppCleanup.FormatByteCount(m_lBytesTotal, unit, true);
	}
	
	private void UpdateRemainingText()
	{
		this.TimeRemaining.Text = m_szRemainingText;
	}
	
	/// <summary>
	/// Stores the engine's text and passes it to the UI thread.
	/// </summary>
	private void OnSetText(string szText)
	{
		m_szInfoString = szText;
		this.Invoke(new MethodInvoker(UpdateInfoText));
	}
	
	/// <summary>
	/// Only text that starts with a certain string-table prefix has an effect. It hides the file
	/// header, which shares its place with the status label, and shows the warning and status
	/// labels.
	/// </summary>
	private void UpdateInfoText()
	{
		if (m_szInfoString.StartsWith(StringTable.LookupString(1125000746)))
		{
			this.FileHeader.Visible = false;
			this.WarningLabel.Visible = true;
			this.StatusLabel.Text = StringTable.LookupString(1124999344) + m_szInfoString;
			this.StatusLabel.Visible = true;
		}
	}
	
	private void ShowMessage()
	{
		MessageDialog dialog = new MessageDialog(this.Parent, m_szMessageTitle, m_szMessageText, MessageBoxButtons.OK);
		dialog.ShowDialog();
	}
	
	/// <summary>
	/// Display dialogue informing that a device file operation has failed
	/// </summary>
	private void CopyFailure()
	{
		MessageDialog dialog = new MessageDialog(this.Parent, StringTable.LookupString(1124999298), StringTable.LookupString(1124999319), MessageBoxButtons.OK);
		dialog.ShowDialog();
	}
	
	/// <summary>
	/// Display dialogue informing that the firmware installation has failed
	/// </summary>
	private void FirmwareFailure()
	{
		MessageDialog dialog = new MessageDialog(this.Parent, StringTable.LookupString(1124999298), StringTable.LookupString(1124999198), MessageBoxButtons.OK);
		dialog.ShowDialog();
	}
	
	/// <summary>
	/// Scans all entries for an exact, case-sensitive FilePath match. An empty array gives false.
	/// </summary>
	private bool IsTileAlreadyInUserSpace(ProfileSettings taTile, ProfileSettings[] ataUser)
	{
		bool bFound = false;
		
		foreach (ProfileSettings taLoop in ataUser)
		{
			if (taTile.FilePath() == taLoop.FilePath())
			{
				bFound = true;
			}
		}
		
		return bFound;
	}
	
	/// <summary>
	/// The timer fires once: the first tick turns it off, so the ads appear 2500 ms after LoadAds.
	/// </summary>
	private void timerShowAds_Tick(object sender, System.EventArgs e)
	{
		this.timerShowAds.Enabled = false;
		
		this.ShowAds();
	}
	
	/// <summary>
	/// Only absolute http or https links are opened. Any other link text is ignored.
	/// </summary>
	private void FileHeader_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
	{
		Uri linkUri;
		if (Uri.TryCreate(e.LinkText, UriKind.Absolute, out linkUri) && (linkUri.Scheme == Uri.UriSchemeHttp || linkUri.Scheme == Uri.UriSchemeHttps))
		{
			System.Diagnostics.Process.Start(linkUri.AbsoluteUri);
		}
	}
	
	/// <summary>
	/// Creates and places the controls. Most start hidden, and DoProcess shows them. FileHeader and
	/// StatusLabel share one spot and are shown in turn. Each SetChildIndex(…, 0) moves a control
	/// to the front, so FileHeader, moved last, sits on top.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FirmwareUpdateForm2));
		this.OperationLabel = new System.Windows.Forms.Label();
		this.FileInfo = new System.Windows.Forms.Label();
		this.progressCopy = new System.Windows.Forms.ProgressBar();
		this.TitleLabel = new System.Windows.Forms.Label();
		this.TimeRemaining = new System.Windows.Forms.Label();
		this.StatusLabel = new System.Windows.Forms.Label();
		this.WarningLabel = new System.Windows.Forms.Label();
		this.FileHeader = new System.Windows.Forms.RichTextBox();
		this.BytesTransferred = new System.Windows.Forms.Label();
		this.BigProgress = new System.Windows.Forms.ProgressBar();
		this.webBrowserAd120x600 = new System.Windows.Forms.WebBrowser();
		this.webBrowserAd728x90 = new System.Windows.Forms.WebBrowser();
		this.webBrowserAd160x600 = new System.Windows.Forms.WebBrowser();
		this.timerShowAds = new System.Windows.Forms.Timer(this.components);
		this.SuspendLayout();
		// 
		// OperationLabel
		// 
		this.OperationLabel.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
		this.OperationLabel.Location = new System.Drawing.Point(152, 173);
		this.OperationLabel.Name = StringTable.LookupString(1125000582);
		this.OperationLabel.Size = new System.Drawing.Size(495, 26);
		this.OperationLabel.TabIndex = 6;
		this.OperationLabel.Text = StringTable.LookupString(1125000673);
		this.OperationLabel.Visible = false;
		// 
		// FileInfo
		// 
		this.FileInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.FileInfo.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
		this.FileInfo.Location = new System.Drawing.Point(152, 231);
		this.FileInfo.Name = StringTable.LookupString(1125000699);
		this.FileInfo.Size = new System.Drawing.Size(495, 20);
		this.FileInfo.TabIndex = 5;
		this.FileInfo.Text = StringTable.LookupString(1125000659);
		this.FileInfo.TextAlign = System.Drawing.ContentAlignment.TopRight;
		this.FileInfo.Visible = false;
		// 
		// progressCopy
		// 
		this.progressCopy.Location = new System.Drawing.Point(152, 145);
		this.progressCopy.Name = StringTable.LookupString(1125000487);
		this.progressCopy.Size = new System.Drawing.Size(495, 25);
		this.progressCopy.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
		this.progressCopy.TabIndex = 4;
		// 
		// TitleLabel
		// 
		this.TitleLabel.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
		this.TitleLabel.Location = new System.Drawing.Point(152, 65);
		this.TitleLabel.Name = StringTable.LookupString(1125000500);
		this.TitleLabel.Size = new System.Drawing.Size(497, 61);
		this.TitleLabel.TabIndex = 7;
		this.TitleLabel.Text = StringTable.LookupString(1124999294);
		this.TitleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		// 
		// TimeRemaining
		// 
		this.TimeRemaining.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
		this.TimeRemaining.Location = new System.Drawing.Point(403, 121);
		this.TimeRemaining.Name = StringTable.LookupString(1125000574);
		this.TimeRemaining.Size = new System.Drawing.Size(244, 22);
		this.TimeRemaining.TabIndex = 9;
		this.TimeRemaining.Text = StringTable.LookupString(1125000535);
		this.TimeRemaining.TextAlign = System.Drawing.ContentAlignment.TopRight;
		this.TimeRemaining.Visible = false;
		// 
		// StatusLabel
		// 
		this.StatusLabel.BackColor = System.Drawing.Color.Transparent;
		this.StatusLabel.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
		this.StatusLabel.ForeColor = System.Drawing.Color.White;
		this.StatusLabel.Location = new System.Drawing.Point(152, 269);
		this.StatusLabel.Name = StringTable.LookupString(1125000365);
		this.StatusLabel.Size = new System.Drawing.Size(497, 60);
		this.StatusLabel.TabIndex = 10;
		this.StatusLabel.Text = StringTable.LookupString(1125000322);
		this.StatusLabel.Visible = false;
		// 
		// WarningLabel
		// 
		this.WarningLabel.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
		this.WarningLabel.ForeColor = System.Drawing.Color.Salmon;
		this.WarningLabel.Location = new System.Drawing.Point(152, 329);
		this.WarningLabel.Name = StringTable.LookupString(1125000337);
		this.WarningLabel.Size = new System.Drawing.Size(497, 56);
		this.WarningLabel.TabIndex = 11;
		this.WarningLabel.Text = StringTable.LookupString(1125000422);
		this.WarningLabel.Visible = false;
		// 
		// FileHeader
		// 
		this.FileHeader.BackColor = System.Drawing.Color.Gainsboro;
		this.FileHeader.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
		this.FileHeader.ForeColor = System.Drawing.Color.Black;
		this.FileHeader.Location = new System.Drawing.Point(152, 269);
		this.FileHeader.Name = StringTable.LookupString(1125003199);
		this.FileHeader.Size = new System.Drawing.Size(495, 90);
		this.FileHeader.TabIndex = 13;
		this.FileHeader.Text = string.Empty;
		this.FileHeader.Visible = false;
		this.FileHeader.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.FileHeader_LinkClicked);
		// 
		// BytesTransferred
		// 
		this.BytesTransferred.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
		this.BytesTransferred.Location = new System.Drawing.Point(152, 121);
		this.BytesTransferred.Name = StringTable.LookupString(1125000438);
		this.BytesTransferred.Size = new System.Drawing.Size(245, 22);
		this.BytesTransferred.TabIndex = 14;
		this.BytesTransferred.Text = StringTable.LookupString(1125000401);
		this.BytesTransferred.Visible = false;
		// 
		// BigProgress
		// 
		this.BigProgress.BackColor = System.Drawing.SystemColors.Control;
		this.BigProgress.Location = new System.Drawing.Point(152, 202);
		this.BigProgress.Name = StringTable.LookupString(1125007275);
		this.BigProgress.Size = new System.Drawing.Size(495, 25);
		this.BigProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
		this.BigProgress.TabIndex = 17;
		// 
		// webBrowserAd120x600
		// 
		this.webBrowserAd120x600.AllowWebBrowserDrop = false;
		this.webBrowserAd120x600.IsWebBrowserContextMenuEnabled = false;
		this.webBrowserAd120x600.Location = new System.Drawing.Point(650, 65);
		this.webBrowserAd120x600.MinimumSize = new System.Drawing.Size(20, 20);
		this.webBrowserAd120x600.Name = StringTable.LookupString(1125000225);
		this.webBrowserAd120x600.ScrollBarsEnabled = false;
		this.webBrowserAd120x600.Size = new System.Drawing.Size(150, 325);
		this.webBrowserAd120x600.TabIndex = 18;
		this.webBrowserAd120x600.Visible = false;
		// 
		// webBrowserAd728x90
		// 
		this.webBrowserAd728x90.AllowWebBrowserDrop = false;
		this.webBrowserAd728x90.IsWebBrowserContextMenuEnabled = false;
		this.webBrowserAd728x90.Location = new System.Drawing.Point(0, 390);
		this.webBrowserAd728x90.MinimumSize = new System.Drawing.Size(20, 20);
		this.webBrowserAd728x90.Name = StringTable.LookupString(1125007235);
		this.webBrowserAd728x90.ScrollBarsEnabled = false;
		this.webBrowserAd728x90.Size = new System.Drawing.Size(800, 150);
		this.webBrowserAd728x90.TabIndex = 34;
		this.webBrowserAd728x90.Visible = false;
		// 
		// webBrowserAd160x600
		// 
		this.webBrowserAd160x600.AllowWebBrowserDrop = false;
		this.webBrowserAd160x600.IsWebBrowserContextMenuEnabled = false;
		this.webBrowserAd160x600.Location = new System.Drawing.Point(0, 65);
		this.webBrowserAd160x600.MinimumSize = new System.Drawing.Size(20, 20);
		this.webBrowserAd160x600.Name = StringTable.LookupString(1125007253);
		this.webBrowserAd160x600.ScrollBarsEnabled = false;
		this.webBrowserAd160x600.Size = new System.Drawing.Size(150, 325);
		this.webBrowserAd160x600.TabIndex = 35;
		this.webBrowserAd160x600.Visible = false;
		// 
		// timerShowAds
		// 
		this.timerShowAds.Interval = 2500;
		this.timerShowAds.Tick += new System.EventHandler(this.timerShowAds_Tick);
		// 
		// FirmwareUpdateForm2
		// 
		this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(StringTable.LookupString(1125026507))));
		this.Controls.Add(this.FileHeader);
		this.Controls.Add(this.StatusLabel);
		this.Controls.Add(this.WarningLabel);
		this.Controls.Add(this.webBrowserAd160x600);
		this.Controls.Add(this.webBrowserAd728x90);
		this.Controls.Add(this.BigProgress);
		this.Controls.Add(this.OperationLabel);
		this.Controls.Add(this.webBrowserAd120x600);
		this.Controls.Add(this.progressCopy);
		this.Controls.Add(this.BytesTransferred);
		this.Controls.Add(this.TimeRemaining);
		this.Controls.Add(this.FileInfo);
		this.Controls.Add(this.TitleLabel);
		this.Name = StringTable.LookupString(1125000251);
		SetTitle(StringTable.LookupString(1125007336));
		this.Controls.SetChildIndex(this.TitleLabel, 0);
		this.Controls.SetChildIndex(this.FileInfo, 0);
		this.Controls.SetChildIndex(this.TimeRemaining, 0);
		this.Controls.SetChildIndex(this.BytesTransferred, 0);
		this.Controls.SetChildIndex(this.progressCopy, 0);
		this.Controls.SetChildIndex(this.webBrowserAd120x600, 0);
		this.Controls.SetChildIndex(this.OperationLabel, 0);
		this.Controls.SetChildIndex(this.BigProgress, 0);
		this.Controls.SetChildIndex(this.webBrowserAd728x90, 0);
		this.Controls.SetChildIndex(this.webBrowserAd160x600, 0);
		this.Controls.SetChildIndex(this.WarningLabel, 0);
		this.Controls.SetChildIndex(this.StatusLabel, 0);
		this.Controls.SetChildIndex(this.FileHeader, 0);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
