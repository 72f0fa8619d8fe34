using SPiComms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Connects to the handset on a worker thread, reads its details and raises device_connected
/// exactly as RaiseCompleted (next context) or RaiseFailed (previous context) builds the result.
/// </summary>
public sealed class ConnectForm : BaseForm
{
  private ValidatingHandler device_connected;

  private MemoryManagement mcPtr;

  private uint handset_serial_number;

  private ushort handset_fw_major;

  private ushort handset_fw_minor;

  private string handset_cam_shell;

  private DateTime manufacture_date;

  private Thread connectThread;

  private string communications_com_port;

  private DeviceCommands.DeviceType handset_match_code;

  private string match_code_string;

  private int database_index;

  private string rom_file_version;

  private string extra_information;

  private byte data_archive_variant;

  private bool is_vip_handset;

  private IContainer components;

  private Label busyLabel;

  private ProgressBar busyProgressBar;

  private ushort handset_fw_build = 65535;

  private RecordHeader[] EODVersions = new RecordHeader[0];

  /// <summary>
  /// Supported device types, filled in OnLoad. The first entry also stands in for an UNKNOWN
  /// handset.
  /// </summary>
  private List<DeviceCommands.DeviceType> okToMoveOn = new List<DeviceCommands.DeviceType>();

  private List<DataFile> media_clusters = new List<DataFile>();

  private List<TextRecord> sdOdomFITs = new List<TextRecord>();

  private List<TextRecord> sdEodFITs = new List<TextRecord>();

  private List<ArchiveRecord> rb_eod_fits = new List<ArchiveRecord>();

  private List<ImportRecord> rb_odom_fits = new List<ImportRecord>();

  private List<DataFile> update_menu_states = new List<DataFile>();

  private List<DataFile> source_menu_states = new List<DataFile>();

  private uint rom_file_index = 65535U;

  public ConnectForm(
    Context prevtype,
    Context nexttype,
    Context currtype,
    ref MemoryManagement mcPtr) : base(prevtype, nexttype, currtype)
  {
InitializeComponent();

this.SetupColors();

this.SetupContent();

this.SetupFonts();

this.SetNavigationEnabled(false);

this.okToMoveOn.Clear();

this.mcPtr = mcPtr;
  }

  /// <summary>
  /// Lock-free subscribe. If another thread swapped the delegate between the read and the
  /// CompareExchange, the loop retries against the newer value, so no handler is lost.
  /// </summary>
  public void AddCompleted(ValidatingHandler value)
  {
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

  /// <summary>
  /// Lock-free unsubscribe using the same retry loop. Removing a handler that is not subscribed
  /// leaves the list unchanged, and removing the last one leaves null.
  /// </summary>
  public void RemoveCompleted(ValidatingHandler value)
  {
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

this.busyLabel.ForeColor = Color.FromName(LocalizedResources.GetString36());
  }

  private void SetupContent()
  {
this.SetTitle(Localizer.Localize(StringTable.LookupString(1125055254), MainForm.resourceManager, MainForm.cultureInfo));

this.busyLabel.Text = Localizer.Localize(StringTable.LookupString(1125055350), MainForm.resourceManager, MainForm.cultureInfo);
  }

  private void SetupFonts() => this.busyLabel.Font = LocalizedResources.GetFont03();

  protected override void Dispose(bool disposing)
  {
// Stops the connect thread so it cannot Invoke into the form after disposal. Exceptions from Abort
// are ignored.
if (this.connectThread != null)
{
  try
  {
    this.connectThread.Abort();

    this.connectThread = (Thread) null;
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
// okToMoveOn[0] is read later.
foreach (string allowedType in allowedTypes)
{
  byte typeCode;

  if (byte.TryParse(allowedType, out typeCode))

    this.okToMoveOn.Add((DeviceCommands.DeviceType) typeCode);
}

// Connecting and the pauses below block, so they run off the UI thread. Every UI change goes
// through Invoke.
this.connectThread = new Thread(new ThreadStart(this.ConnectThreadMethod));

this.connectThread.Start();
  }

  public override void RaiseCompleted()
  {
try
{
  if (this.device_connected != null)

    this.device_connected((object) this, new ConnectionResult(this.GetCurrentContext(), this.GetNextContext(), this.EODVersions, this.handset_serial_number, this.handset_match_code, this.handset_fw_major, this.handset_fw_minor, this.handset_fw_build, this.match_code_string, this.database_index, this.rom_file_version, this.handset_cam_shell, this.manufacture_date, this.sdOdomFITs, this.sdEodFITs, this.rb_odom_fits, this.rb_eod_fits, this.media_clusters, this.rom_file_index, (ProfileSettings[]) null, 0, this.data_archive_variant, this.is_vip_handset, this.update_menu_states, this.source_menu_states, this.extra_information));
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

  // A failure result carries serial 0, version 0.0.0, UNKNOWN type, an empty shell and rom index
  // 65535, and it returns to the previous context.
  this.device_connected((object) this, new ConnectionResult(this.GetCurrentContext(), this.GetPreviousContext(), this.EODVersions, 0U, DeviceCommands.DeviceType.UNKNOWN, (ushort) 0, (ushort) 0, (ushort) 0, this.match_code_string, this.database_index, this.rom_file_version, string.Empty, this.manufacture_date, this.sdOdomFITs, this.sdEodFITs, this.rb_odom_fits, this.rb_eod_fits, this.media_clusters, 65535U, (ProfileSettings[]) null, 0, this.data_archive_variant, this.is_vip_handset, this.update_menu_states, this.source_menu_states, this.extra_information));
}
catch (Exception ex)
{
}
  }

  private void ConnectThreadMethod()
  {
int num1 = 0;

bool flag = false;

// Up to 5 attempts, each failure followed by a 5 s pause, so a handset that never answers takes
// about 25 s of waiting.
while (!flag && num1 < 5)
{
  if (MainForm.trialMode)
  {
    flag = true;

    Thread.Sleep(2000);
  }
  else
  {
    flag = this.mcPtr.Connect(out this.communications_com_port);
  }

  if (flag)
    break;

  Thread.Sleep(5000);

  ++num1;
}

if (flag)
{
  // The 500 ms pauses keep each status text on screen long enough to be seen before the next step
  // replaces it.
  Thread.Sleep(500);

  this.Invoke((Delegate) new MethodInvoker(this.ShowConnected));

  Thread.Sleep(500);

  this.Invoke((Delegate) new MethodInvoker(this.ReadingHandsetInformationLabel));

  Thread.Sleep(500);

  this.Invoke((Delegate) new MethodInvoker(this.ReadingHandsetInformationProgress));

  Thread.Sleep(500);

  this.Invoke((Delegate) new MethodInvoker(this.ShowBusy));
}
else

  this.Invoke((Delegate) new MethodInvoker(this.ShowFailedToConnect));
  }

  private string GetHandsetRevision()
  {
string s = LocalizedResources.GetString25();

char[] chArray = new char[8];

// The revision is read only when the file exists and is exactly 12 bytes long. Otherwise the
// default text is returned.
if (this.mcPtr.OpenFile(StringTable.LookupString(1125055319)) && this.mcPtr.FileSize() == 12U)
{
  byte[] numArray2 = this.mcPtr.ReadFile(0U, 8U);

  // Each byte becomes the char with the same code, so 0x41 becomes 'A'.
  chArray[0] = (char) numArray2[0];

  chArray[1] = (char) numArray2[1];

  chArray[2] = (char) numArray2[2];

  chArray[3] = (char) numArray2[3];

  chArray[4] = (char) numArray2[4];

  chArray[5] = (char) numArray2[5];

  chArray[6] = (char) numArray2[6];

  chArray[7] = (char) numArray2[7];

  s = new string(chArray);
}

return s;
  }

  private DateTime GetHandsetManufactureDate()
  {
DateTime manufactureDate;

try
{
  // Low byte is the year after 2000 and high byte is the month. The day is the last day of that
  // month. For example 0x0315 gives year 2021, month 3, day 31.
  ushort num1 = (ushort) this.mcPtr.ReadDebugFunction((byte) 8);

  int year = ((int) num1 & (int) byte.MaxValue) + 2000;

  int month = (int) num1 >> 8;

  // A month of 0 or above 12 makes DaysInMonth throw, and the date then falls back to today.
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

  private void ShowFailedToConnect()
  {
new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125027143), MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125055137), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125055108), this.communications_com_port), MessageBoxButtons.OK).ShowDialog();

this.RaiseFailed();
  }

  private void ShowInvalidHandset()
  {
new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125055132), MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize(StringTable.LookupString(1125055169), MainForm.resourceManager, MainForm.cultureInfo), MessageBoxButtons.OK).ShowDialog();

this.RaiseFailed();
  }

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
try
{
  if (MainForm.trialMode)
  {
    this.handset_serial_number = 12345U;

    this.handset_fw_major = (ushort) 1;

    this.handset_fw_minor = (ushort) 90;

    this.handset_cam_shell = string.Empty;

    this.manufacture_date = DateTime.Today;
  }
  else
  {
    this.mcPtr.GetSerialNumber(out this.handset_serial_number);

    this.handset_fw_major = this.mcPtr.GetFirmwareVersionMajor();

    this.handset_fw_minor = this.mcPtr.GetFirmwareVersionMinor();

    // The revision is read only while bit 15 (0x8000) of debug function 3 is clear. When it is
    // set, handset_cam_shell keeps its previous value.
    if (((int) this.mcPtr.ReadDebugFunction((byte) 3) & 32768) == 0)

      this.handset_cam_shell = this.GetHandsetRevision();

    this.manufacture_date = this.GetHandsetManufactureDate();
  }

  // An unknown serial number disconnects and reports an invalid handset, which raises Failed.
  if (!DeviceCommands.GetDeviceDetails(this.handset_serial_number, out this.match_code_string, out this.handset_match_code, out this.database_index, out this.rom_file_version))
  {
    this.mcPtr.Disconnect();

    this.Invoke((Delegate) new MethodInvoker(this.ShowInvalidHandset));
  }
  else
  {
    if (this.database_index == 18 && this.mcPtr.ReadDebugFunction((byte) 0) == 1U)
    {
      this.Invoke((Delegate) new MethodInvoker(this.ShowNotSupported));

      Thread.Sleep(2000);

      this.Invoke((Delegate) new MethodInvoker(this.ShowNotSupportedReboot));

      // The handset has been rebooted and unplugged, so nothing more is read from it.
      return;
    }

    if (MainForm.trialMode)
    {
      this.data_archive_variant = (byte) 0;

      this.is_vip_handset = false;
    }
    else
    {
      // The access token is read over the open connection, so this must come before Disconnect.
      this.is_vip_handset = AccessTokenService.ReadAccessToken(ref this.mcPtr, this.database_index, out this.data_archive_variant);

      this.mcPtr.Disconnect();
    }
    // An UNKNOWN type is treated as the first supported type, so it always passes the check
    // below.
    if (this.handset_match_code == DeviceCommands.DeviceType.UNKNOWN)

      this.handset_match_code = this.okToMoveOn[0];

    if (!this.okToMoveOn.Contains(this.handset_match_code))
    {
      // ShowFailedToConnect formats communications_com_port into its message. Here that field is
      // overwritten with text naming the serial number.
      this.communications_com_port = Localizer.Localize(StringTable.LookupString(1125054897), MainForm.resourceManager, MainForm.cultureInfo);

      this.communications_com_port = Localizer.Localize(this.communications_com_port, StringTable.LookupString(1125054868), this.handset_serial_number.ToString());

      this.Invoke((Delegate) new MethodInvoker(this.ShowFailedToConnect));
    }
  }
}
catch (Exception ex)
{
  ex.ToString();

  this.Invoke((Delegate) new MethodInvoker(this.ShowFailedToConnect));
}
  }

  private void InitializeComponent()
  {
this.busyLabel = new Label();

this.busyProgressBar = new ProgressBar();

this.SuspendLayout();

this.busyLabel.AutoSize = true;

this.busyLabel.Font = new Font(StringTable.LookupString(1125034428), 20f, FontStyle.Regular, GraphicsUnit.Pixel, (byte) 0);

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

this.Controls.Add((Control) this.busyLabel);

this.Controls.Add((Control) this.busyProgressBar);

this.Name = StringTable.LookupString(1125054732);

this.SetTitle(StringTable.LookupString(1125054826));

this.Controls.SetChildIndex((Control) this.busyProgressBar, 0);

this.Controls.SetChildIndex((Control) this.busyLabel, 0);

this.ResumeLayout(false);

this.PerformLayout();
  }
}
