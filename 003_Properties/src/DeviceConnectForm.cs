/*
 * Shows a marquee progress dialog while a worker thread connects to the device, then hands back to
 * the UI thread to read the device's identity and report the outcome. OnLoad starts the worker,
 * which tries up to five times and records connectionError. On success it invokes ShowConnected
 * and then ContinueLoading, which fills the identity fields, disconnects and raises completion.
 * Every failure path shows a modal message first and then calls RaiseFailed, so listeners
 * registered through AddStateChanged hear the result only after the user dismisses the message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SPiComms;

/// <summary>
/// Waiting dialog that connects to the device on a worker thread and reports the outcome through
/// stateChanged: RaiseCompleted on success, RaiseFailed on a failed connection or read, or an
/// unknown device.
/// </summary>
public sealed class DeviceConnectForm : BaseForm
{
    /// <summary>
    /// The device is only stored here and is not touched until the worker starts in OnLoad.
    /// Navigation is turned off and nothing in this class turns it back on.
    /// </summary>
    public DeviceConnectForm(Context current, Context next, Context previous, ref MemoryManagement device)
    : base(current, next, previous)
    {
        InitializeComponent();

        // InitializeDynamicText runs after InitializeComponent, so the localized title and message
        // replace the placeholder text set by the designer code.
        InitializeHardcoded();
        InitializeDynamicText();

        this.SetNavigationEnabled(false);
        this.commsDevice = device;
    }

    /// <summary>
    /// Lock-free add: the handler is combined onto a snapshot, and CompareExchange installs the
    /// result only if the field still holds that snapshot. If another thread added handler B in
    /// between, CompareExchange returns the list containing B, and the loop combines onto that list
    /// instead, so B is not lost.
    /// </summary>
    public void AddStateChanged(ValidatingHandler handler)
    {
        ValidatingHandler current = this.stateChanged;

        ValidatingHandler previous;
        do
        {
            previous = current;
            ValidatingHandler combined = (ValidatingHandler) Delegate.Combine(previous, handler);
            current = System.Threading.Interlocked.CompareExchange<ValidatingHandler>(ref this.stateChanged, combined, previous);
        }
        while (current != previous);
    }

    /// <summary>
    /// Same compare-and-swap loop, using Delegate.Remove. Removing a handler that is not subscribed
    /// leaves the list as it was. Removing the last one leaves null, which the Raise methods check
    /// for.
    /// </summary>
    public void RemoveStateChanged(ValidatingHandler handler)
    {
        ValidatingHandler current = this.stateChanged;

        ValidatingHandler previous;
        do
        {
            previous = current;
            ValidatingHandler remaining = (ValidatingHandler) Delegate.Remove(previous, handler);
            current = System.Threading.Interlocked.CompareExchange<ValidatingHandler>(ref this.stateChanged, remaining, previous);
        }
        while (current != previous);
    }

    // Private methods
    private void InitializeHardcoded()
    {
        this.ApplyBaseTheme();

        // Update hardcoded strings for this dialog only.
        lblMessage.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
    }

    private void InitializeDynamicText()
    {
        this.SetTitle(Localizer.Localize(StringTable.LookupString(1125055254), MainForm.resourceManager, MainForm.cultureInfo));

        lblMessage.Text = Localizer.Localize(StringTable.LookupString(1125055350), MainForm.resourceManager, MainForm.cultureInfo);
    }

    protected override void Dispose(bool disposing)
    {
        if (this.workerThread != null)
        {
            try { this.workerThread.Abort(); this.workerThread = null; }
            catch { }
        }

        if (disposing)
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    // Public methods
    public override void OnLoad()
    {
        base.OnLoad();

        // Run async.
        this.workerThread = new Thread(new ThreadStart(this.ConnectWorker));
        this.workerThread.Start();
    }

    /// <summary>
    /// Reports the next context as the destination, while RaiseFailed reports the previous one.
    /// That choice is what routes the caller forward or back. Any exception thrown by a listener is
    /// swallowed here.
    /// </summary>
    public override void RaiseCompleted()
    {
        try
        {
            if (this.stateChanged != null)
            {
                // Fields this form never sets go out with their initial values: empty lists,
                // DateTime.MaxValue, 65535 for the network state and for the FPGA version.
                this.stateChanged(this, new ConnectionResult(base.GetCurrentContext(), base.GetNextContext(), this.headers, this.serialNumber, this.deviceType, this.firmwareMajor, this.firmwareMinor, this.fpgaVersion, this.deviceName, this.deviceModel, this.deviceDescription, this.revision, this.recordDate, this.entries, this.otherEntries, this.imports, this.archives, this.dataFiles, this.networkState, null, 0, this.accessTokens, this.hasAccessToken, this.extraFiles, this.otherFiles, this.statusText));
            }
        }
        catch { }
    }

    public override void RaiseFailed()
    {
        try
        {
            if (this.stateChanged != null)
            {
                // Failure clears the device identity: serial 0, type UNKNOWN, firmware 0.0, empty
                // revision, network state 65535.
                this.stateChanged(this, new ConnectionResult(base.GetCurrentContext(), base.GetPreviousContext(), this.headers, 0, DeviceCommands.DeviceType.UNKNOWN, 0, 0, 0, this.deviceName, this.deviceModel, this.deviceDescription, string.Empty, this.recordDate, this.entries, this.otherEntries, this.imports, this.archives, this.dataFiles, UInt16.MaxValue, null, 0, this.accessTokens, this.hasAccessToken, this.extraFiles, this.otherFiles, this.statusText));
            }
        }
        catch { }
    }

    // Thread callbacks
    private void ConnectWorker()
    {
        // Worked case where every attempt fails: five Connect calls, each followed by a 5 s sleep
        // (including after the fifth), so about 25 s pass before the failure message appears. In
        // trial mode the first pass succeeds after 2 s without calling Connect, so connectionError
        // stays unset.
        int attempts = 0;
        bool connected = false;

        // First, try connecting.
        while (connected == false && attempts < 5)
        {
            if (MainForm.trialMode)
            {
                connected = true;
                System.Threading.Thread.Sleep(2000);
            }
            else
            {
                // Each failed attempt overwrites connectionError, so the failure dialog shows the
                // error from the last attempt.
                connected = this.commsDevice.Connect(out this.connectionError);
            }

            if (connected) break;

            System.Threading.Thread.Sleep(5000);
            ++attempts;
        }

        if (connected)
        {
            System.Threading.Thread.Sleep(500);

            // Invoke runs the method on the UI thread and blocks the worker until it returns. As a
            // result, ContinueLoading, including its device reads and any message dialog, runs on
            // the UI thread. The 1 s sleep keeps the connected text on screen before loading
            // starts.
            this.Invoke((System.Windows.Forms.MethodInvoker) this.ShowConnected); // Update text.

            System.Threading.Thread.Sleep(1000);
            this.Invoke((System.Windows.Forms.MethodInvoker) this.ContinueLoading);

            return;
        }

        // Reaching here means a connection failed.
        this.Invoke((System.Windows.Forms.MethodInvoker) this.ShowConnectionFailed);
    }

    /// <summary>
    /// Returns the localized default unless the file opens and is exactly 12 bytes long. In that
    /// case the first 8 bytes become the revision string, which always has length 8, including any
    /// zero bytes. If ReadFile returns fewer than 8 bytes, the indexing throws and ContinueLoading
    /// reports a failed connection.
    /// </summary>
    private string ReadRevision()
    {
        string result = LocalizedResources.GetString25();

        byte[] data = new byte[8];
        char[] chars = new char[8];

        if (this.commsDevice.OpenFile(StringTable.LookupString(1125055319)) && this.commsDevice.FileSize() == 12)
        {
            data = this.commsDevice.ReadFile(0, 8);

            // Each byte widens to the char with the same code, for example 0x41 becomes 'A'. No
            // text decoding is applied.
            chars[0] = (char) data[0];
            chars[1] = (char) data[1];
            chars[2] = (char) data[2];
            chars[3] = (char) data[3];
            chars[4] = (char) data[4];
            chars[5] = (char) data[5];
            chars[6] = (char) data[6];
            chars[7] = (char) data[7];

            result = new string(chars, 0, chars.Length);
        }

        return result;
    }

    /// <summary>
    /// Order matters: the serial must be read before device details are looked up, and the access
    /// token is read before Disconnect because it needs the open connection. Any exception here is
    /// reported as a failed connection, which raises Failed.
    /// </summary>
    private void ContinueLoading()
    {
        try
        {
            this.commsDevice.GetSerialNumber(out this.serialNumber);

            this.firmwareMajor = this.commsDevice.GetFirmwareVersionMajor();
            this.firmwareMinor = this.commsDevice.GetFirmwareVersionMinor();

            this.revision = ReadRevision();

            // When the lookup fails, no access token is read and RaiseCompleted is not called. The
            // outcome reaches listeners only through ShowDeviceUnknown, which calls RaiseFailed.
            if (DeviceCommands.GetDeviceDetails(this.serialNumber, out this.deviceName, out this.deviceType, out this.deviceModel, out this.deviceDescription) == false)
            {
                // Error - display message.
                this.Invoke((System.Windows.Forms.MethodInvoker) this.ShowDeviceUnknown);
            }
            else
            {
                this.hasAccessToken = AccessTokenService.ReadAccessToken(ref this.commsDevice, this.deviceModel, out this.accessTokens);

                this.commsDevice.Disconnect();
                // This runs on the UI thread, because ContinueLoading itself was invoked there.
                this.RaiseCompleted();
            }
        }
        catch(Exception ex) {
            ex.ToString();
            // The dialog shows connectionError from the last Connect call, not the text of the
            // caught exception.
            this.Invoke((System.Windows.Forms.MethodInvoker) this.ShowConnectionFailed);
        }
    }

    private void ShowConnectionFailed()
    {
        // The modal dialog blocks until OK is pressed and is disposed before RaiseFailed, so
        // failure is reported only after the user has seen it.
        MessageDialog dialog = new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125027143), MainForm.resourceManager, MainForm.cultureInfo),  Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125055137), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125055108), this.connectionError), MessageBoxButtons.OK);
        dialog.ShowDialog();
        dialog.Dispose();
        this.RaiseFailed();
    }

    private void ShowConnected()
    {
        this.lblMessage.Text = Localizer.Localize(StringTable.LookupString(1125024538), MainForm.resourceManager, MainForm.cultureInfo);
    }

    private void ShowDeviceUnknown()
    {
        MessageDialog dialog = new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125055132), MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize(StringTable.LookupString(1125055169), MainForm.resourceManager, MainForm.cultureInfo), MessageBoxButtons.OK);
        dialog.ShowDialog();
        dialog.Dispose();
        this.RaiseFailed();
    }

    /// <summary>
    /// Designer layout: a label above a marquee progress bar. Both SetChildIndex calls move a
    /// control to index 0, and the label moves last, so it ends up in front of the bar.
    /// </summary>
    private void InitializeComponent()
    {
        this.lblMessage = new System.Windows.Forms.Label();
        this.pbProgress = new System.Windows.Forms.ProgressBar();

        this.SuspendLayout();

        // 
        // lblMessage
        // 
        this.lblMessage.AutoSize = true;
        this.lblMessage.Font = new System.Drawing.Font(StringTable.LookupString(1125034428), 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
        this.lblMessage.Location = new System.Drawing.Point(119, 240);
        this.lblMessage.Name = StringTable.LookupString(1125054959);
        this.lblMessage.Size = new System.Drawing.Size(374, 23);
        this.lblMessage.TabIndex = 5;
        this.lblMessage.Text = StringTable.LookupString(1125054917);

        // 
        // pbProgress
        // 
        this.pbProgress.Location = new System.Drawing.Point(123, 267);
        this.pbProgress.Name = StringTable.LookupString(1125054775);
        this.pbProgress.Size = new System.Drawing.Size(557, 23);
        this.pbProgress.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
        this.pbProgress.TabIndex = 4;

        // 
        // DeviceConnectForm
        // 
        this.Controls.Add(this.lblMessage);
        this.Controls.Add(this.pbProgress);
        this.Name = StringTable.LookupString(1125054732);
        this.SetTitle(StringTable.LookupString(1125054826));
        this.Controls.SetChildIndex(this.pbProgress, 0);
        this.Controls.SetChildIndex(this.lblMessage, 0);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    // Member vars
    private ValidatingHandler stateChanged;
    private SPiComms.MemoryManagement commsDevice = null;
    /// <summary>
    /// The identity fields are filled by ContinueLoading and sent out by RaiseCompleted.
    /// </summary>
    private uint serialNumber;
    private UInt16 firmwareMajor;
    private UInt16 firmwareMinor;
    private UInt16 fpgaVersion = 65535;
    private string revision;
    private DateTime recordDate = DateTime.MaxValue;
    private RecordHeader[] headers = new RecordHeader[0];
    private Thread workerThread;
    /// <summary>
    /// Written on the worker thread and read later on the UI thread by ShowConnectionFailed.
    /// </summary>
    private string connectionError;
    private DeviceCommands.DeviceType deviceType;
    private int deviceModel = 0;
    private string deviceDescription;
    private string deviceName;
    private List<DataFile> dataFiles = new List<DataFile>();
    private List<TextRecord> entries = new List<TextRecord>();
    private List<TextRecord> otherEntries = new List<TextRecord>();
    private List<ArchiveRecord> archives = new List<ArchiveRecord>();
    private List<ImportRecord> imports = new List<ImportRecord>();
    private List<DataFile> extraFiles = new List<DataFile>();
    private List<DataFile> otherFiles = new List<DataFile>();
    private string statusText = string.Empty;
    private UInt32 networkState = 65535;
    private byte accessTokens = 0;
    private bool hasAccessToken = false;

    // Form designer
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label lblMessage;
    private System.Windows.Forms.ProgressBar pbProgress;
}
