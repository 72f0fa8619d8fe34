/*
 * Connects to a handset through the shared MemoryManagement object, reads its identity, and
 * reports the outcome as a ConnectionResult through the device_connected delegate. OnLoad fills
 * the list of allowed device types from localized strings, then starts a worker thread. That
 * thread tries to connect up to five times, or pretends to in trial mode. On success it runs
 * status steps on the UI thread with Invoke, half a second apart. The device-reading step sets the
 * serial, firmware, revision, date, model, type and access-token fields, and RaiseCompleted sends
 * them with the next context. The failure paths call RaiseFailed, which sends a result with
 * blanked identity fields and the previous context.
 */
using SPiComms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

public sealed class ConnectForm : BaseForm
{
  /// <summary>
  /// Invoked by RaiseCompleted and RaiseFailed; subscribers are added and removed without locks
  /// through AddCompleted and RemoveCompleted.
  /// </summary>
  private ValidatingHandler device_connected;

  /// <summary>
  /// Every connect, read, reboot and disconnect call in this class goes through this object, given
  /// to the constructor by ref.
  /// </summary>
  private MemoryManagement mcPtr;

  private uint handset_serial_number;

  private ushort handset_fw_major;

  private ushort handset_fw_minor;

  private string handset_revision;

  private DateTime manufacture_date;

  private Thread connectThread;

  private string connection_error;

  private DeviceCommands.DeviceType handset_type;

  private string handset_name;

  private int handset_model;

  private string handset_description;

  private string extra_information;

  private byte access_tokens;

  private bool has_access_token;

  private IContainer components;

  private Label busyLabel;

  private ProgressBar busyProgressBar;

  /// <summary>
  /// No code in this class assigns it, so RaiseCompleted always sends 65535 here.
  /// </summary>
  private ushort handset_fpga_version = 65535;

  /// <summary>
  /// This array and the lists below are never filled in this class; both results pass them on as
  /// they are.
  /// </summary>
  private RecordHeader[] EODVersions = new RecordHeader[0];

  /// <summary>
  /// Supported device types, filled in OnLoad. The first entry also stands in for an UNKNOWN
  /// handset.
  /// </summary>
  private List<DeviceCommands.DeviceType> allowedDeviceTypes = new List<DeviceCommands.DeviceType>();

  private List<DataFile> media_clusters = new List<DataFile>();

  private List<TextRecord> sdOdomFITs = new List<TextRecord>();

  private List<TextRecord> sdEodFITs = new List<TextRecord>();

  private List<ArchiveRecord> rb_eod_fits = new List<ArchiveRecord>();

  private List<ImportRecord> rb_odom_fits = new List<ImportRecord>();

  private List<DataFile> update_menu_states = new List<DataFile>();

  private List<DataFile> source_menu_states = new List<DataFile>();

  private uint network_state = 65535U;

  public ConnectForm(
    Context current,
    Context next,
    Context previous,
    ref MemoryManagement mcPtr) : base(current, next, previous)
  {
InitializeComponent();

this.SetupColors();

this.SetupContent();

this.SetupFonts();

// Navigation is disabled for the whole connection process and is not turned back on in this class.
this.SetNavigationEnabled(false);

this.allowedDeviceTypes.Clear();

this.mcPtr = mcPtr;
  }

  public void AddCompleted(ValidatingHandler value)
  {
// Lock-free add: combine with a snapshot and store it only if the field still holds that snapshot.
// If another thread changed it in between, CompareExchange returns the newer value and the loop
// retries with it.
ValidatingHandler comparand = this.device_connected;

ValidatingHandler current;

do
{
  current = comparand;

  ValidatingHandler combined = (ValidatingHandler) Delegate.Combine(current, value);

  comparand = Interlocked.CompareExchange<ValidatingHandler>(ref this.device_connected, combined, current);
}
while ((object) comparand != (object) current);
  }

  public void RemoveCompleted(ValidatingHandler value)
  {
// Same retry loop with Delegate.Remove; removing the last handler leaves the field null, and
// removing one that was never added leaves it unchanged.
ValidatingHandler comparand = this.device_connected;

ValidatingHandler current;

do
{
  current = comparand;

  ValidatingHandler remaining = (ValidatingHandler) Delegate.Remove(current, value);

  comparand = Interlocked.CompareExchange<ValidatingHandler>(ref this.device_connected, remaining, current);
}
while ((object) comparand != (object) current);
  }

  private void SetupColors()
  {
this.ApplyBaseTheme();

this.busyLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
  }

  private void SetupContent()
  {
this.SetTitle(Localizer.Localize(StringTable.LookupString(1125055254), MainForm.resourceManager, MainForm.cultureInfo));

this.busyLabel.Text = Localizer.Localize(StringTable.LookupString(1125055350), MainForm.resourceManager, MainForm.cultureInfo);
  }

  private void SetupFonts() => this.busyLabel.Font = LocalizedResources.GetMessageFont();

  protected override void Dispose(bool disposing)
  {
// Aborts a still-running connect thread. Any exception from Abort is ignored, and the field then
// stays set.
if (this.connectThread != null)
{
  try
  {
    this.connectThread.Abort();

    this.connectThread = null;
  }
  catch (Exception ex)
  {
  }
}

if (disposing && this.components != null)

  this.components.Dispose();

base.Dispose(disposing);
  }

  public override void OnLoad()
  {
base.OnLoad();

string[] allowedTypes = new string[]
{
  LocalizedResources.GetString17(),
  LocalizedResources.GetString20(),
  LocalizedResources.GetString21(),
  LocalizedResources.GetString22(),
  LocalizedResources.GetString23()
};

// Entries that do not parse as a byte (0–255) are skipped. At least one must parse, because
// allowedDeviceTypes[0] is read later.
foreach (string allowedType in allowedTypes)
{
  byte typeCode;

  if (byte.TryParse(allowedType, out typeCode))

    this.allowedDeviceTypes.Add((DeviceCommands.DeviceType) typeCode);
}

// The thread starts only after allowedDeviceTypes is filled, because the device-reading step
// indexes and searches that list.
this.connectThread = new Thread(new ThreadStart(this.ConnectThreadMethod));

this.connectThread.Start();
  }

  public override void RaiseCompleted()
  {
// Any exception thrown by a subscriber is caught and dropped here.
try
{
  if (this.device_connected != null)

    this.device_connected(this, new ConnectionResult(this.GetCurrentContext(), this.GetNextContext(), this.EODVersions, this.handset_serial_number, this.handset_type, this.handset_fw_major, this.handset_fw_minor, this.handset_fpga_version, this.handset_name, this.handset_model, this.handset_description, this.handset_revision, this.manufacture_date, this.sdOdomFITs, this.sdEodFITs, this.rb_odom_fits, this.rb_eod_fits, this.media_clusters, this.network_state, null, 0, this.access_tokens, this.has_access_token, this.update_menu_states, this.source_menu_states, this.extra_information));
}
catch (Exception ex)
{
}
  }

  public override void RaiseFailed()
  {
try
{
  if (this.device_connected == null)
    return;

  // A failure result carries serial 0, version 0.0, FPGA version 0, UNKNOWN type, an empty revision and network state
  // 65535, and it returns to the previous context.
  this.device_connected(this, new ConnectionResult(this.GetCurrentContext(), this.GetPreviousContext(), this.EODVersions, 0U, DeviceCommands.DeviceType.UNKNOWN, 0, 0, 0, this.handset_name, this.handset_model, this.handset_description, string.Empty, this.manufacture_date, this.sdOdomFITs, this.sdEodFITs, this.rb_odom_fits, this.rb_eod_fits, this.media_clusters, 65535U, null, 0, this.access_tokens, this.has_access_token, this.update_menu_states, this.source_menu_states, this.extra_information));
}
catch (Exception ex)
{
}
  }

  private void ConnectThreadMethod()
  {
// Up to five attempts with a 5-second pause after each failure, including the last, so five
// failures take about 25 seconds plus connect time before the failure dialog. Trial mode succeeds
// on the first pass after 2 seconds without touching the device.
int attempts = 0;

bool connected = false;

while (!connected && attempts < 5)
{
  if (MainForm.trialMode)
  {
    connected = true;

    Thread.Sleep(2000);
  }
  else
  {
    connected = this.mcPtr.Connect(out this.connection_error);
  }

  if (connected)
    break;

  Thread.Sleep(5000);

  ++attempts;
}

if (connected)
{
  // Invoke blocks until each step finishes on the UI thread, so reading completes before ShowBusy
  // raises the completed result.
  Thread.Sleep(500);

  this.Invoke(new MethodInvoker(this.ShowConnected));

  Thread.Sleep(500);

  this.Invoke(new MethodInvoker(this.ReadingHandsetInformationLabel));

  Thread.Sleep(500);

  this.Invoke(new MethodInvoker(this.ReadingHandsetInformationProgress));

  Thread.Sleep(500);

  this.Invoke(new MethodInvoker(this.ShowBusy));
}
else

  this.Invoke(new MethodInvoker(this.ShowFailedToConnect));
  }

  /// <summary>
  /// Starts from a localized default. Only if the file opens and is exactly 12 bytes long are its
  /// first 8 bytes used, each becoming the char with the same code (0 to 255).
  /// </summary>
  private string GetHandsetRevision()
  {
string revision = LocalizedResources.GetString25();

char[] chars = new char[8];

if (this.mcPtr.OpenFile(StringTable.LookupString(1125055319)) && this.mcPtr.FileSize() == 12U)
{
  byte[] data = this.mcPtr.ReadFile(0U, 8U);

  chars[0] = (char) data[0];

  chars[1] = (char) data[1];

  chars[2] = (char) data[2];

  chars[3] = (char) data[3];

  chars[4] = (char) data[4];

  chars[5] = (char) data[5];

  chars[6] = (char) data[6];

  chars[7] = (char) data[7];

  revision = new string(chars);
}

return revision;
  }

  private DateTime GetHandsetManufactureDate()
  {
DateTime manufactureDate;

try
{
  // Casting to ushort keeps the low 16 bits of the debug value.
  ushort dateCode = (ushort) this.mcPtr.ReadDebugFunction(8);

  // Low byte plus 2000 is the year, the high byte is the month, and the day is that month's last.
  // For example, low byte 23 and high byte 5 give year 2023, month 5 and day 31. A month outside 1
  // to 12 makes DaysInMonth throw, and the catch falls back to today.
  int year = (dateCode & byte.MaxValue) + 2000;

  int month = dateCode >> 8;

  int day = DateTime.DaysInMonth(year, month);

  manufactureDate = new DateTime(year, month, day);
}
catch (Exception ex)
{
  manufactureDate = DateTime.Today;
}

return manufactureDate;
  }

  private void ShowBusy() => this.RaiseCompleted();

  /// <summary>
  /// connection_error holds either the text from Connect or the serial-number message set by the
  /// type check, and it is formatted into the dialog before failing.
  /// </summary>
  private void ShowFailedToConnect()
  {
new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125027143), MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125055137), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125055108), this.connection_error), MessageBoxButtons.OK).ShowDialog();

this.RaiseFailed();
  }

  private void ShowInvalidHandset()
  {
new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125055132), MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize(StringTable.LookupString(1125055169), MainForm.resourceManager, MainForm.cultureInfo), MessageBoxButtons.OK).ShowDialog();

this.RaiseFailed();
  }

  /// <summary>
  /// Shows the message, updates the label, then reboots and disconnects the handset. The failed
  /// result itself is raised by ShowNotSupportedReboot.
  /// </summary>
  private void ShowNotSupported()
  {
new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125027143), MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize(StringTable.LookupString(1125055017), MainForm.resourceManager, MainForm.cultureInfo), MessageBoxButtons.OK).ShowDialog();

this.busyLabel.Text = Localizer.Localize(StringTable.LookupString(1125054998), MainForm.resourceManager, MainForm.cultureInfo);

    this.mcPtr.RebootHandset();

    this.mcPtr.Disconnect_Unplug();
  }

  private void ShowNotSupportedReboot()
  {
new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125027143), MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize(StringTable.LookupString(1125055083), MainForm.resourceManager, MainForm.cultureInfo), MessageBoxButtons.OK).ShowDialog();

this.RaiseFailed();
  }

  private void ShowConnected()
  {
this.busyLabel.Text = Localizer.Localize(StringTable.LookupString(1125024538), MainForm.resourceManager, MainForm.cultureInfo);
  }

  private void ReadingHandsetInformationLabel()
  {
this.busyLabel.Text = Localizer.Localize(StringTable.LookupString(1125055049), MainForm.resourceManager, MainForm.cultureInfo);
  }

  private void ReadingHandsetInformationProgress()
  {
// Runs on the UI thread through Invoke, so its own Invoke calls run inline and its Sleep pauses
// the UI.
try
{
  if (MainForm.trialMode)
  {
    // Trial mode uses fixed identity values and never contacts a device.
    this.handset_serial_number = 12345U;

    this.handset_fw_major = (ushort) 1;

    this.handset_fw_minor = (ushort) 90;

    this.handset_revision = string.Empty;

    this.manufacture_date = DateTime.Today;
  }
  else
  {
    this.mcPtr.GetSerialNumber(out this.handset_serial_number);

    this.handset_fw_major = this.mcPtr.GetFirmwareVersionMajor();

    this.handset_fw_minor = this.mcPtr.GetFirmwareVersionMinor();

    // The revision is read only while bit 15 (0x8000) of debug function 3 is clear. When it is
    // set, handset_revision keeps its previous value.
    if ((this.mcPtr.ReadDebugFunction(3) & 32768) == 0)

      this.handset_revision = this.GetHandsetRevision();

    this.manufacture_date = this.GetHandsetManufactureDate();
  }

  // The serial number is looked up to get name, type, model and description; an unknown serial
  // disconnects and raises failure through ShowInvalidHandset.
  if (!DeviceCommands.GetDeviceDetails(this.handset_serial_number, out this.handset_name, out this.handset_type, out this.handset_model, out this.handset_description))
  {
    this.mcPtr.Disconnect();

    this.Invoke(new MethodInvoker(this.ShowInvalidHandset));
  }
  else
  {
    // Model 18 with debug function 0 returning 1 takes the reboot-and-fail path.
    if (this.handset_model == 18 && this.mcPtr.ReadDebugFunction(0) == 1U)
    {
      this.Invoke(new MethodInvoker(this.ShowNotSupported));

      Thread.Sleep(2000);

      this.Invoke(new MethodInvoker(this.ShowNotSupportedReboot));

      // The handset has been rebooted and unplugged, so nothing more is read from it.
      return;
    }

    if (MainForm.trialMode)
    {
      this.access_tokens = (byte) 0;

      this.has_access_token = false;
    }
    else
    {
      // The token is read while still connected, and the connection is closed straight after.
      this.has_access_token = AccessTokenService.ReadAccessToken(ref this.mcPtr, this.handset_model, out this.access_tokens);

      this.mcPtr.Disconnect();
    }
    // An UNKNOWN type is treated as the first supported type, so it always passes the check
    // below.
    if (this.handset_type == DeviceCommands.DeviceType.UNKNOWN)

      this.handset_type = this.allowedDeviceTypes[0];

    if (!this.allowedDeviceTypes.Contains(this.handset_type))
    {
      // ShowFailedToConnect formats connection_error into its message. Here that field is
      // overwritten with text naming the serial number.
      this.connection_error = Localizer.Localize(StringTable.LookupString(1125054897), MainForm.resourceManager, MainForm.cultureInfo);

      this.connection_error = Localizer.Localize(this.connection_error, StringTable.LookupString(1125054868), this.handset_serial_number.ToString());

      this.Invoke(new MethodInvoker(this.ShowFailedToConnect));
    }
  }
}
catch (Exception ex)
{
  // Any exception while reading ends in the generic connect-failure dialog, showing whatever
  // connection_error last held.
  ex.ToString();

  this.Invoke(new MethodInvoker(this.ShowFailedToConnect));
}
  }

  /// <summary>
  /// Creates the status label and marquee progress bar; SetupContent and SetupFonts later replace
  /// the designer title, label text and font.
  /// </summary>
  private void InitializeComponent()
  {
this.busyLabel = new Label();

this.busyProgressBar = new ProgressBar();

this.SuspendLayout();

this.busyLabel.AutoSize = true;

this.busyLabel.Font = new Font(StringTable.LookupString(1125034428), 20f, FontStyle.Regular, GraphicsUnit.Pixel, 0);

this.busyLabel.Location = new Point(119, 240);

this.busyLabel.Name = StringTable.LookupString(1125054959);

this.busyLabel.Size = new Size(374, 23);

this.busyLabel.TabIndex = 5;

this.busyLabel.Text = StringTable.LookupString(1125054917);

this.busyProgressBar.Location = new Point(123, 267);

this.busyProgressBar.Name = StringTable.LookupString(1125054775);

this.busyProgressBar.Size = new Size(557, 23);

this.busyProgressBar.Style = ProgressBarStyle.Marquee;

this.busyProgressBar.TabIndex = 4;

this.Controls.Add(this.busyLabel);

this.Controls.Add(this.busyProgressBar);

this.Name = StringTable.LookupString(1125054732);

this.SetTitle(StringTable.LookupString(1125054826));

this.Controls.SetChildIndex(this.busyProgressBar, 0);

this.Controls.SetChildIndex(this.busyLabel, 0);

this.ResumeLayout(false);

this.PerformLayout();
  }
}
