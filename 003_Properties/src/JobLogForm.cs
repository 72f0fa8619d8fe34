/*
 * Shows a coloured log while pending file records for one device are sent on and their results
 * written back to device memory. The constructor only stores the device details and the
 * MemoryManagement reference; OnLoad starts a worker thread running SynchronizeFiles. For each
 * pending record with data, that thread calls FilePathRecord.SaveRecord, stores the returned
 * contents as a new DataFile, sets its attributes, writes an audit entry and deletes the source
 * file. Any failure is logged in red and clears SYNC_OK. Messages reach the RichTextBox by writing
 * the shared logText field and then calling Invoke with one of the Append methods. Because Invoke
 * waits for the UI thread, each message is shown before the next one is written.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using SPiComms;

public sealed class JobLogForm : BaseForm
{
    #region Fields

    /// <summary>
    /// When true, ConfirmClose asks a Yes/No question before leaving; when false it leaves at once.
    /// </summary>
    private          bool                       unsavedChanges;
    private readonly uint                       serialNumber;
    private readonly DeviceCommands.DeviceType  deviceType;
    private readonly string                     deviceName;
    /// <summary>
    /// Created with default settings in OnLoad, so it is a foreground thread and keeps the process
    /// alive until SynchronizeFiles returns.
    /// </summary>
    private          Thread                     syncThread;
    /// <summary>
    /// Not readonly because it is passed by ref to FilePathRecord, AccessTokenService, DataFile and
    /// friends, which a readonly field would not allow outside the constructor.
    /// </summary>
    private          MemoryManagement           memoryManager;
    private readonly int                        deviceModel;
    private readonly string                     deviceDescription;
    private readonly string                     productionPath;
    private readonly string                     cpiUrl;
    private readonly ushort                     firmwareMajor;
    private readonly ushort                     firmwareMinor;
    /// <summary>
    /// Hand-off buffer: written only by the worker thread, then read by whichever Append method the
    /// following Invoke runs on the UI thread.
    /// </summary>
    private          string                     logText;
    private          IContainer                 components;
    private          Panel                      pnlMain;
    private          HoverLabelControl          lblOk;
    private          RichTextBox                txtLog;

    #endregion

    #region Constructor

    /// <summary>
    /// InitializeComponent runs first so the SetUp calls find their controls. The device values are
    /// only stored here; no synchronising happens until OnLoad.
    /// </summary>
    public JobLogForm(Context current, Context next, Context previous, uint prmSerialNumber, DeviceCommands.DeviceType prmDeviceType, string prmProductionPath
             , string prmCPIURL, ushort prmFirmwareMajor, ushort prmFirmwareMinor, ref MemoryManagement memManager, string prmDeviceName, int prmDeviceModel, string prmDeviceDescription
             ) : base(current, next, previous)
    {
        this.InitializeComponent();
        this.serialNumber     = prmSerialNumber;
        this.deviceType     = prmDeviceType;
        this.productionPath = prmProductionPath;
        this.cpiUrl         = prmCPIURL;
        this.firmwareMajor  = prmFirmwareMajor;
        this.firmwareMinor  = prmFirmwareMinor;
        this.memoryManager  = memManager;
        this.deviceName     = prmDeviceName;
        this.deviceModel    = prmDeviceModel;
        this.deviceDescription = prmDeviceDescription;

        this.SetUpControls(); // Set-up Form Module Controls
        this.SetUpLocale();   // Set-up Locale Settings
        this.SetUpSkin();     // Set-up Active Skin
    }

    #endregion

    #region Methods

    private void SetUpControls()
    {
        this.ApplyBaseTheme();

        this.lblOk.BackgroundImage = LocalizedResources.GetButtonImage();
        this.lblOk.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
    }

    private void SetUpLocale()
    {
        this.SetTitle(Localizer.Localize(StringTable.LookupString(1125006523), MainForm.resourceManager, MainForm.cultureInfo));

        this.lblOk.SetCaption(Localizer.Localize(StringTable.LookupString(1125026167), MainForm.resourceManager, MainForm.cultureInfo));
    }

    private void SetUpSkin()
    {
        this.lblOk.SetTextFont(LocalizedResources.GetButtonFont());
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// The worker reports through Invoke, which needs the form's window handle, so the thread is
    /// started here rather than in the constructor.
    /// </summary>
    public override void OnLoad()
    {
        // Start Background Thread, so as not to burden GUI
        base.OnLoad();
        this.syncThread = new Thread(this.SynchronizeFiles);
        this.syncThread.Start();
    }

    private void lblOk_Click(object sender, EventArgs e)
    {
        this.ConfirmClose();
    }

    private void ConfirmClose()
    {
        if (this.unsavedChanges)
        {
            var msg = Localizer.Localize(StringTable.LookupString(1125024338), MainForm.resourceManager, MainForm.cultureInfo);
            var cap = Localizer.Localize(StringTable.LookupString(1125024164), MainForm.resourceManager, MainForm.cultureInfo);
            var dlg = new MessageDialog(this.Parent, cap, msg, MessageBoxButtons.YesNo);
            if (dlg.ShowDialog() == DialogResult.No) return;
        }

        this.RaiseFailed();
    }

    /// <summary>
    /// Runs on the worker thread. Every UI update goes through Invoke, and every failure path sets
    /// SYNC_OK to false, which only decides whether the closing success line is shown.
    /// </summary>
    private void SynchronizeFiles()
    {
        #region Variables - Local

        string             errmsg           = string.Empty;
        int                errnum;
        byte               sw_active;
        bool               SYNC_OK          = true;
        DataFile           dataFile         = null;
        bool               no_updates_req   = false;

        #endregion

        // txtLog belongs to the UI thread, so even clearing it is marshalled through Invoke.
        this.Invoke(new MethodInvoker(this.ClearLog));

        this.logText  = Localizer.Localize(StringTable.LookupString(1125006585), MainForm.resourceManager, MainForm.cultureInfo);
        this.logText += Environment.NewLine;
        this.Invoke(new MethodInvoker(this.AppendLog));

        // Both lists are read before any file is processed. Pending records are synchronised one
        // by one; completed ones are only listed further down.
        FilePathRecord.FindPendingRecords(ref this.memoryManager, out var updated_pending_files);
        FilePathRecord.FindCompletedRecords(ref this.memoryManager, out var updated_completed_files);

        this.logText  = Localizer.Localize(StringTable.LookupString(1125006556), MainForm.resourceManager, MainForm.cultureInfo);
        this.logText += Environment.NewLine;
        this.Invoke(new MethodInvoker(this.AppendLog));

        // Read once, even when nothing is pending. The validity result and sw_active then go into
        // every SaveRecord call and audit entry below.
        var accessTokenValid = AccessTokenService.ReadAccessToken(ref this.memoryManager, this.deviceModel, out sw_active);

        if (updated_pending_files.Count > 0)
        {
            foreach (var newFileInfo in updated_pending_files)
            {
                this.logText  = newFileInfo.GetFileName();
                this.logText += Environment.NewLine;
                this.Invoke(new MethodInvoker(this.AppendInfo));

                // A record without data skips the save entirely and goes to the red error branch
                // at the bottom of the loop.
                if (newFileInfo.hasData)
                {
                    // A fresh DataFile for each record, so contents and name never carry over from
                    // the previous one.
                    dataFile = new DataFile();

                    string client_name;
                    byte[] client_data;
                    // A true result only means the call completed; errnum then separates a stored
                    // result (0) from a reported error. client_data becomes the local file contents
                    // and client_name its name.
                    if (FilePathRecord.SaveRecord(this.serialNumber, this.productionPath, this.cpiUrl, AppCleanup.GetMachineName(), sw_active, accessTokenValid, newFileInfo.FilePath, newFileInfo.Data.ToArray()
                               , out errnum, out errmsg, out client_name, out client_data))
                    {
                        // Stored result: the returned contents are written to device memory under
                        // the returned name.
                        if (errnum == 0)
                        {
                            dataFile.SetContents(client_data);
                            dataFile.FileName(client_name);

                            // A false result from SaveTo sends the record to the error branch
                            // below without touching the source file.
                            if (dataFile.SaveTo(ref this.memoryManager))
                            {
                                // Only a return of exactly 1 counts as success; any other value
                                // goes to the error branch that reports the attribute step.
                                if (this.memoryManager.SetFileAttributes(dataFile.FileName(), 64, 192) == 1)
                                {
                                    this.logText  = Localizer.Localize(StringTable.LookupString(1125006350), MainForm.resourceManager, MainForm.cultureInfo);
                                    this.logText += Environment.NewLine;
                                    this.Invoke(new MethodInvoker(this.AppendSuccess));

                                    AuditWriter.WriteAuditEntry(this.serialNumber, this.deviceType, this.productionPath, this.cpiUrl, StringTable.LookupString(1125006450) + newFileInfo.FilePath, -1, sw_active, accessTokenValid);

                                    // Stands for the original pending file, so the copy just saved
                                    // under the returned name stays in place.
                                    var source_file = new DataFile();

                                    source_file.FileName(newFileInfo.FilePath);

                                    // A failed delete is only a warning in orange and leaves
                                    // SYNC_OK set, because the returned file is already stored.
                                    if (!source_file.Delete(ref this.memoryManager))
                                    {
                                        // Built in two steps: a localized template is filled with
                                        // the file name, and this line's result is then nested
                                        // inside a second template.
                                        this.logText  = Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125042236), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125042275), source_file.FileName());
                                        this.logText  = Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125006416), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125006261), StringTable.LookupString(1125006222) + this.logText + StringTable.LookupString(1125039954));
                                        this.logText += Environment.NewLine;
                                        this.Invoke(new MethodInvoker(this.AppendWarning));

                                        // The audit text is the log line itself, so it includes
                                        // the newline added for the log.
                                        AuditWriter.WriteAuditEntry(this.serialNumber, this.deviceType, this.productionPath, this.cpiUrl, StringTable.LookupString(1125006235) + this.logText, -1, sw_active, accessTokenValid);
                                    }
                                }
                                else
                                {
                                    // Log it and Report
                                    this.logText  =  Localizer.Localize(StringTable.LookupString(1125006323), MainForm.resourceManager, MainForm.cultureInfo);
                                    // The line above was only the inner text; this line wraps it
                                    // in the shared error template, replacing logText.
                                    this.logText  =  Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125006490), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125030863), StringTable.LookupString(1125006113) + this.logText + StringTable.LookupString(1125039954));
                                    this.logText += Environment.NewLine;
                                    this.Invoke(new MethodInvoker(this.AppendError));

                                    // This audit names the stored file rather than repeating the
                                    // log line.
                                    AuditWriter.WriteAuditEntry(this.serialNumber, this.deviceType, this.productionPath, this.cpiUrl, StringTable.LookupString(1125006126) + dataFile.FileName() + StringTable.LookupString(1125039954), -1, sw_active, accessTokenValid);
                                    SYNC_OK = false;
                                }
                            }
                            else
                            {
                                // Log It and Report
                                this.logText  =  Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125006198), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125042275), dataFile.FileName());
                                // The shared error template wraps the save failure, as it does for
                                // the attribute failure above.
                                this.logText  =  Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125006490), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125030863), StringTable.LookupString(1125005984) + this.logText + StringTable.LookupString(1125039954));
                                this.logText += Environment.NewLine;
                                this.Invoke(new MethodInvoker(this.AppendError));

                                AuditWriter.WriteAuditEntry(this.serialNumber, this.deviceType, this.productionPath, this.cpiUrl, StringTable.LookupString(1125006235) + this.logText, -1, sw_active, accessTokenValid);
                                SYNC_OK = false;
                            }
                        }
                        else
                        {
                            // The number is formatted with the invariant culture, so its digits do
                            // not depend on the user's locale.
                            var strerrnum = errnum.ToString(CultureInfo.InvariantCulture);
                            var errdetail = string.Empty;

                            // Codes 1, 2, 3, 4 and 8 get a readable detail, and all but 1 name the
                            // device. Any other code shows only the number.
                            switch (errnum)
                            {
                                case 1: errdetail = Localizer.Localize(StringTable.LookupString(1125046455), MainForm.resourceManager, MainForm.cultureInfo); break;
                                case 2: errdetail = Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125046422), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), this.deviceName); break;
                                case 3: errdetail = Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125046517), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), this.deviceName); break;
                                case 4: errdetail = Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125046484), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), this.deviceName); break;
                                case 8: errdetail = Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125046365), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), this.deviceName); break;
                            }

                            // For errnum 2 this gives "2", then a fragment, the detail naming the
                            // device and a closing fragment; for errnum 5 it stays just "5".
                            if (errdetail.Length > 0) strerrnum += StringTable.LookupString(1125048199) + errdetail + StringTable.LookupString(1125039954);

                            this.logText  =  Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125006490), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125030863), strerrnum);
                            this.logText += Environment.NewLine;
                            this.Invoke(new MethodInvoker(this.AppendError));
                            // This branch writes no audit entry, unlike the other failures, but
                            // still clears SYNC_OK.
                            SYNC_OK = false;
                        }
                    }
                    else
                    {
                        // For errnum 6 this stays empty unless errmsg starts with the looked-up
                        // prefix; for any other code it becomes the code number.
                        var AddStr = string.Empty;

                        // Log It and Report
                        if (errnum == 6)
                        {
                            // InvariantCulture comparison, so the prefix test does not change with
                            // the user's culture.
                            if (errmsg.StartsWith(StringTable.LookupString(1125030805), StringComparison.InvariantCulture))
                                AddStr += Localizer.Localize(StringTable.LookupString(1125046331), MainForm.resourceManager, MainForm.cultureInfo);

                            // For errnum 6 the full server message goes to the audit rather than
                            // the number.
                            AuditWriter.WriteAuditEntry(this.serialNumber, this.deviceType, this.productionPath, this.cpiUrl, StringTable.LookupString(1125005997) + errmsg, -1, sw_active, accessTokenValid);
                        }
                        else
                        {
                            AuditWriter.WriteAuditEntry(this.serialNumber, this.deviceType, this.productionPath, this.cpiUrl, StringTable.LookupString(1125005976) + errnum.ToString(CultureInfo.InvariantCulture) + StringTable.LookupString(1125048199) + errmsg + StringTable.LookupString(1125039954), -1, sw_active, accessTokenValid);
                            AddStr = errnum.ToString(CultureInfo.InvariantCulture);
                        }

                        // Both branches end in the same error template, filled with AddStr, which
                        // may be empty.
                        this.logText  = Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125006490), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125030863), AddStr);
                        this.logText += Environment.NewLine;
                        this.Invoke(new MethodInvoker(this.AppendError));
                        SYNC_OK = false;
                    }
                }
                else
                {
                    // Log It and Report
                    this.logText  = Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125006074), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125042275), newFileInfo.FilePath);
                    this.logText += Environment.NewLine;
                    this.Invoke(new MethodInvoker(this.AppendError));

                    AuditWriter.WriteAuditEntry(this.serialNumber, this.deviceType, this.productionPath, this.cpiUrl, StringTable.LookupString(1125005865) + this.logText, -1, sw_active, accessTokenValid);
                    SYNC_OK = false;
                }
            }
        }
        else
        {
            this.logText  = Localizer.Localize(StringTable.LookupString(1125005839), MainForm.resourceManager, MainForm.cultureInfo);
            this.logText += Environment.NewLine;
            this.Invoke(new MethodInvoker(this.AppendInfo));
        }

        this.logText  = Localizer.Localize(StringTable.LookupString(1125005938), MainForm.resourceManager, MainForm.cultureInfo);
        this.logText += Environment.NewLine;
        this.Invoke(new MethodInvoker(this.AppendLog));

        // Completed records are only listed in blue; nothing is sent or changed for them.
        if (updated_completed_files.Count > 0)
        {
            foreach (var newFileInfo in updated_completed_files)
            {
                this.logText  = newFileInfo.GetFileName();
                this.logText += Environment.NewLine;
                this.Invoke(new MethodInvoker(this.AppendInfo));
            }
        }
        else
        {
            this.logText  = Localizer.Localize(StringTable.LookupString(1125005917), MainForm.resourceManager, MainForm.cultureInfo);
            this.logText += Environment.NewLine;
            this.Invoke(new MethodInvoker(this.AppendInfo));
        }

        // The success line appears when pending files existed and every one succeeded, or when
        // none were pending but some completed ones exist. For example, 0 pending and 0 completed
        // shows nothing, and 3 pending with one failure shows nothing.
        if (updated_pending_files.Count > 0)
        {
            if (SYNC_OK) no_updates_req = true;
        }
        else if (updated_completed_files.Count > 0) no_updates_req = true;

        if (no_updates_req)
        {
            // Log It and Report

            this.logText =  Localizer.Localize(StringTable.LookupString(1125005710), MainForm.resourceManager, MainForm.cultureInfo);
            this.logText += Environment.NewLine;
            this.Invoke(new MethodInvoker(this.AppendSuccess));
        }
    }

    /// <summary>
    /// Appends in whatever colour is current. The coloured variants restore the previous colour
    /// afterwards, so plain text here is not tinted by them.
    /// </summary>
    private void AppendLog()
    {
        this.txtLog.AppendText(this.logText);
    }

    /// <summary>
    /// Red for failures. Warning uses orange, success green and info blue, each following the same
    /// save, set, append and restore steps.
    /// </summary>
    private void AppendError()
    {
        var previous_colour = this.txtLog.SelectionColor;
        this.txtLog.SelectionColor = Color.Red;
        this.txtLog.AppendText(this.logText);
        this.txtLog.SelectionColor = previous_colour;
    }

    private void AppendWarning()
    {
        var previous_colour = this.txtLog.SelectionColor;
        this.txtLog.SelectionColor = Color.Orange;
        this.txtLog.AppendText(this.logText);
        this.txtLog.SelectionColor = previous_colour;
    }

    private void AppendSuccess()
    {
        var previous_colour = this.txtLog.SelectionColor;
        this.txtLog.SelectionColor = Color.Green;
        this.txtLog.AppendText(this.logText);
        this.txtLog.SelectionColor = previous_colour;
    }

    private void AppendInfo()
    {
        var previous_colour = this.txtLog.SelectionColor;
        this.txtLog.SelectionColor = Color.Blue;
        this.txtLog.AppendText(this.logText);
        this.txtLog.SelectionColor = previous_colour;
    }

    private void ClearLog()
    {
        this.txtLog.Clear();
    }

    /// <summary>
    /// txtLog fills pnlMain, and the OK label's placeholder caption is replaced later by
    /// SetUpLocale.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new ComponentResourceManager(typeof(JobLogForm));
        this.pnlMain = new Panel();
        this.lblOk = new HoverLabelControl();
        this.txtLog = new RichTextBox();
        this.pnlMain.SuspendLayout();
        this.SuspendLayout();
        // 
        // pnlMain
        // 
        this.pnlMain.AutoScroll = true;
        this.pnlMain.BackColor       = Color.White;
        this.pnlMain.BorderStyle     = BorderStyle.FixedSingle;
        this.pnlMain.Controls.Add(this.txtLog);
        this.pnlMain.Location = new Point(7, 75);
        this.pnlMain.Name     = StringTable.LookupString(1125005818);
        this.pnlMain.Size     = new Size(785, 413);
        this.pnlMain.TabIndex = 3;
        // 
        // lblOk
        // 
        this.lblOk.BackColor = Color.Transparent;
        this.lblOk.BackgroundImage            = (Image)resources.GetObject(StringTable.LookupString(1125023779));
        this.lblOk.BackgroundImageLayout = ImageLayout.Stretch;
        this.lblOk.Cursor               = Cursors.Hand;
        this.lblOk.Font          = new Font(StringTable.LookupString(1125034125), 8F, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        this.lblOk.SetTextColor(Color.Black);
        this.lblOk.ForeColor = Color.Black;
        this.lblOk.Location= new Point(677, 494);
        this.lblOk.Name     = StringTable.LookupString(1125023805);
        this.lblOk.Size     = new Size(75, 25);
        this.lblOk.TabIndex = 7;
        this.lblOk.SetCaption(StringTable.LookupString(1125025634));
        this.lblOk.Click += new EventHandler(this.lblOk_Click);
        // 
        // txtLog
        // 
        this.txtLog.Dock = DockStyle.Fill;
        this.txtLog.Location = new Point(0, 0);
        this.txtLog.Name     = StringTable.LookupString(1125005602);
        this.txtLog.Size     = new Size(783, 411);
        this.txtLog.TabIndex = 0;
        this.txtLog.Text     = string.Empty;
        // 
        // JobLogForm
        // 
        this.Controls.Add(this.lblOk);
        this.Controls.Add(this.pnlMain);
        this.Name = StringTable.LookupString(1125031701);
        
        this.SetTitle(StringTable.LookupString(1125051909));
        
        this.Controls.SetChildIndex(this.pnlMain, 0);
        this.Controls.SetChildIndex(this.lblOk, 0);
        this.pnlMain.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
