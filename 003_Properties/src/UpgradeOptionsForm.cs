using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SPiComms;

/// <summary>
/// The upgrade for devices without the special code (FirmwareUpdateForm2 upgrades those). It shows
/// the configuration chosen and offers two ways to apply it to the connected device: Upgrade
/// writes the items the device lacks at their version, Reprogram writes every item again. Each
/// item is written as the device's version file (as the connect screen reads it back); the
/// firmware is installed when it was chosen and the groups are activated. An upgrade that
/// installed firmware goes on to the save screen, any other to the result; a reprogram goes on to
/// the reprogram confirmation; Cancel or a failed write goes home. The work runs on a worker
/// thread, and every control update goes through Invoke.
/// </summary>
public sealed class UpgradeOptionsForm : BaseForm
{
	private Context saveContext;
	private Context reprogramContext;
	private RecordHeader[] itemsToUpdate;
	private RecordHeader[] itemsUpToDate;
	private Frame firmware;
	private StatusInfo[] groups;
	private MemoryManagement memoryManagement;
	private bool reprogram;
	private bool firmwareInstalled;
	private Thread upgradeThread;

	private System.ComponentModel.IContainer components;
	private Label deviceLabel;
	private ListView upgradeList;
	private ColumnHeader nameColumn;
	private ColumnHeader detailColumn;
	private ColumnHeader actionColumn;
	private Label statusLabel;
	private ProgressBar progressBar;
	private HoverLabelControl upgradeButton;
	private HoverLabelControl reprogramButton;
	private HoverLabelControl cancelButton;

	public UpgradeOptionsForm(Context current, Context resultContext, Context saveContext, Context reprogramContext, Context homeContext, RecordHeader[] itemsToUpdate, RecordHeader[] itemsUpToDate, ushort firmwareMajor, ushort firmwareMinor, Frame firmware, ushort fpgaVersion, SessionState transmitter, ref MemoryManagement memory, uint serialNumber, string projectName, string siteName, string deviceName, DeviceCommands.DeviceType deviceType, List<DataFile> dataFiles, StatusInfo[] groups, int deviceModel, string deviceDescription) : base(current, resultContext, homeContext)
	{
		InitializeComponent();
		ApplySkin();
		ApplyLanguage();
		ApplyFonts();
		this.saveContext = saveContext;
		this.reprogramContext = reprogramContext;
		this.itemsToUpdate = itemsToUpdate ?? new RecordHeader[0];
		this.itemsUpToDate = itemsUpToDate ?? new RecordHeader[0];
		this.firmware = firmware;
		this.groups = groups ?? new StatusInfo[0];
		memoryManagement = memory;
		deviceLabel.Text = deviceName + "  " + serialNumber.ToString();
		foreach (RecordHeader item in this.itemsToUpdate)
		{
			AddRow(item.Name + "  " + item.Path, item.Major.ToString() + "." + item.Minor.ToString(), "Update");
		}
		foreach (RecordHeader item in this.itemsUpToDate)
		{
			AddRow(item.Name + "  " + item.Path, item.Major.ToString() + "." + item.Minor.ToString(), "Up to date");
		}
		if (HasFirmware())
		{
			AddRow(Localizer.Localize("Firmware", MainForm.resourceManager, MainForm.cultureInfo), this.firmware.MajorVersion.ToString() + "." + this.firmware.MinorVersion.ToString(), "Install");
		}
		foreach (StatusInfo group in this.groups)
		{
			AddRow(group.GroupName, group.GroupNumber.ToString(), "Activate");
		}
	}

	private void ApplySkin()
	{
		ApplyBaseTheme();
		foreach (HoverLabelControl button in new HoverLabelControl[] { upgradeButton, reprogramButton, cancelButton })
		{
			button.BackgroundImage = LocalizedResources.GetButtonImage();
			button.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
		}
		deviceLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
		statusLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
	}

	private void ApplyLanguage()
	{
		SetTitle(Localizer.Localize("Upgrade", MainForm.resourceManager, MainForm.cultureInfo));
		nameColumn.Text = Localizer.Localize("Item", MainForm.resourceManager, MainForm.cultureInfo);
		detailColumn.Text = Localizer.Localize("Version", MainForm.resourceManager, MainForm.cultureInfo);
		actionColumn.Text = Localizer.Localize("Action", MainForm.resourceManager, MainForm.cultureInfo);
		statusLabel.Text = Localizer.Localize("Writing to the device...", MainForm.resourceManager, MainForm.cultureInfo);
		upgradeButton.SetCaption(Localizer.Localize("Upgrade", MainForm.resourceManager, MainForm.cultureInfo));
		reprogramButton.SetCaption(Localizer.Localize("Reprogram", MainForm.resourceManager, MainForm.cultureInfo));
		// The cancel caption of the login and code screens.
		cancelButton.SetCaption(Localizer.Localize(StringTable.LookupString(1125026167), MainForm.resourceManager, MainForm.cultureInfo));
	}

	private void ApplyFonts()
	{
		deviceLabel.Font = LocalizedResources.GetMessageFont();
		upgradeList.Font = LocalizedResources.GetFont05();
		statusLabel.Font = LocalizedResources.GetMessageFont();
		foreach (HoverLabelControl button in new HoverLabelControl[] { upgradeButton, reprogramButton, cancelButton })
		{
			button.SetTextFont(LocalizedResources.GetButtonFont());
		}
	}

	private void AddRow(string name, string detail, string action)
	{
		upgradeList.Items.Add(new ListViewItem(new string[] { name, detail, Localizer.Localize(action, MainForm.resourceManager, MainForm.cultureInfo) }));
	}

	/// <summary>
	/// Firmware is installed only when it was chosen and the synchronisation brought an image.
	/// </summary>
	private bool HasFirmware()
	{
		return firmware != null && firmware.IsEnabled() && firmware.Payload != null && firmware.Payload.Length != 0;
	}

	protected override void Dispose(bool disposing)
	{
		if (upgradeThread != null)
		{
			try
			{
				upgradeThread.Abort();
				upgradeThread = null;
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

	private void upgradeButton_Click(object sender, EventArgs e)
	{
		Start(false);
	}

	private void reprogramButton_Click(object sender, EventArgs e)
	{
		Start(true);
	}

	private void cancelButton_Click(object sender, EventArgs e)
	{
		RaiseFailed();
	}

	private void Start(bool reprogramAll)
	{
		if (upgradeThread != null)
		{
			return;
		}
		reprogram = reprogramAll;
		// Navigation stays off while the device is written; the screen leaves through its result.
		SetNavigationEnabled(false);
		upgradeButton.Enabled = false;
		reprogramButton.Enabled = false;
		cancelButton.Enabled = false;
		statusLabel.Visible = true;
		progressBar.Visible = true;
		upgradeThread = new Thread(UpgradeThread);
		upgradeThread.Start();
	}

	private void UpgradeThread()
	{
		List<RecordHeader> items = new List<RecordHeader>(itemsToUpdate);
		if (reprogram)
		{
			items.AddRange(itemsUpToDate);
		}
		// Trial mode has no device, as everywhere in the program: nothing is written.
		if (MainForm.trialMode)
		{
			Thread.Sleep(200 * (items.Count + 1));
		}
		else
		{
			foreach (RecordHeader item in items)
			{
				if (!WriteItem(item))
				{
					Fail();
					return;
				}
			}
			if (HasFirmware())
			{
				MemoryStream image = new MemoryStream(firmware.Payload);
				bool installed = memoryManagement.InstallFirmware(image, firmware.MajorVersion, firmware.MinorVersion);
				image.Close();
				if (!installed)
				{
					Fail();
					return;
				}
				firmwareInstalled = true;
			}
			if (groups.Length != 0)
			{
				// All groups are switched off, then the configured ones on; a group's number is
				// carried in its GroupNumber.
				for (byte group = 1; group <= 64; group += 1)
				{
					memoryManagement.ActivateGroup(group, false);
				}
				foreach (StatusInfo status in groups)
				{
					memoryManagement.ActivateGroup(status.GroupNumber, true);
				}
			}
			// The device is released before the next screen asks for it again.
			memoryManagement.Disconnect();
		}
		if (reprogram)
		{
			SetNextContext(reprogramContext);
		}
		else if (firmwareInstalled)
		{
			SetNextContext(saveContext);
		}
		this.Invoke(new MethodInvoker(RaiseCompleted));
	}

	/// <summary>
	/// The item's version file as the connect screen reads it: its name in 8 bytes, NUL-padded,
	/// then major and minor, little-endian.
	/// </summary>
	private bool WriteItem(RecordHeader item)
	{
		byte[] data = new byte[12];
		string name = item.Path ?? string.Empty;
		for (int i = 0; i < 8 && i < name.Length; i++)
		{
			data[i] = (byte)name[i];
		}
		BitConverter.GetBytes(item.Major).CopyTo(data, 8);
		BitConverter.GetBytes(item.Minor).CopyTo(data, 10);
		DataFile file = new DataFile();
		file.FileName(StringTable.LookupString(1125055319));
		file.SetContents(data);
		return file.SaveTo(ref memoryManagement);
	}

	private void Fail()
	{
		memoryManagement.Disconnect();
		this.Invoke(new MethodInvoker(ShowWriteFailure));
	}

	private void ShowWriteFailure()
	{
		MessageDialog dialog = new MessageDialog(this.Parent, Localizer.Localize("Upgrade failed", MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize("The device could not be written. Check the connection and start over.", MainForm.resourceManager, MainForm.cultureInfo), MessageBoxButtons.OK);
		dialog.ShowDialog();
		dialog.Dispose();
		RaiseFailed();
	}

	private void InitializeComponent()
	{
		deviceLabel = new Label();
		upgradeList = new ListView();
		nameColumn = new ColumnHeader();
		detailColumn = new ColumnHeader();
		actionColumn = new ColumnHeader();
		statusLabel = new Label();
		progressBar = new ProgressBar();
		upgradeButton = new HoverLabelControl();
		reprogramButton = new HoverLabelControl();
		cancelButton = new HoverLabelControl();
		SuspendLayout();
		deviceLabel.BackColor = Color.Transparent;
		deviceLabel.Location = new Point(43, 65);
		deviceLabel.Name = "deviceLabel";
		deviceLabel.Size = new Size(714, 25);
		deviceLabel.TabIndex = 2;
		nameColumn.Width = 400;
		detailColumn.Width = 150;
		actionColumn.Width = 150;
		upgradeList.Columns.AddRange(new ColumnHeader[] { nameColumn, detailColumn, actionColumn });
		upgradeList.FullRowSelect = true;
		upgradeList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
		upgradeList.Location = new Point(43, 95);
		upgradeList.Name = "upgradeList";
		upgradeList.Size = new Size(714, 300);
		upgradeList.TabIndex = 3;
		upgradeList.View = View.Details;
		statusLabel.AutoSize = true;
		statusLabel.BackColor = Color.Transparent;
		statusLabel.Location = new Point(119, 410);
		statusLabel.Name = "statusLabel";
		statusLabel.TabIndex = 4;
		statusLabel.Visible = false;
		progressBar.Location = new Point(123, 437);
		progressBar.Name = "progressBar";
		progressBar.Size = new Size(557, 23);
		progressBar.Style = ProgressBarStyle.Marquee;
		progressBar.TabIndex = 5;
		progressBar.Visible = false;
		cancelButton.BackColor = Color.Transparent;
		cancelButton.BackgroundImageLayout = ImageLayout.Stretch;
		cancelButton.Cursor = Cursors.Hand;
		cancelButton.Location = new Point(520, 492);
		cancelButton.Name = "cancelButton";
		cancelButton.Size = new Size(75, 25);
		cancelButton.TabIndex = 6;
		cancelButton.Click += new EventHandler(cancelButton_Click);
		reprogramButton.BackColor = Color.Transparent;
		reprogramButton.BackgroundImageLayout = ImageLayout.Stretch;
		reprogramButton.Cursor = Cursors.Hand;
		reprogramButton.Location = new Point(601, 492);
		reprogramButton.Name = "reprogramButton";
		reprogramButton.Size = new Size(75, 25);
		reprogramButton.TabIndex = 7;
		reprogramButton.Click += new EventHandler(reprogramButton_Click);
		upgradeButton.BackColor = Color.Transparent;
		upgradeButton.BackgroundImageLayout = ImageLayout.Stretch;
		upgradeButton.Cursor = Cursors.Hand;
		upgradeButton.Location = new Point(682, 492);
		upgradeButton.Name = "upgradeButton";
		upgradeButton.Size = new Size(75, 25);
		upgradeButton.TabIndex = 8;
		upgradeButton.Click += new EventHandler(upgradeButton_Click);
		Controls.Add(deviceLabel);
		Controls.Add(upgradeList);
		Controls.Add(statusLabel);
		Controls.Add(progressBar);
		Controls.Add(cancelButton);
		Controls.Add(reprogramButton);
		Controls.Add(upgradeButton);
		Name = "UpgradeOptionsForm";
		Controls.SetChildIndex(deviceLabel, 0);
		Controls.SetChildIndex(upgradeList, 0);
		Controls.SetChildIndex(statusLabel, 0);
		Controls.SetChildIndex(progressBar, 0);
		Controls.SetChildIndex(cancelButton, 0);
		Controls.SetChildIndex(reprogramButton, 0);
		Controls.SetChildIndex(upgradeButton, 0);
		ResumeLayout(false);
		PerformLayout();
	}
}
