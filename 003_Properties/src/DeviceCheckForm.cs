/*
 * Runs a background check when the page loads. It first asks whether a connection is available,
 * then tries to fetch an update for the device model. If no update is applied, it looks up the
 * cart by serial, checks its type against a configured list and reads a per-serial flag. Each
 * outcome is shown on the UI thread through Invoke and ends in either RaiseCompleted, which moves
 * to the next context, or RaiseFailed, which moves to the previous context; the choice methods
 * often change that context first to NoConnection, DeviceLocked or Exit. A handler added after the
 * worker has reported misses the result.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

public sealed class DeviceCheckForm : BaseForm
{
    /// <summary>
    /// Multicast delegate changed only through the CompareExchange loops below; RaiseCompleted and
    /// RaiseFailed both invoke it.
    /// </summary>
    ProgressHandler completedHandler;
    uint cartSerial;
    int deviceModel;
    int currCode;
    DeviceCommands.DeviceType deviceType;
    String deviceName;
    String authToken;
    String exePath;
    /// <summary>
    /// entries, selectedFrame and session are never assigned in this class, so every
    /// JobCompletedArgs this form raises carries these empty defaults.
    /// </summary>
    RecordHeader[] entries = new RecordHeader[0];
    Frame selectedFrame = new Frame();
    SessionState session = new SessionState();
    /// <summary>
    /// Filled in OnLoad from up to five localized strings. The worker's device checks match against
    /// it, and its first element stands in for an UNKNOWN device type.
    /// </summary>
    List<DeviceCommands.DeviceType> allowedDeviceTypes = new List<DeviceCommands.DeviceType>();


    /// <summary>
    /// Worker running FetchUpdate; kept so Dispose can abort it if the form closes while the check
    /// is still running.
    /// </summary>
    Thread updateThread;

    int smmUniqueID;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ProgressBar loadingProgressBar;
    private System.Windows.Forms.Label loadingLabel;

    /// <summary>
    /// Controls are built and styled first. smmUniqueID, currCode, cartSerial and deviceModel are
    /// stored afterwards and read only by the worker that OnLoad starts.
    /// </summary>
    public DeviceCheckForm(Context fromPage, Context to, Context back, int inSMMUniqueID, int inCurrCode, uint inSerialNum, int inDeviceModel) : base(fromPage, to, back)
    {
        InitializeComponent();
        ApplyDynamicStyling();
        RefreshTextStrings();
        ApplyFonts();
        SetCancelled(false);
        deviceModel = inDeviceModel;
        smmUniqueID = inSMMUniqueID;
        currCode = inCurrCode;
        cartSerial = inSerialNum;

    }
    /// <summary>
    /// Adds handler with a compare-and-swap retry. Delegate.Combine builds a new list from the
    /// value read, and CompareExchange installs it only if the field still holds that value. If
    /// another thread changed the field in between, the loop retries with the newer list, so
    /// neither change is lost.
    /// </summary>
    public void AddCompletedHandler(ProgressHandler handler)
    {
        ProgressHandler current = completedHandler;
        ProgressHandler previous;
        do
        {
            previous = current;
            ProgressHandler newValue = (ProgressHandler)Delegate.Combine(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(ref completedHandler, newValue, previous);
        } while (current != previous);
    }
    /// <summary>
    /// Same retry as AddCompletedHandler, using Delegate.Remove. Removing a handler that isn't in
    /// the list leaves the field unchanged, and removing the last one sets it to null.
    /// </summary>
    public void RemoveCompletedHandler(ProgressHandler handler)
    {
        ProgressHandler current = completedHandler;
        ProgressHandler previous;
        do
        {
            previous = current;
            ProgressHandler newValue = (ProgressHandler)Delegate.Remove(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(ref completedHandler, newValue, previous);
        } while (current != previous);
    }

    #region Dispose
    /// <summary>
    /// Releases the designer components, then aborts the worker if one was started. Any exception
    /// from Abort is swallowed, so disposal runs to the end.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
        if (updateThread != null)
        {
            try
            {
                updateThread.Abort();
                updateThread = null;
            }
            catch
            {
            }
        }
    }
    #endregion

    private void ApplyDynamicStyling()
    {
        ApplyBaseTheme();
        this.loadingLabel.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
    }

    private void RefreshTextStrings()
    {
        SetTitle(Localizer.Localize("Checking...", MainForm.resourceManager, MainForm.cultureInfo));
        this.loadingLabel.Text = Localizer.Localize("Checking for updates...", MainForm.resourceManager, MainForm.cultureInfo);
    }

    private void ApplyFonts()
    {
        this.loadingLabel.Font = LocalizedResources.GetMessageFont();
    }

    /// <summary>
    /// Each string is parsed as a byte and cast to DeviceType. A string that is empty or outside
    /// 0–255 is skipped, so the list may hold fewer than five entries; duplicates are kept.
    /// </summary>
    public override void OnLoad()
    {
        base.OnLoad();
        byte typeCode;

        if (byte.TryParse(LocalizedResources.GetString17(), out typeCode))
            allowedDeviceTypes.Add(((DeviceCommands.DeviceType)typeCode));
        if (byte.TryParse(LocalizedResources.GetString20(), out typeCode))
            allowedDeviceTypes.Add(((DeviceCommands.DeviceType)typeCode));
        if (byte.TryParse(LocalizedResources.GetString21(), out typeCode))
            allowedDeviceTypes.Add(((DeviceCommands.DeviceType)typeCode));
        if (byte.TryParse(LocalizedResources.GetString22(), out typeCode))
            allowedDeviceTypes.Add(((DeviceCommands.DeviceType)typeCode));
        if (byte.TryParse(LocalizedResources.GetString23(), out typeCode))
            allowedDeviceTypes.Add(((DeviceCommands.DeviceType)typeCode));

        // The check runs off the UI thread so the marquee bar keeps animating; everything it shows
        // goes back through Invoke.
        updateThread = new Thread(FetchUpdate);
        updateThread.Start();
    }

    /// <summary>
    /// Worker body. Invoke blocks this thread until the invoked method returns, so a dialog shown
    /// by a choice method pauses the check until the user closes it, and the branches below run
    /// strictly one after another.
    /// </summary>
    private void FetchUpdate()
    {
        Thread.Sleep(1000);
        if (ProcedureRunner.QueryFlag())
        {
            authToken = RegistrySettings.LoadAuthToken();

            // A true result means an update was found and exePath names the program to start.
            // CartUpdateChoice then ends the flow, so no device checks follow.
            if (ProcedureRunner.TryExecuteWithMessage(deviceModel, smmUniqueID, currCode, authToken, out exePath))
            {
                this.Invoke(new MethodInvoker(CartUpdateChoice));
            }//update exists, show the update messages
            else
            {
                // No update: the label switches to a continuing message and the device checks run
                // on this same worker.
                this.Invoke(new MethodInvoker(FailedUpdateChoice));

                // False means no device answered for cartSerial; on true, deviceName and
                // deviceType are filled in.
                if (!DeviceCommands.GetDeviceStatus(cartSerial, out deviceName, out deviceType))
                {
                    this.Invoke(new MethodInvoker(DeviceNotFoundChoice));
                }
                else
                {
                    // An UNKNOWN type is treated as the first configured type, so it passes the
                    // Contains check below.
                    if (deviceType == DeviceCommands.DeviceType.UNKNOWN)
                    {
                        deviceType = allowedDeviceTypes[0];
                    }

                    bool flagged;
                    // A type outside the configured list stops here, without the flag lookup.
                    if (!allowedDeviceTypes.Contains(deviceType))
                    {
                        this.Invoke(new MethodInvoker(UnsupportedDeviceChoice));
                    }
                    else if (LookupQueries.TryGetFlag(cartSerial, out flagged))
                    {
                        // TryGetFlag returning true means the lookup worked, and flagged then
                        // picks between the locked-device message and moving on. A failed lookup
                        // falls to the else branch and is reported as no connection.
                        if (flagged)
                        {
                            this.Invoke(new MethodInvoker(FlaggedDeviceChoice));
                        }
                        else
                        {
                            this.Invoke(new MethodInvoker(UploadNextStep));
                        }
                    }
                    else
                    {
                        this.Invoke(new MethodInvoker(NoInternetChoice));
                    }
                }
            }
        }
        else
        {
            this.Invoke(new MethodInvoker(NoInternetChoice));
        }//no database connection, show the no Internet message
    }

    private void UploadNextStep()
    {
        RaiseCompleted();
    }

    /// <summary>
    /// OK changes the back target to NoConnection; Cancel keeps the existing previous context.
    /// Either way, RaiseFailed then navigates to whichever previous context is set.
    /// </summary>
    private void NoInternetChoice()
    {
        String warning = Localizer.Localize("No Internet connection is currently available. Try to connect to the Internet and try again.", MainForm.resourceManager, MainForm.cultureInfo);
        MessageDialog choice = new MessageDialog(this.Parent, Localizer.Localize("No Internet!", MainForm.resourceManager, MainForm.cultureInfo), warning, MessageBoxButtons.OKCancel);
        if (choice.ShowDialog() == DialogResult.OK)
        {
            this.SetPreviousContext(Context.NoConnection);
        }
        
        RaiseFailed();
    }

    private void FlaggedDeviceChoice()
    {
        // The localized template and the cart serial go to the three-argument Localize overload,
        // together with a second StringTable string, to produce the message body.
        String message = Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125054792), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125054868), cartSerial.ToString());
        MessageDialog choice = new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125054642), MainForm.resourceManager, MainForm.cultureInfo), message, MessageBoxButtons.OK);
        choice.ShowDialog();
        // The previous context is set before RaiseFailed, which reads it, so the flow goes to
        // DeviceLocked.
        this.SetPreviousContext(Context.DeviceLocked);
        RaiseFailed();
    }

    private void DeviceNotFoundChoice()
    {
        MessageDialog choice = new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125054642), MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize(StringTable.LookupString(1125054611), MainForm.resourceManager, MainForm.cultureInfo), MessageBoxButtons.OK);
        choice.ShowDialog();
        this.SetPreviousContext(Context.NoConnection);
        RaiseFailed();
    }

    private void UnsupportedDeviceChoice()
    {
        String message = Localizer.Localize(StringTable.LookupString(1125054897), MainForm.resourceManager, MainForm.cultureInfo);
        // Built in two steps like the flagged-device message: localize the template, then combine
        // it with the serial. Unlike the other failure choices, this one leaves the previous
        // context unchanged.
        message = Localizer.Localize(message, StringTable.LookupString(1125054868), cartSerial.ToString());
        MessageDialog choice = new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125054642), MainForm.resourceManager, MainForm.cultureInfo), message, MessageBoxButtons.OK);
        choice.ShowDialog();
        RaiseFailed();
    }

    /// <summary>
    /// OK starts the program at exePath, runs AppCleanup, marks the form cancelled, sets exit code
    /// 1 and asks the application to exit. Application.Exit returns after requesting shutdown, so
    /// both branches go on to set the previous context to Exit and raise the failed result.
    /// </summary>
    private void CartUpdateChoice()
    {
        MessageDialog choice = new MessageDialog(this.Parent, Localizer.Localize("Restart required", MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize("New cart changes found. The application must restart to continue.", MainForm.resourceManager, MainForm.cultureInfo), MessageBoxButtons.OKCancel);
        if (choice.ShowDialog() == DialogResult.OK)
        {
            MessageDialog exitChoice = new MessageDialog(this.Parent, Localizer.Localize("Restarting...", MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize("Software closing", MainForm.resourceManager, MainForm.cultureInfo), MessageBoxButtons.OK);
            exitChoice.ShowDialog();
            System.Diagnostics.Process.Start(exePath);
            AppCleanup.Cleanup();
            SetCancelled(true);
            MainForm.exitCode = 1;
            System.Windows.Forms.Application.Exit();
        }
        else
        {
            MessageDialog dontUpdateChoice = new MessageDialog(this.Parent, Localizer.Localize("Restart required", MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize("The application will now close", MainForm.resourceManager, MainForm.cultureInfo), MessageBoxButtons.OK);
            dontUpdateChoice.ShowDialog();
        }
        this.SetPreviousContext(Context.Exit);
        RaiseFailed();
    }

    /// <summary>
    /// Only changes the label; the worker continues with the device checks right after.
    /// </summary>
    private void FailedUpdateChoice()
    {
        loadingLabel.Text = Localizer.Localize("Failed to update. Continuing...", MainForm.resourceManager, MainForm.cultureInfo);
    }
    /// <summary>
    /// Forward result, carrying the next context. Unlike RaiseFailed, it does not catch exceptions
    /// from a handler.
    /// </summary>
    public override void RaiseCompleted()
    {
        if (completedHandler != null)
        {
            completedHandler(this, new JobCompletedArgs(GetCurrentContext(), GetNextContext(), entries, selectedFrame, session));
        }
    }
    /// <summary>
    /// Backward result, carrying the previous context, which the choice methods may change just
    /// before calling. Any exception from a handler is swallowed.
    /// </summary>
    public override void RaiseFailed()
    {
        try
        {
            if (completedHandler != null)
            {
                completedHandler(this, new JobCompletedArgs(GetCurrentContext(), GetPreviousContext(), entries, selectedFrame, session));
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Builds the marquee bar and label. Their text, colour and font are replaced right after by
    /// the styling, text and font calls in the constructor.
    /// </summary>
    private void InitializeComponent()
    {
        this.loadingProgressBar = new System.Windows.Forms.ProgressBar();
        this.loadingLabel = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // loadingProgressBar
        // 
        this.loadingProgressBar.Location = new System.Drawing.Point(133, 252);
        this.loadingProgressBar.Name = StringTable.LookupString(1125024583);
        this.loadingProgressBar.Size = new System.Drawing.Size(557, 23);
        this.loadingProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
        this.loadingProgressBar.TabIndex = 2;
        // 
        // loadingLabel
        // 
        this.loadingLabel.AutoSize = true;
        this.loadingLabel.Font = new System.Drawing.Font(StringTable.LookupString(1125034125), 20F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
        this.loadingLabel.Location = new System.Drawing.Point(129, 225);
        this.loadingLabel.Name = StringTable.LookupString(1125024425);
        this.loadingLabel.Size = new System.Drawing.Size(447, 25);
        this.loadingLabel.TabIndex = 3;
        this.loadingLabel.Text = StringTable.LookupString(1125024389);
        // 
        // DeviceCheckForm
        // 
        this.Controls.Add(this.loadingLabel);
        this.Controls.Add(this.loadingProgressBar);
        this.Name = StringTable.LookupString(1125024510);
        SetTitle(StringTable.LookupString(1125024475));
        this.Controls.SetChildIndex(this.loadingProgressBar, 0);
        this.Controls.SetChildIndex(this.loadingLabel, 0);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
