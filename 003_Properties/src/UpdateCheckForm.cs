/*
 * Checks for an application update on a background thread when the page loads. If the connection
 * check fails, a no-Internet dialog is shown and the form raises its failed result. If an update
 * is found, the user is told the application must restart, and the program at exePath may be
 * started. Otherwise the label shows a continuing message and the form raises its completed
 * result. All UI work goes back to the UI thread through Invoke, and results go to handlers added
 * through AddCompletedHandler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

public sealed class UpdateCheckForm : BaseForm
{
    String exePath;
    /// <summary>
    /// Never assigned here, so every JobCompletedArgs carries these empty defaults.
    /// </summary>
    RecordHeader[] entries = new RecordHeader[0];
    Frame selectedFrame = new Frame();
    SessionState session = new SessionState();

    /// <summary>
    /// Kept so Dispose can abort a check that is still running when the form closes.
    /// </summary>
    Thread updateThread;

    int smmUniqueID;
    int currCode;
    int deviceModel;

    /// <summary>
    /// Receives both results; changed only through the CompareExchange loops in AddCompletedHandler
    /// and RemoveCompletedHandler.
    /// </summary>
    private ProgressHandler onLoadComplete;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ProgressBar loadingProgressBar;
    private System.Windows.Forms.Label loadingLabel;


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
    /// The ids and codes are stored after the controls are styled; the worker reads smmUniqueID and
    /// currCode.
    /// </summary>
    public UpdateCheckForm(Context fromPage, Context to, Context back, int inSMMUniqueID, int inCurrCode, int inDeviceModel)
        : base(fromPage, to, back)
    {
        InitializeComponent();
        ApplyDynamicStyling();
        RefreshTextStrings();
        ApplyFonts();
        SetCancelled(false);
        deviceModel = inDeviceModel;
        smmUniqueID = inSMMUniqueID;
        currCode = inCurrCode;
    }

    public override void OnLoad()
    {
        base.OnLoad();

        // Started only after base.OnLoad. A handler added after the worker reports misses the
        // result.
        updateThread = new Thread(FetchUpdate);
        updateThread.Start();
    }

    /// <summary>
    /// Moves on to the next context; exceptions from a handler are not caught here.
    /// </summary>
    public override void RaiseCompleted()
    {
        if (onLoadComplete != null)
        {
            onLoadComplete(this, new JobCompletedArgs(GetCurrentContext(), GetNextContext(), entries, selectedFrame, session));
        }
    }

    /// <summary>
    /// Moves to the previous context, which NoInternetChoice or CartUpdateChoice may set first.
    /// Exceptions from a handler are swallowed.
    /// </summary>
    public override void RaiseFailed()
    {
        try
        {
            if (onLoadComplete != null)
            {
                onLoadComplete(this, new JobCompletedArgs(GetCurrentContext(), GetPreviousContext(), entries, selectedFrame, session));
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Compare-and-swap retry: if another thread replaced the delegate between the read and
    /// CompareExchange, the loop repeats with the newer value, so no addition is lost.
    /// </summary>
    public void AddCompletedHandler(ProgressHandler del)
    {
        ProgressHandler hold = onLoadComplete;
        ProgressHandler assume;
        do
        {
            assume = hold;
            ProgressHandler newValue = (ProgressHandler)Delegate.Combine(assume, del);
            hold = System.Threading.Interlocked.CompareExchange(ref onLoadComplete, newValue, assume);
        } while (hold != assume);
    }

    public void RemoveCompletedHandler(ProgressHandler del)
    {
        ProgressHandler hold = onLoadComplete;
        ProgressHandler assume;
        do
        {
            assume = hold;
            ProgressHandler newValue = (ProgressHandler)Delegate.Remove(assume, del);
            hold = System.Threading.Interlocked.CompareExchange(ref onLoadComplete, newValue, assume);
        } while (hold != assume);
    }

    /// <summary>
    /// Invoke is synchronous, so the worker waits on each dialog, and the label update is shown
    /// before UploadNextStep raises the completed result.
    /// </summary>
    private void FetchUpdate()
    {
        Thread.Sleep(1000);
        if (ProcedureRunner.QueryFlag())
        {
            // The first argument comes from parsing the RegistrySettings.LoadHostAddress value
            // with int.Parse, which requires an integer string, and mapping it through
            // GetResultCode. A true result fills exePath.
            if (ProcedureRunner.TryExecuteWithMessage(ProcedureRunner.GetResultCode(int.Parse(RegistrySettings.LoadHostAddress())), smmUniqueID, currCode, RegistrySettings.LoadAuthToken(), out exePath))
            {
                this.Invoke(new MethodInvoker(CartUpdateChoice));
            }
            else
            {
                // Finding no update does not count as a failure here: the flow continues forward,
                // not back.
                this.Invoke(new MethodInvoker(FailedUpdateChoice));
                this.Invoke(new MethodInvoker(UploadNextStep));
            }
        }
        else
        {
            this.Invoke(new MethodInvoker(NoInternetChoice));
        }
    }

    private void UploadNextStep()
    {
        RaiseCompleted();
    }

    /// <summary>
    /// OK sets the back target to NoConnection; Cancel keeps the current previous context.
    /// RaiseFailed follows in both cases.
    /// </summary>
    private void NoInternetChoice()
    {
        String warning = Localizer.Localize("No Internet connection is currently available. Try to connect to the Internet and try again.", MainForm.resourceManager, MainForm.cultureInfo);
        MessageDialog choice = new MessageDialog(this.Parent, Localizer.Localize("No Internet!", MainForm.resourceManager, MainForm.cultureInfo), warning, MessageBoxButtons.OKCancel);
        if (choice.ShowDialog() == DialogResult.OK)
        {
            SetPreviousContext(Context.NoConnection);
        }

        RaiseFailed();
    }

    /// <summary>
    /// Both branches end by setting the previous context to Exit and raising the failed result.
    /// Only OK starts exePath, runs cleanup, marks the form cancelled and sets exit code 1 before
    /// calling Application.Exit.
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
            Application.Exit();
        }
        else
        {
            MessageDialog dontUpdateChoice = new MessageDialog(this.Parent, Localizer.Localize("Restart required", MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize("The application will now close", MainForm.resourceManager, MainForm.cultureInfo), MessageBoxButtons.OK);
            dontUpdateChoice.ShowDialog();
        }

        SetPreviousContext(Context.Exit);
        RaiseFailed();
    }

    private void FailedUpdateChoice()
    {
        loadingLabel.Text = Localizer.Localize("Failed to update. Continuing...", MainForm.resourceManager, MainForm.cultureInfo);
    }

    #region Dispose
    /// <summary>
    /// Aborts the worker after the base dispose; any exception from Abort is swallowed.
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
        // UpdateCheckForm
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
