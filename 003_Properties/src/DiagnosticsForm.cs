/*
 * Runs an on-demand diagnostics report on a Windows Forms screen and shows it in a read-only text
 * box. A run appends, in a fixed order: software and environment details, a masked auth token, the
 * stored server and database names, network reachability and addresses, HID and serial port lists,
 * and then details read from the connected device. State from the device (serial number, type,
 * family, access token) is kept in fields so that the final audit entry can use it. The device
 * connection is opened and closed within each run. A reset button, shown only when a run finds the
 * serial port in use, deletes stored port settings. The text can be copied to the clipboard.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Net.NetworkInformation;

/// <summary>
/// Diagnostics screen built on BaseForm. RunButton_Click drives the report and the static helpers
/// below build its network and port sections.
/// </summary>
public sealed class DiagnosticsForm : BaseForm   // View
{
    /// <summary>
    /// Filled from the registry by LoadDatabaseSettings at the start of each run, printed in the
    /// report and passed to the audit entry.
    /// </summary>
    private string serverName = string.Empty;
    private string databaseName = string.Empty;

    /// <summary>
    /// Device connection handed in by the constructor. RunButton_Click connects it, reads from it
    /// and always disconnects it again before the summary.
    /// </summary>
    private SPiComms.MemoryManagement memory;
    /// <summary>
    /// Device results from the latest run. They stay in these fields between runs, and the audit
    /// call reads them after the device section.
    /// </summary>
    private uint serialNumber = 0;
    private DeviceCommands.DeviceType deviceType = DeviceCommands.DeviceType.NOT_SET;
    private int deviceFamily = 0;
    private string deviceVariant = string.Empty;
    private string deviceName = string.Empty;
    /// <summary>
    /// Only valid when accessTokenRead is true. Both are passed to the audit entry together.
    /// </summary>
    private byte accessToken = 0;
    private bool accessTokenRead = false;

    /// <summary>
    /// Printed in the report header as "app version, separator, resource version".
    /// </summary>
    private int appSoftwareVersion = 0;
    private int resourceSoftwareVersion = 0;

    ///<summary>
    /// Required designer variable.
    ///</summary>
    private System.ComponentModel.IContainer components = null;            // Required designer variable.
    private HoverLabelControl closeButton;
    private System.Windows.Forms.TextBox outputTextBox;
    private HoverLabelControl runButton;
    private HoverLabelControl copyButton;
    private HoverLabelControl resetButton;
    private System.Windows.Forms.Label resetLabel;

    /// <summary>
    /// Disposes the designer container only on an explicit Dispose. The base form handles the rest.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private System.Drawing.Font titleFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 11, System.Drawing.FontStyle.Bold);
    private System.Drawing.Font bodyFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 10);
    private System.Drawing.Font smallFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSerif, 9);
    private System.Drawing.SolidBrush textBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);

    /// <summary>
    /// InitializeComponent must run first, because the Apply* methods and HideResetControls
    /// dereference the controls it creates. The version numbers and the memory reference are only
    /// stored here, and nothing touches the device until Run is clicked.
    /// </summary>
    public DiagnosticsForm(Context current, Context next, Context previous, int appVersion, int resourceVersion, ref SPiComms.MemoryManagement memoryManagement) : base(current, next, previous) {

        InitializeComponent();

        // The reset controls start hidden. A run makes them visible only if it finds the serial
        // port in use.
        HideResetControls(); // hide serial port reset button

        ApplyColours();
        ApplyText();
        ApplyFonts();

        deviceType = DeviceCommands.DeviceType.NOT_SET;

        appSoftwareVersion = appVersion;
        resourceSoftwareVersion = resourceVersion;
        memory = memoryManagement;
    }

    public override void OnLoad() {
        base.OnLoad();
    }

    /// <summary>
    /// Every button gets the same themed image and text colour, after the base theme is applied.
    /// </summary>
    private void ApplyColours() {
        ApplyBaseTheme();

        closeButton.BackgroundImage = LocalizedResources.GetButtonImage();
        closeButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
        copyButton.BackgroundImage = LocalizedResources.GetButtonImage();
        copyButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
        runButton.BackgroundImage = LocalizedResources.GetButtonImage();
        runButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
        resetButton.BackgroundImage = LocalizedResources.GetButtonImage();
        resetButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));

        resetLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
    }

    /// <summary>
    /// Replaces the designer captions with localized strings, so it must run after
    /// InitializeComponent.
    /// </summary>
    private void ApplyText() {
        SetTitle(Localizer.Localize(StringTable.LookupString(1125040828), MainForm.resourceManager, MainForm.cultureInfo));

        closeButton.SetCaption(Localizer.Localize(StringTable.LookupString(1125026167), MainForm.resourceManager, MainForm.cultureInfo));
        runButton.SetCaption(Localizer.Localize(StringTable.LookupString(1125040780), MainForm.resourceManager, MainForm.cultureInfo));
        copyButton.SetCaption(Localizer.Localize(StringTable.LookupString(1125040866), MainForm.resourceManager, MainForm.cultureInfo));
        resetButton.SetCaption(Localizer.Localize(StringTable.LookupString(1125040881), MainForm.resourceManager, MainForm.cultureInfo));
        resetLabel.Text = Localizer.Localize(StringTable.LookupString(1125040839), MainForm.resourceManager, MainForm.cultureInfo);
    }

    private void ApplyFonts() {
        closeButton.SetTextFont(LocalizedResources.GetButtonFont());
        runButton.SetTextFont(LocalizedResources.GetButtonFont());
        copyButton.SetTextFont(LocalizedResources.GetButtonFont());
        resetButton.SetTextFont(LocalizedResources.GetButtonFont());
        resetLabel.Font = LocalizedResources.GetLabelFont();
    }

    /// <summary>
    /// Closing goes through the base form's RaiseFailed. Nothing from the report is kept.
    /// </summary>
    private void CloseButton_Click(object sender, System.EventArgs e) {
        RaiseFailed();
        return;
    }

    /// <summary>
    /// Builds the whole report in one pass on the UI thread, appending to outputTextBox step by
    /// step. Run and Close are disabled while it works. productIsFunctional starts true and is
    /// cleared by any of three failures: the progress flag query, the device connect, or an unknown
    /// SD card state on family 15. The audit entry is written only when the progress flag query
    /// succeeded.
    /// </summary>
    private void RunButton_Click(object sender, System.EventArgs e) {

        string sdCardSerialNumberDecription;

        bool productIsFunctional = true;
        int byteIndex;

        bool progressRecordWritten = false;

        byte sdCardState;

        string outputString = String.Empty;

        // Each run starts from an empty box, so the copied text and the audit entry hold only this
        // run's output.
        outputTextBox.Clear();
        runButton.Enabled = false;
        closeButton.Enabled = false;

        HideResetControls(); // hide serial port reset button

        outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125040857), MainForm.resourceManager, MainForm.cultureInfo));
        // The timestamp uses UTC and the invariant culture, so its text does not depend on the
        // user's locale settings.
        outputTextBox.AppendText(StringTable.LookupString(1125034190) + DateTime.UtcNow.ToString(StringTable.LookupString(1125040691), System.Globalization.CultureInfo.InvariantCulture) + StringTable.LookupString(1125040649));
        outputTextBox.AppendText(StringTable.LookupString(1125040662));
        // The inner Localize call localizes the template. The outer call is given a looked-up
        // token and the version text built from the two stored numbers. For example, app version
        // 12 and resource version 3 give "12", the separator, then 3 formatted with the looked-up
        // format string.
        outputTextBox.AppendText(Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125040739), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125040756), appSoftwareVersion.ToString() + StringTable.LookupString(1125033602) + resourceSoftwareVersion.ToString(StringTable.LookupString(1125026856))));
        outputTextBox.AppendText(StringTable.LookupString(1125040708));
        outputTextBox.AppendText(StringTable.LookupString(1125040723) + Environment.Version.ToString() + StringTable.LookupString(1125040708));
        outputTextBox.AppendText(StringTable.LookupString(1125040735) + Environment.OSVersion.ToString() + StringTable.LookupString(1125040708));
        outputTextBox.AppendText(StringTable.LookupString(1125040548) + Environment.UserName + StringTable.LookupString(1125040708));


        outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125051238), MainForm.resourceManager, MainForm.cultureInfo));
        outputTextBox.AppendText(StringTable.LookupString(1125034190));
        // The token is masked before display so it can be copied with the rest of the report. Null
        // or empty tokens are appended as they are.
        string authToken = RegistrySettings.LoadAuthToken();
        if (!string.IsNullOrEmpty(authToken)) {
            // Only tokens longer than 8 characters keep their last 4 characters. For example, a
            // 10-character token ending "ghij" becomes six '*' followed by "ghij". An 8-character
            // token becomes eight '*'.
            int visible = authToken.Length > 8 ? 4 : 0;
            authToken = new string('*', authToken.Length - visible) + authToken.Substring(authToken.Length - visible);
        }
        outputTextBox.AppendText(authToken);
        outputTextBox.AppendText(StringTable.LookupString(1125040708));

        // This must happen before the database line below and before the audit call, both of which
        // read these fields.
        LoadDatabaseSettings(); // load the server and database names


        outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125040560), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125034190) + serverName + StringTable.LookupString(1125034190) + databaseName + StringTable.LookupString(1125040662));


        outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125040522), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125034190));
        // The result of the ping only changes the text. It does not affect productIsFunctional.
        if (this.CanPing(StringTable.LookupString(1125040613))) {
            outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125040632), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125040708));
        }
        else {
            outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125040591), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125040708));
            outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125040522), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125040662));
        }

        System.Collections.Generic.List<string> hidDevices;
        string publicIp, localIp;

        // If either lookup throws (for example, an empty host address list in GetLocalIpAddress),
        // the whole address line is left out with no message. A failed public lookup alone does
        // not throw; it prints IPAddress.None.
        try {
            publicIp = GetPublicIpAddress().ToString();
            localIp = GetLocalIpAddress().ToString();
            outputTextBox.AppendText(StringTable.LookupString(1125040606) + publicIp + StringTable.LookupString(1125040427) + localIp + StringTable.LookupString(1125034190) + GetGatewayAddresses() + StringTable.LookupString(1125040708));
        }
        catch {
            // no-op
        }

        outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125040435), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125034190));
        // This flag decides two things: whether the audit entry is written at the end, and whether
        // the TCP check below is tried.
        if (ProcedureRunner.QueryFlag()) {
            outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125040632), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125040708));
            progressRecordWritten = true;
        }
        else {
            outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125040591), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125040708));
            productIsFunctional = false;
            outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125040399), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125034190));
            // The TCP test runs only after the flag query fails. On failure, the exception message
            // and the target address are both printed.
            if (!this.CanConnectTcp(MainForm.appFooterKey, out outputString)) {
                outputTextBox.AppendText(Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125040484), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125040448), outputString) + StringTable.LookupString(1125040708));
                outputTextBox.AppendText(Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125040464), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125027747), MainForm.appFooterKey) + StringTable.LookupString(1125040708));
            }
            else {
                outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125040632), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125040708));
            }
        }

        outputTextBox.AppendText(StringTable.LookupString(1125040308));
        outputTextBox.AppendText(StringTable.LookupString(1125040708));


        // HID devices are listed one per entry through FormatDeviceList.
        hidDevices = SPiComms.MemoryManagement.GetHIDDevices();
        outputTextBox.AppendText(FormatDeviceList(hidDevices));


        outputTextBox.AppendText(StringTable.LookupString(1125040708) + Localizer.Localize(StringTable.LookupString(1125040268), MainForm.resourceManager, MainForm.cultureInfo));
        outputTextBox.AppendText(GetSerialPortList());

        outputTextBox.AppendText(StringTable.LookupString(1125040708) + Localizer.Localize(StringTable.LookupString(1125040363), MainForm.resourceManager, MainForm.cultureInfo));
        outputTextBox.AppendText(GetInstalledPortList());

        outputTextBox.AppendText(StringTable.LookupString(1125040708) + Localizer.Localize(StringTable.LookupString(1125040327), MainForm.resourceManager, MainForm.cultureInfo));
        outputTextBox.AppendText(GetConnectedPortList());

        // The serial port check only reveals the reset controls. Hiding them again is done by the
        // next run or by a reset.
        if (SPiComms.MemoryManagement.isSerialPortInUse()) {
            resetLabel.Visible = true;
            resetButton.Visible = true;
        }
        outputTextBox.AppendText(StringTable.LookupString(1125040662) + LocalizedResources.GetString11() + StringTable.LookupString(1125040163));

        string outputMsg = string.Empty;
        // On failure, the message from Connect is printed, and the device fields are cleared so
        // that the audit call does not use an earlier run's values.
        if (!memory.Connect(out outputMsg)) {

            outputTextBox.AppendText(Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125040175), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125055108), outputMsg) + StringTable.LookupString(1125040708));
            outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125040139), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125040708));
            outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125040234), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125040708));
            // A failed connect also clears the device type and access token, so the audit call
            // below does not record those of an earlier run.
            serialNumber = 0;
            deviceType = DeviceCommands.DeviceType.NOT_SET;
            accessToken = 0;
            accessTokenRead = false;
            productIsFunctional = false;
        }
        else {
            outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125040192), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125040708));


            outputTextBox.AppendText(StringTable.LookupString(1125034190) + Localizer.Localize(StringTable.LookupString(1125040212), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125034190));
            // If GetSerialNumber fails, serialNumber holds whatever the call wrote to it. That
            // value is still passed to GetDeviceDetails below.
            if (memory.GetSerialNumber(out serialNumber)) {
                outputTextBox.AppendText((serialNumber.ToString()));
            }
            else {
                outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125040591), MainForm.resourceManager, MainForm.cultureInfo));
            }
            outputTextBox.AppendText(StringTable.LookupString(1125040708));

            outputTextBox.AppendText(StringTable.LookupString(1125048237));
            // Fills deviceName, deviceType, deviceFamily and deviceVariant, all as out arguments.
            // deviceFamily then chooses the SD card section below and is passed to the access
            // token read.
            if (DeviceCommands.GetDeviceDetails(serialNumber, out deviceName, out deviceType, out deviceFamily, out deviceVariant)) {
                outputTextBox.AppendText(deviceType.ToString() + StringTable.LookupString(1125048199) + deviceFamily.ToString() + StringTable.LookupString(1125048206));
            }
            else {
                outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125040591), MainForm.resourceManager, MainForm.cultureInfo));
            }

            // The firmware minor version uses the same format string as the resource version in
            // the header, so both versions print in the same style.
            outputTextBox.AppendText(StringTable.LookupString(1125034190) + Localizer.Localize(StringTable.LookupString(1125048212), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125034190) + memory.GetFirmwareVersionMajor().ToString() + StringTable.LookupString(1125033602) + memory.GetFirmwareVersionMinor().ToString(StringTable.LookupString(1125026856)) + StringTable.LookupString(1125040708));

            // specific to the hardware
            if (deviceFamily == 15) {

                // The state shown on this line comes from its own GetSDCardState call. The branch
                // below tests the value from a second call.
                outputTextBox.AppendText(StringTable.LookupString(1125034190) + Localizer.Localize(StringTable.LookupString(1125048306), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125048199) + memory.GetSDCardState().ToString() + StringTable.LookupString(1125048257));
                sdCardState = memory.GetSDCardState();
                // States 1 and 9 both print the card serial number, each with its own status text.
                // Any other state clears productIsFunctional.
                if (sdCardState == 1) {
                    outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125048264), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125040708));
                    // Only bytes 0 to 7 can print as ASCII characters, and only when they lie in
                    // 32..126. Every other byte, and every byte from index 8 on, is formatted with
                    // the looked-up numeric format. A separator goes after byte 7. For example,
                    // bytes {65, 5, ...} start with 'A' and then the formatted 5.
                    byte[] serialPBytes = memory.GetSDSerialNumber();

                    sdCardSerialNumberDecription = string.Empty;
                    byteIndex = 0;
                    foreach (byte b in serialPBytes) {
                        if (b < 32 || b > 126 || byteIndex > 7) {
                            sdCardSerialNumberDecription += b.ToString(StringTable.LookupString(1125048283));
                        }
                        else {
                            sdCardSerialNumberDecription += System.Convert.ToChar(b);
                        }
                        if (byteIndex == 7) {
                            sdCardSerialNumberDecription += StringTable.LookupString(1125037608);
                        }
                        byteIndex++;
                    }

                    outputTextBox.AppendText(StringTable.LookupString(1125034190) + Localizer.Localize(StringTable.LookupString(1125048098), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125034190) + sdCardSerialNumberDecription + StringTable.LookupString(1125040708));
                }
                else if (sdCardState == 9) {
                    outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125048121), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125040708));
                    // Same byte-to-text rule as the state-1 branch above.
                    byte[] serialPBytes = memory.GetSDSerialNumber();

                    sdCardSerialNumberDecription = string.Empty;
                    byteIndex = 0;
                    foreach (byte b in serialPBytes) {
                        if (b < 32 || b > 126 || byteIndex > 7) {
                            sdCardSerialNumberDecription += b.ToString(StringTable.LookupString(1125048283));
                        }
                        else {
                            sdCardSerialNumberDecription += System.Convert.ToChar(b);
                        }
                        if (byteIndex == 7) {
                            sdCardSerialNumberDecription += StringTable.LookupString(1125037608);
                        }
                        byteIndex++;
                    }

                    outputTextBox.AppendText(StringTable.LookupString(1125034190) + Localizer.Localize(StringTable.LookupString(1125048098), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125034190) + sdCardSerialNumberDecription + StringTable.LookupString(1125040708));
                }
                else {
                    // The SD state check is the only per-device check here that can mark the
                    // product as not functional.
                    outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125040591), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125040708));
                    outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125048086), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125040708));
                    productIsFunctional = false;
                }
            }


            outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125048183), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125034190));
            // Passed by ref, so SyncRtc may replace the memory field. Its result only changes the
            // text.
            if (RtcClockSync.SyncRtc(ref memory)) {
                outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125040632), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125040708));
            }
            else {
                outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125040591), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125040708));
            }

            // The token line is printed only when the read succeeds. A failed read prints nothing
            // and leaves accessTokenRead false for the audit entry.
            accessTokenRead = AccessTokenService.ReadAccessToken(ref memory, deviceFamily, out accessToken);
            if (accessTokenRead) {
                outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125048145), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125034190) + accessToken.ToString());
                outputTextBox.AppendText(StringTable.LookupString(1125040708));
            }

        }

        // Called on both branches, including after a failed Connect.
        memory.Disconnect();


        // The overall verdict line. The extra guidance lines are added only when the product is
        // not functional and the progress flag query also failed.
        if (productIsFunctional) {
            outputTextBox.AppendText(StringTable.LookupString(1125040708) + Localizer.Localize(StringTable.LookupString(1125047991), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125040708));
        }
        else {
            outputTextBox.AppendText(StringTable.LookupString(1125040708) + Localizer.Localize(StringTable.LookupString(1125047945), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125040708));
            if (!progressRecordWritten) {
                outputTextBox.AppendText(StringTable.LookupString(1125040662) + Localizer.Localize(StringTable.LookupString(1125047964), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125040708));
                outputTextBox.AppendText(LocalizedResources.GetString27() + StringTable.LookupString(1125040708));
            }
        }


        if (progressRecordWritten) {
            // Receives the full report text and the verdict as Int16: 1 when functional, 0 when
            // not. After a failed connect, the device fields passed here were cleared above.
            AuditWriter.WriteAuditEntry(serialNumber, deviceType, serverName, databaseName, outputTextBox.Text, System.Convert.ToInt16(productIsFunctional), accessToken, accessTokenRead);
        }

        // Re-enabled only when the handler reaches this line.
        runButton.Enabled = true;
        closeButton.Enabled = true;

    }

    /// <summary>
    /// Sends one ICMP echo with a 1000 ms timeout and DontFragment set. It returns true only for
    /// IPStatus.Success. A PingException returns false, and any other exception goes to the caller.
    /// </summary>
    public bool CanPing(string address) {

        Ping myPing = new Ping();
        PingOptions options = new PingOptions();
        options.DontFragment = true;
        string data = StringTable.LookupString(1125048053);
        // The payload is the looked-up string encoded as ASCII.
        byte[] buffer = Encoding.ASCII.GetBytes(data);
        int timeout = 1000;
        PingReply reply;

        try {
            reply = myPing.Send(address, timeout, buffer, options);
        }
        catch (PingException) {
            return false;
        }
        finally {
            // The Ping is disposed on every path, including the early return from the catch.
            myPing.Dispose();
        }

        if (reply.Status == IPStatus.Success) {
            return true;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// Opens and closes an IPv4 TCP connection to port 1433 on the given host. Any exception,
    /// including a failed name lookup, returns false and passes the message out. On success the
    /// message is empty.
    /// </summary>
    public bool CanConnectTcp(string address, out string exceptionMessage) {

        try {
            // InterNetwork restricts the socket to IPv4, so the host must resolve to an IPv4
            // address for the connect to succeed.
            using (System.Net.Sockets.Socket socket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp)) {
                socket.Connect(address, 1433);
                socket.Disconnect(false);
            }
        }
        catch (Exception ex) {
            exceptionMessage = ex.Message;
            return false;
        }

        exceptionMessage = string.Empty;
        return true;
    }

    /// <summary>
    /// Returns the first address DNS lists for the local host name. This may be IPv4 or IPv6
    /// depending on that order, and it throws when the list is empty.
    /// </summary>
    public System.Net.IPAddress GetLocalIpAddress() {
        return System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).AddressList[0];
    }

    /// <summary>
    /// Downloads plain text from the looked-up query address and parses it as an IP address. A
    /// WebException or any text that does not parse gives IPAddress.None instead of an exception.
    /// </summary>
    public static System.Net.IPAddress GetPublicIpAddress() {

        System.Net.IPAddress global_ip;

        string externalGIPAddress;
        string QUERY_ADDRESS = StringTable.LookupString(1125027640);
        WebClient client = new WebClient();
        UTF8Encoding utf8 = new UTF8Encoding();

        externalGIPAddress = string.Empty;
        try {
            // The response bytes are decoded as UTF-8 and then trimmed before parsing, so
            // surrounding whitespace or a trailing newline still parses.
            externalGIPAddress = utf8.GetString(client.DownloadData(QUERY_ADDRESS));
        }
        catch (WebException) {
            // no-op
        }
        finally {
            client.Dispose();
        }

        // A failed download leaves an empty string, and parsing it throws. That lands in the
        // catch, so the result is IPAddress.None.
        global_ip = System.Net.IPAddress.None;
        try {
            global_ip = System.Net.IPAddress.Parse(externalGIPAddress.Trim());
        }
        catch (Exception) {
            global_ip = System.Net.IPAddress.None;
        }

        return global_ip;
    }

    /// <summary>
    /// Concatenates every gateway address of every adapter, wrapping each one in the same pair of
    /// looked-up strings. If no adapters are found, it returns only a localized message.
    /// </summary>
    public static string GetGatewayAddresses() {

        string gatewayIPAddresses = string.Empty;

        IPGlobalProperties computerProperties = IPGlobalProperties.GetIPGlobalProperties();
        NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();

        if (nics == null || nics.Length < 1) {
            gatewayIPAddresses += Localizer.Localize(StringTable.LookupString(1125048030), MainForm.resourceManager, MainForm.cultureInfo);
            return gatewayIPAddresses;
        }

        foreach (NetworkInterface adapter in nics) {
            IPInterfaceProperties properties = adapter.GetIPProperties();
            // Exceptions while listing one adapter's gateways are swallowed, so the other adapters
            // are still listed.
            try {
                foreach (GatewayIPAddressInformation address in adapter.GetIPProperties().GatewayAddresses) {
                    gatewayIPAddresses = gatewayIPAddresses + StringTable.LookupString(1125047864) + address.Address.ToString() + StringTable.LookupString(1125047808);
                }
            }
            catch {
            }
        }

        return gatewayIPAddresses;
    }

    /// <summary>
    /// Builds a multi-line text report: the adapter count, then for each adapter its description,
    /// type, physical address, status, gateways and supported IP versions. Non-loopback adapters
    /// also get DNS, MTU and multicast details. If no adapters are found, the result is a single
    /// localized line.
    /// </summary>
    public static string BuildNetworkReport() {

        string localNetworkData = string.Empty;

        IPGlobalProperties computerProperties = IPGlobalProperties.GetIPGlobalProperties();
        IPInterfaceProperties properties;

        NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();

        if (nics == null || nics.Length < 1) {
            localNetworkData = localNetworkData + Localizer.Localize(StringTable.LookupString(1125048030), MainForm.resourceManager, MainForm.cultureInfo) + StringTable.LookupString(1125040708);
            return localNetworkData;
        }

        // The adapter count is written once, before the per-adapter blocks.
        localNetworkData = localNetworkData + StringTable.LookupString(1125047816) + nics.Length.ToString() + StringTable.LookupString(1125040708);

        foreach (NetworkInterface adapter in nics) {

            properties = adapter.GetIPProperties();
            localNetworkData = localNetworkData + (adapter.Description) + StringTable.LookupString(1125040708);
            localNetworkData = localNetworkData + (StringTable.LookupString(1125047875) + adapter.NetworkInterfaceType.ToString()) + StringTable.LookupString(1125040708);
            localNetworkData = localNetworkData + (StringTable.LookupString(1125047734) + adapter.GetPhysicalAddress().ToString()) + StringTable.LookupString(1125040708);
            localNetworkData = localNetworkData + (StringTable.LookupString(1125047785) + adapter.OperationalStatus.ToString()) + StringTable.LookupString(1125040708);

            try {
                // As in GetGatewayAddresses, a failure while listing gateways skips only this
                // adapter's gateway lines.
                foreach (GatewayIPAddressInformation address in adapter.GetIPProperties().GatewayAddresses) {
                    localNetworkData = localNetworkData + (StringTable.LookupString(1125047772) + address.Address.ToString()) + StringTable.LookupString(1125040708);
                }
            }
            catch {

            }

            // IPv4 only gives the IPv4 string. Both versions give the IPv4 string, a separator,
            // then the IPv6 string. Neither gives an empty value after the label.
            string versions = string.Empty;

            if (adapter.Supports(NetworkInterfaceComponent.IPv4)) {
                versions = StringTable.LookupString(1125047559);
            }
            if (adapter.Supports(NetworkInterfaceComponent.IPv6)) {
                if (versions.Length > 0) {
                    versions += StringTable.LookupString(1125034190);
                }
                versions += StringTable.LookupString(1125047564);
            }

            localNetworkData = localNetworkData + (StringTable.LookupString(1125047577) + versions) + StringTable.LookupString(1125040708);


            // Loopback adapters get only the common lines above.
            if (adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback) {

                localNetworkData = localNetworkData + (StringTable.LookupString(1125047628) + properties.DnsSuffix.ToString()) + StringTable.LookupString(1125040708);

                if (adapter.Supports(NetworkInterfaceComponent.IPv4)) {

                    IPv4InterfaceProperties ipv4 = properties.GetIPv4Properties();

                    // The MTU line appears only for adapters that support IPv4, because
                    // GetIPv4Properties is called only then.
                    localNetworkData = localNetworkData + (StringTable.LookupString(1125047431) + ipv4.Mtu.ToString()) + StringTable.LookupString(1125040708);
                    if (ipv4.UsesWins) {
                        int WinsServersAddressesCount = properties.WinsServersAddresses.Count;
                    }
                }

                localNetworkData = localNetworkData + (StringTable.LookupString(1125047546) + properties.IsDnsEnabled.ToString()) + StringTable.LookupString(1125040708);
                localNetworkData = localNetworkData + (StringTable.LookupString(1125047341) + properties.IsDynamicDnsEnabled.ToString()) + StringTable.LookupString(1125040708);
                localNetworkData = localNetworkData + (StringTable.LookupString(1125047392) + adapter.IsReceiveOnly.ToString()) + StringTable.LookupString(1125040708);
                localNetworkData = localNetworkData + (StringTable.LookupString(1125047387) + adapter.SupportsMulticast.ToString()) + StringTable.LookupString(1125040708);
            }
        }

        return localNetworkData;
    }

    /// <summary>
    /// Builds one entry per filtered serial port name, joined by a separator, each with its Windows
    /// name and a trailing string. With no filtered names, it returns the shared fallback string.
    /// </summary>
    private static string GetSerialPortList() {

        string list = String.Empty;
        string[] filteredNames = SPiComms.MemoryManagement.GetFilteredSerialPortNames();
        string[] windowsNames = SPiComms.MemoryManagement.GetWindowsSerialPortNames();

        if (filteredNames.Length > 0) {

            for (int i = 0; i < filteredNames.Length; i++) {
                if (i > 0) {
                    list += StringTable.LookupString(1125047182);
                }
                // filteredNames and windowsNames are paired by index, so windowsNames must hold at
                // least as many entries as filteredNames, or this throws IndexOutOfRangeException.
                list = list + filteredNames[i] + StringTable.LookupString(1125048199) + windowsNames[i] + StringTable.LookupString(1125039954);
            }
        }
        else {
            list = StringTable.LookupString(1125047189);
        }

        return list;
    }

    private static string GetInstalledPortList() {

        string list = String.Empty;
        string[] portNames = SPiComms.MemoryManagement.GetInstalledProductSerialPortNames();

        // Joins the installed port names with the same separator as the other port lists. An empty
        // list gives the shared fallback string.
        if (portNames.Length > 0) {

            for (int i = 0; i < portNames.Length; i++) {
                if (i > 0) {
                    list += StringTable.LookupString(1125047182);
                }
                list = list + portNames[i];
            }
        }
        else {
            list = StringTable.LookupString(1125047189);
        }

        return list;
    }

    /// <summary>
    /// Lists connected serial port names joined by a separator, followed by HID entries from
    /// FormatDeviceList. The fallback string is used only when both lists are empty.
    /// </summary>
    private static string GetConnectedPortList() {

        string list = string.Empty;

        string[] serial_ports = SPiComms.MemoryManagement.GetConnectedProductSerialPortNames();
        List<string> hid_ports = SPiComms.MemoryManagement.GetConnectedProductsHID();

        if (serial_ports.Length + hid_ports.Count == 0) {
            list = StringTable.LookupString(1125047189);
        }
        else {

            for (int i = 0; i < serial_ports.Length; i++) {
                if (i > 0) {
                    list += StringTable.LookupString(1125047182);
                }
                list = list + serial_ports[i];
            }

            // The entry separator is added only when HID entries follow, so a serial-only list
            // gets no trailing separator.
            if (hid_ports.Count > 0) {
                list += StringTable.LookupString(1125040708);
            }

            list += FormatDeviceList(hid_ports);

        }

        return list;
    }


    /// <summary>
    /// Appends the entry separator after every item, including the last one. An empty list gives an
    /// empty string, and a null list throws at list.Count.
    /// </summary>
    private static string FormatDeviceList(List<string> list) {

        string device_IDs = string.Empty;

        for (int i = 0; i < list.Count; i++) {
            device_IDs += (list[i]);
            device_IDs += StringTable.LookupString(1125040708);
        }

        return device_IDs;
    }

    /// <summary>
    /// Reads both names fresh from the registry on every run, so a change there shows up on the
    /// next run without reopening the form.
    /// </summary>
    private void LoadDatabaseSettings() {

        serverName = RegistrySettings.LoadServerName();
        databaseName = RegistrySettings.LoadDatabaseName();
    }

    /// <summary>
    /// Copies the report as plain text exactly as shown, including the masked auth token.
    /// </summary>
    private void CopyButton_Click(object sender, System.EventArgs e) {
        System.Windows.Forms.Clipboard.SetText(outputTextBox.Text, System.Windows.Forms.TextDataFormat.Text);
        return;
    }

    /// <summary>
    /// Clears the report, deletes the stored port settings through RegistryDelete, prints
    /// completion text, and hides the reset controls until a later run finds the port in use again.
    /// </summary>
    private void ResetButton_Click(object sender, System.EventArgs e) {

        outputTextBox.Clear();
        outputTextBox.AppendText(Localizer.Localize(StringTable.LookupString(1125047266), MainForm.resourceManager, MainForm.cultureInfo));
        SPiComms.MemoryManagement.RegistryDelete();
        outputTextBox.AppendText(StringTable.LookupString(1125047292));
        outputTextBox.AppendText(StringTable.LookupString(1125040708));

        HideResetControls();
    }

    /// <summary>
    /// Shared by the constructor, the start of each run and the reset handler. The label and button
    /// are always hidden or shown together.
    /// </summary>
    private void HideResetControls() {
        resetLabel.Visible = false;
        resetButton.Visible = false;
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiagnosticsForm));
        this.closeButton = new HoverLabelControl();
        this.outputTextBox = new System.Windows.Forms.TextBox();
        this.runButton = new HoverLabelControl();
        this.copyButton = new HoverLabelControl();
        this.resetButton = new HoverLabelControl();
        this.resetLabel = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // closeButton
        // 
        this.closeButton.Location = new System.Drawing.Point(682, 492);
        this.closeButton.Name = StringTable.LookupString(1125023805);
        this.closeButton.Size = new System.Drawing.Size(75, 25);
        this.closeButton.TabIndex = 5;
        this.closeButton.SetCaption(StringTable.LookupString(1125025634));
        this.closeButton.Click += new System.EventHandler(this.CloseButton_Click);
        // 
        // outputTextBox
        // 
        this.outputTextBox.BackColor = System.Drawing.Color.White;
        this.outputTextBox.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.outputTextBox.ForeColor = System.Drawing.Color.Black;
        this.outputTextBox.Location = new System.Drawing.Point(32, 75);
        this.outputTextBox.Multiline = true;
        this.outputTextBox.Name = StringTable.LookupString(1125047241);
        this.outputTextBox.ReadOnly = true;
        this.outputTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.outputTextBox.Size = new System.Drawing.Size(725, 404);
        this.outputTextBox.TabIndex = 6;
        // 
        // runButton
        // 
        this.runButton.Location = new System.Drawing.Point(584, 492);
        this.runButton.Name = StringTable.LookupString(1125047263);
        this.runButton.Size = new System.Drawing.Size(75, 25);
        this.runButton.TabIndex = 7;
        this.runButton.SetCaption(StringTable.LookupString(1125047080));
        this.runButton.Click += new System.EventHandler(this.RunButton_Click);
        // 
        // copyButton
        // 
        this.copyButton.Location = new System.Drawing.Point(32, 492);
        this.copyButton.Name = StringTable.LookupString(1125047092);
        this.copyButton.Size = new System.Drawing.Size(75, 25);
        this.copyButton.TabIndex = 8;
        this.copyButton.SetCaption(StringTable.LookupString(1125047055));
        this.copyButton.Click += new System.EventHandler(this.CopyButton_Click);
        // 
        // resetButton
        // 
        this.resetButton.Location = new System.Drawing.Point(370, 492);
        this.resetButton.Name = StringTable.LookupString(1125047060);
        this.resetButton.Size = new System.Drawing.Size(75, 25);
        this.resetButton.TabIndex = 9;
        this.resetButton.SetCaption(StringTable.LookupString(1125047141));
        this.resetButton.Click += new System.EventHandler(this.ResetButton_Click);
        // 
        // resetLabel
        // 
        this.resetLabel.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        this.resetLabel.Location = new System.Drawing.Point(150, 492);
        this.resetLabel.Name = StringTable.LookupString(1125047153);
        this.resetLabel.Size = new System.Drawing.Size(214, 28);
        this.resetLabel.TabIndex = 10;
        this.resetLabel.Text = StringTable.LookupString(1125047108);
        this.resetLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // DiagnosticsForm
        // 
        this.Controls.Add(this.resetLabel);
        this.Controls.Add(this.resetButton);
        this.Controls.Add(this.copyButton);
        this.Controls.Add(this.runButton);
        this.Controls.Add(this.outputTextBox);
        this.Controls.Add(this.closeButton);
        this.Name = StringTable.LookupString(1125047128);
        SetTitle(StringTable.LookupString(1125046957));
        this.Controls.SetChildIndex(this.closeButton, 0);
        this.Controls.SetChildIndex(this.outputTextBox, 0);
        this.Controls.SetChildIndex(this.runButton, 0);
        this.Controls.SetChildIndex(this.copyButton, 0);
        this.Controls.SetChildIndex(this.resetButton, 0);
        this.Controls.SetChildIndex(this.resetLabel, 0);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
} // class
