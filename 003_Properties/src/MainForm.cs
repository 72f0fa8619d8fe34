/*
 * Hosts one screen at a time in a fixed-size window and moves between screens by Context value.
 * DrawControl discards the previous screen and builds the next one from the fields gathered so
 * far. It then subscribes an OnControlEvent overload and places the screen below the top 60
 * pixels. Each overload copies data out of its event arguments into those fields, then calls
 * DrawControl again with the screen the event names. Startup reads registry flags and the culture;
 * Form_Load kills duplicate instances, offers an update and performs a seeded login through
 * memory; closing asks for confirmation unless exitCode is 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;
using SPiComms;

/// <summary>   
/// Main window hosting the current screen.   
/// </summary>   
public sealed class MainForm : System.Windows.Forms.Form
{

    #region Local Attributes

    private BaseForm CurrentControl;                  // This is the control we are currently viewing

    /// <summary>
    /// Shared device-communication object, created in the constructor and passed to device screens
    /// with ref, so a screen constructor can reassign this field itself during the call.
    /// </summary>
    private SPiComms.MemoryManagement memory;
    /// <summary>
    /// Entries from the result raised by the DeviceConnect screen; shown by ItemListForm and
    /// compared against syncItems.
    /// </summary>
    private RecordHeader[] deviceItems;
    /// <summary>
    /// Entries from the SyncProgress result; the other side of the comparison with deviceItems.
    /// </summary>
    private RecordHeader[] syncItems;
    /// <summary>
    /// First output of ItemDiffHelper.DiffItems, rewritten after every JobCompletedArgs or
    /// ConnectionResult event; passed to ConfigurationForm and UpgradeOptionsForm.
    /// </summary>
    private RecordHeader[] itemsToUpdate;
    /// <summary>
    /// Second output of the same comparison, passed only to UpgradeOptionsForm.
    /// </summary>
    private RecordHeader[] itemsUpToDate;
    /// <summary>
    /// Settings taken from the SyncProgress result; used by ConfigurationForm and
    /// FirmwareUpdateForm2.
    /// </summary>
    private ProfileSettings[] saveConfigurationSettings;
    private StatusInfo[] configurationReports;
    /// <summary>
    /// Set from the SyncProgress result; the UpgradeSave case resets it when it is not null.
    /// </summary>
    private Frame selectedDevice;        // Selected Device Data
    /// <summary>
    /// Written by connection results unless offlineMode is set, and by StatusException and
    /// PageChangeEventArgs events; UpgradeSave stores settings only when it is above zero.
    /// </summary>
    private uint serialNumber;        // Serial number selected
    /// <summary>
    /// Overwritten by every ConnectionResult, whichever screen raised it.
    /// </summary>
    private DeviceCommands.DeviceType deviceType;
    private ushort firmwareMajor;        // Firmware major version
    private ushort firmwareMinor;        // Firmware minor version
    private ushort fpgaVersion;
    /// <summary>
    /// Set by LoginResult events, or from the licence config carried by LicenceDataArgs.
    /// </summary>
    private string projectName;          // Current project name
    private string siteName;
    private string locationName;
    private string revision;
    /// <summary>
    /// Text from a TextElement event, passed on to ScreenDataForm.
    /// </summary>
    private string screenName;
    /// <summary>
    /// Session from the SyncProgress result; the UpgradeReprogram case calls Reset on it directly,
    /// so it must be set before that screen is drawn.
    /// </summary>
    private SessionState session;
    private System.DateTime fromDate;
    private string deviceName;
    private int deviceModel;
    private string deviceDescription;
    /// <summary>
    /// Set from StatusException.Owner or LicenceDataArgs.AuthorizationKey; read by the report and
    /// account summary screens.
    /// </summary>
    private DatabaseOperations.ProfileRecord authorizationKey;
    private DataAccess.RecordState config;
    /// <summary>
    /// Starts as an empty list in the constructor, is replaced by each connection result and is
    /// cleared when UpgradeResult is drawn. UpgradeOptionsForm receives this same list object, so
    /// Clear empties it for every holder of that reference.
    /// </summary>
    private List<DataFile> dataFiles;
    private List<TextRecord> eventLogRange;
    private List<TextRecord> eventList;
    private List<ArchiveRecord> archiveRecords;
    private List<ImportRecord> importRecords;
    /// <summary>
    /// Written by both the SyncProgress result and connection results, so whichever event arrives
    /// last wins.
    /// </summary>
    private List<DataFile> oldDataFiles;
    private uint networkState;
    private ProfileSettings[] spectralSettings;

    /// <summary>
    /// passcode, accessTokens and hasAccessToken come from connection results and password_id from
    /// SyncProgress; they are only forwarded to screens, never read here.
    /// </summary>
    private string passcode;
    private int password_id;
    private byte accessTokens;
    private bool hasAccessToken;
    /// <summary>
    /// Mirrors overlayPanel.Visible; only SetOverlayVisible changes both together.
    /// </summary>
    private bool overlayVisible;
    /// <summary>
    /// True after DemoLogin and false after Connect; passed to DeviceConnectForm2 screens and to
    /// DiffItems.
    /// </summary>
    private bool isSimulationMode;
    /// <summary>
    /// Set by DemoLogin and cleared by Connect, and by UpgradeSave when a device is selected;
    /// forwarded to SyncProgressForm.
    /// </summary>
    private bool negotiateActive;

    /// <summary>
    /// Assigned in the constructor and used with cultureInfo by every Localize call in this class;
    /// being static, it is shared across instances.
    /// </summary>
    public static System.Resources.ResourceManager resourceManager;
    /// <summary>
    /// Built from RegistrySettings.LoadAuthToken(), so that stored value must be a culture name the
    /// CultureInfo constructor accepts, or the constructor throws.
    /// </summary>
    public static CultureInfo cultureInfo;

    /// <summary>
    /// debugMode, trialMode and demoMode are overwritten from RegistrySettings in the constructor,
    /// before UpdateTitle reads them.
    /// </summary>
    public static bool debugMode = false;
    public static bool trialMode = false;
    public static bool demoMode = false;
    /// <summary>
    /// When set, connection results keep the existing serialNumber and UpdateTitle appends an extra
    /// suffix.
    /// </summary>
    public static bool offlineMode = false;
    public static bool autoSave = true;
    /// <summary>
    /// These three are resolved through StringTable once, when the class's static fields are
    /// initialised.
    /// </summary>
    public static string appTitleKey = StringTable.LookupString(1125026961);
    public static string appVersionKey = StringTable.LookupString(1125027043);
    public static string appFooterKey = StringTable.LookupString(1125027049);
    /// <summary>
    /// A value of 1 makes OnFormClosing skip both exit prompts; Form_Load and offerUpdate set it
    /// just before Application.Exit.
    /// </summary>
    public static int exitCode = 0;
    public static bool showWarnings = true;

    #endregion

    #region Class Functions
    // Constructor   
    public MainForm()
    {
        // Draws the form controls 
        InitializeComponent();

        // Both static localisation fields must be set before any Localize call below, including
        // those in UpdateTitle and the serial-port prompt.
        resourceManager = ResourceManager.CreateFileBasedResourceManager(StringTable.LookupString(1125027171), StringTable.LookupString(1125027191), null);
        cultureInfo = new CultureInfo(RegistrySettings.LoadAuthToken());

        // Replaces the background image and icon that InitializeComponent set with those from
        // LocalizedResources.
        setBackground();
        overlayVisible = false;

        // Initialize the Memory Management Object     
        memory = new SPiComms.MemoryManagement();
        // Gives memory the same culture used for the UI strings; OnControlEvent reapplies it
        // before each redraw triggered by a base event.
        memory.SetLanguage(cultureInfo);
        // The list must exist before any screen can receive or clear it.
        dataFiles = new List<DataFile>();

        // checkip reads a registry flag that becomes 1 once a FlaggedPair event with IsFlagged is
        // handled; until then startup shows the licence view instead of Connect.
        if (!checkip())
        {
            DrawControl(Context.Home, Context.LicenseView);
        }
        else
        {
            DrawControl(Context.Home, Context.Connect);
        }

        // The Connect case already reloads the timeout but LicenseView does not, so reading it
        // here covers both startup paths.
        connectionTimeout = RegistrySettings.LoadTimeout();
        // The three static mode flags take their registry values in this pairing, and UpdateTitle
        // two lines down reads them.
        debugMode = RegistrySettings.IsAutoStartEnabled();
        trialMode = RegistrySettings.IsLoggingEnabled();
        demoMode = RegistrySettings.IsDebugModeEnabled();
        // Points CurrentControl at a fresh blank BaseForm at the same position without removing
        // the screen just drawn; the next DiscardOldControl removes both, since it walks Controls
        // rather than CurrentControl.
        ShowDefaultControl();
        UpdateTitle();

        // Protection against already in use Serial Port
        if (MemoryManagement.isSerialPortInUse())
        {
            // If the port is reported in use, Yes runs MemoryManagement.RegistryDelete and No
            // leaves the registry untouched.
            string sQuestionTitle = Localizer.Localize(StringTable.LookupString(1125027143), resourceManager, cultureInfo);
            string sQuestion = Localizer.Localize(StringTable.LookupString(1125026983), resourceManager, cultureInfo);

            MessageDialog mbCleanRegistry = new MessageDialog(this, sQuestionTitle, sQuestion, MessageBoxButtons.YesNo);
            if (mbCleanRegistry.ShowDialog() == DialogResult.Yes)
            {
                SPiComms.MemoryManagement.RegistryDelete();
            }
        }

        // Written as 1 on every start; OnFormClosing writes 0 only after a confirmed exit while
        // connected.
        RegistrySettings.SaveRetryCount(1);
    }
    #endregion

    /// <summary>
    /// Places an empty BaseForm at the standard screen position, so CurrentControl is never null
    /// when OnFormClosing calls IsConnected on it.
    /// </summary>
    private void ShowDefaultControl()
    {
        CurrentControl = new BaseForm();
        CurrentControl.Left = 0;
        CurrentControl.Top = 60;
        this.Controls.Add(CurrentControl);
    }

    /// <summary>
    /// Arguments are copied into each screen at construction, so changing a field later does not
    /// reach a screen already shown, except through shared objects such as memory or the dataFiles
    /// list. previousControl is accepted but not read here.
    /// </summary>
    private void DrawControl(Context previousControl, Context newControlToLoad)
    {
        // Exit closes the main window; closing asks first, and No keeps it open, on the home screen
        if (newControlToLoad == Context.Exit)
        {
            // Close raises OnFormClosing; if the user cancels, the form survives and execution
            // falls through to the switch, whose default case builds a StatusForm.
            this.Close();
            if (this.IsDisposed)
            {
                return;
            }
        }

        // This is used to draw a new control on the main form
        this.SuspendLayout();               // Used to suspend layout smoothing the drawing process
        // Must run before the switch so the old screen is removed and disposed before its
        // replacement is added.
        DiscardOldControl();                // Discard the old screen
        switch (newControlToLoad)
        {
            // Connect acts as the reset point: the timeout is reloaded, memory is disconnected
            // through Disconnect_Non_PC, and the simulation and negotiation flags are cleared.
            case Context.Connect:
                connectionTimeout = RegistrySettings.LoadTimeout();
                memory.Disconnect_Non_PC();
                CurrentControl = new StatusForm();
                isSimulationMode = false;
                negotiateActive = false;
                break;
            // DemoLogin turns simulation on, so later DeviceConnectForm2 screens and DiffItems
            // receive true until Connect is drawn again.
            case Context.DemoLogin:
                isSimulationMode = true;
                negotiateActive = true;
                CurrentControl = new LoginForm(newControlToLoad, Context.ConnectMessage, Context.Login, true);
                break;
            case Context.QuickLogin:
                CurrentControl = new LoginForm(newControlToLoad, Context.ConnectMessage, Context.Login, true);
                break;
            case Context.Login:
                CurrentControl = new LoginForm(newControlToLoad, Context.ConnectMessage, Context.Connect);
                break;
            case Context.Info:
                CurrentControl = new InfoForm(newControlToLoad, Context.Login, Context.SyncProgress);
                break;
            case Context.ConnectMessage:
                CurrentControl = new MessageForm(newControlToLoad, Context.DeviceConnect, Context.Connect);
                break;
            case Context.DeviceConnect:
                // ref memory lets the screen's constructor reassign the shared field; the same
                // applies to every other ref memory argument in this switch.
                CurrentControl = new DeviceConnectForm2(newControlToLoad, Context.SyncProgress, Context.ConnectMessage, ref memory, isSimulationMode);
                break;
            case Context.SyncProgress:
                // The values come from the latest ConnectionResult and LoginResult events, plus
                // the literal pair 1 and 116 that several other screens also receive.
                CurrentControl = new SyncProgressForm(newControlToLoad, Context.TokenUpdate, Context.Connect, serialNumber, deviceType, projectName, siteName, locationName, firmwareMajor, firmwareMinor, fpgaVersion, 1, 116, connectionTimeout, deviceName, deviceModel, deviceDescription, eventLogRange, eventList, importRecords, archiveRecords, oldDataFiles, networkState, negotiateActive, spectralSettings, accessTokens, hasAccessToken, passcode, memory);
                break;
            case Context.Configuration:
                CurrentControl = new ConfigurationForm(newControlToLoad, Context.Readme, Context.ConnectMessage, itemsToUpdate, syncItems, saveConfigurationSettings, selectedDevice, session, ref memory, deviceName, serialNumber, projectName, siteName, configurationReports, deviceModel, deviceDescription);
                break;
            case Context.ItemList:
                CurrentControl = new ItemListForm(newControlToLoad, Context.Configuration, Context.Configuration, deviceItems);
                break;
            case Context.Readme:
                CurrentControl = new ReadmeForm(newControlToLoad, Context.Connect, Context.UpgradeStart);
                break;
            case Context.UpgradeStart:
                // When stored files exist for this deviceModel, the FirmwareUpdateForm2 path is
                // used; otherwise UpgradeOptionsForm gets the diff arrays itemsToUpdate and
                // itemsUpToDate along with dataFiles.
                if (DataAccess2.HasStoredFiles(deviceModel))
                {
                    CurrentControl = new FirmwareUpdateForm2(newControlToLoad, Context.UpgradeResult, Context.UpgradeSave, Context.Home, saveConfigurationSettings, spectralSettings, firmwareMajor, firmwareMinor, selectedDevice, session, ref memory, serialNumber, projectName, siteName, deviceName, deviceType, archiveRecords, oldDataFiles, configurationReports, password_id, deviceModel, deviceDescription);
                }
                else
                    CurrentControl = new UpgradeOptionsForm(newControlToLoad, Context.UpgradeResult, Context.UpgradeSave, Context.UpgradeReprogram, Context.Home, itemsToUpdate, itemsUpToDate, firmwareMajor, firmwareMinor, selectedDevice, fpgaVersion, session, ref memory, serialNumber, projectName, siteName, deviceName, deviceType, dataFiles, configurationReports, deviceModel, deviceDescription);

                break;
            case Context.UpgradeResult:
                // Empties the shared list before the result screen appears; the next connection
                // result replaces it.
                dataFiles.Clear();
                CurrentControl = new ResultForm(newControlToLoad, Context.ConnectMessage, Context.Home, deviceType, deviceName, deviceModel, deviceDescription);
                break;
            case Context.UpgradeSave:
                // Check if we need to save our settings
                if (selectedDevice != null)
                {
                    // With a selected device: it is reset, settings are saved only if serialNumber
                    // is positive (0 skips saving), and negotiation is turned off. The notice
                    // screen appears either way.
                    selectedDevice.Reset();
                    if (serialNumber > 0u)
                    {
                        MemoryWriter.SaveSettings(serialNumber, firmwareMajor, firmwareMinor, projectName, siteName);
                    }
                    negotiateActive = false;
                }
                CurrentControl = new NoticeForm(newControlToLoad, Context.ConnectMessage, Context.Home, ref memory, deviceName);
                break;
            case Context.UpgradeReprogram:
                // The session is reset before the record is saved with the current serial number,
                // FPGA version, project and site.
                session.Reset();
                DataAccess3.TrySaveRecord(serialNumber, fpgaVersion, projectName, siteName);
                CurrentControl = new ConfirmationForm(newControlToLoad, Context.ConnectMessage, Context.Home, ref memory, deviceName);
                break;
            case Context.UpgradeRestore:
                CurrentControl = new NoticeForm(newControlToLoad, Context.ConnectMessage, Context.Home, ref memory, deviceName, true);
                break;
            case Context.ProductionTest:
                // DiagnosticsForm returns to Home and goes forward to Options; it receives the
                // same literal pair 1 and 116 as the other check screens.
                CurrentControl = new DiagnosticsForm(newControlToLoad, Context.Home, Context.Options, 1, 116, ref memory);
                break;
            case Context.LicenseView:
                CurrentControl = new LicenseViewForm(newControlToLoad, Context.Connect, Context.LicenseReadme);
                break;
            case Context.LicenseReadme:
                CurrentControl = new ReadmeForm(newControlToLoad, Context.Connect, Context.LicenseLogin);
                break;
            case Context.LicenseLogin:
                // The two true flags distinguish this login from the plain Login case;
                // LicenseConfirm passes false and true.
                CurrentControl = new LoginForm(newControlToLoad, Context.Connect, Context.LicenseConfirm, true, true);
                break;
            case Context.LicenseConfirm:
                CurrentControl = new LoginForm(newControlToLoad, Context.Connect, Context.Connect, false, true);
                break;
            case Context.ToolsMessage:
                CurrentControl = new MessageForm(newControlToLoad, Context.Tools, Context.Connect);
                break;
            case Context.Tools:
                CurrentControl = new ToolsForm(newControlToLoad, Context.Home, Context.Connect, ref memory);
                break;
            case Context.SetupMessage:
                CurrentControl = new MessageForm(newControlToLoad, Context.Setup, Context.Connect);
                break;
            case Context.Setup:
                CurrentControl = new SetupForm(newControlToLoad, Context.Home, Context.Connect);
                break;
            case Context.About:
                CurrentControl = new AboutForm(newControlToLoad, Context.Home, Context.Connect);
                break;
            case Context.CachedData:
                CurrentControl = new CachedDataForm(newControlToLoad, Context.Home, Context.Connect);
                break;
            case Context.Options:
                CurrentControl = new OptionsForm(newControlToLoad, Context.ProductionTest, Context.Connect, Context.DemoLogin);
                break;
            case Context.FirmwareQuickLogin:
                CurrentControl = new LoginForm(newControlToLoad, Context.FirmwareMessage, Context.FirmwareLogin, true);
                break;
            case Context.FirmwareLogin:
                CurrentControl = new LoginForm(newControlToLoad, Context.FirmwareMessage, Context.Connect);
                break;
            case Context.FirmwareInfo:
                CurrentControl = new InfoForm(newControlToLoad, Context.FirmwareLogin, Context.FirmwareUpdate);
                break;
            case Context.FirmwareMessage:
                CurrentControl = new MessageForm(newControlToLoad, Context.FirmwareConnect, Context.Menu);
                break;
            case Context.FirmwareConnect:
                CurrentControl = new DeviceConnectForm2(newControlToLoad, Context.FirmwareUpdate, Context.FirmwareMessage, ref memory, isSimulationMode);
                break;
            case Context.FirmwareUpdate:
                CurrentControl = new FirmwareUpdateForm(newControlToLoad, Context.Connect, Context.FirmwareDownload, serialNumber, deviceType, projectName, siteName, firmwareMajor, firmwareMinor, ref memory, false, deviceName);
                break;
            case Context.FirmwareDownload:
                CurrentControl = new TokenUpdateForm(newControlToLoad, Context.Connect, Context.FirmwareDownload, serialNumber, deviceType, projectName, siteName, ref memory, true, deviceName, deviceModel, deviceDescription);
                break;
            case Context.CodeQuickLogin:
                CurrentControl = new LoginForm(newControlToLoad, Context.CodeEntry, Context.CodeLogin, true);
                break;
            case Context.CodeLogin:
                CurrentControl = new LoginForm(newControlToLoad, Context.CodeEntry, Context.Connect);
                break;
            case Context.CodeInfo:
                CurrentControl = new InfoForm(newControlToLoad, Context.CodeLogin, Context.Connect);
                break;
            case Context.CodeEntry:
                CurrentControl = new CodeEntryForm(newControlToLoad, Context.CodeMessage, Context.Connect);
                break;
            case Context.CodeMessage:
                CurrentControl = new MessageForm(newControlToLoad, Context.CodeConnect, Context.Connect);
                break;
            case Context.CodeConnect:
                CurrentControl = new DeviceConnectForm2(newControlToLoad, Context.ScreenData, Context.CodeMessage, ref memory, isSimulationMode);
                break;
            case Context.ScreenData:
                CurrentControl = new ScreenDataForm(newControlToLoad, Context.Connect, Context.Connect, screenName, serialNumber, deviceType, projectName, siteName, firmwareMajor, firmwareMinor, ref memory, false, deviceName, deviceModel, deviceDescription);
                break;
            case Context.RegistrationMessage:
                CurrentControl = new MessageForm(newControlToLoad, Context.RegistrationConnect, Context.Connect);
                break;
            case Context.RegistrationConnect:
                CurrentControl = new ConnectForm(newControlToLoad, Context.DeviceCheck, Context.Connect, ref memory);
                break;
            case Context.DeviceCheck:
                CurrentControl = new DeviceCheckForm(newControlToLoad, Context.Registration, Context.Connect, 1, 116, serialNumber, deviceModel);
                break;
            case Context.Registration:
                CurrentControl = new RegistrationForm(newControlToLoad, Context.Report, Context.Connect, serialNumber);
                break;
            case Context.Report:
                CurrentControl = new ReportForm(newControlToLoad, Context.AccountSummary, Context.Connect, authorizationKey, serialNumber, revision, fromDate);
                break;
            case Context.ReportDetails:
                CurrentControl = new ReportForm(newControlToLoad, Context.AccountSummary, Context.Connect, authorizationKey, serialNumber, revision, fromDate, projectName, siteName, locationName);
                break;
            case Context.AccountSummary:
                Context nextControl;
                // The next screen depends on LocalizedResources.GetString32(): a match with the
                // first looked-up string leads to UnlockConnect, a match with the second to
                // Connect, and anything else to DeviceConnect.
                if (LocalizedResources.GetString32() == StringTable.LookupString(1125027013))
                {
                    nextControl = Context.UnlockConnect;
                }
                else if (LocalizedResources.GetString32() == StringTable.LookupString(1125027020))
                {
                    nextControl = Context.Connect;
                }
                else
                {
                    nextControl = Context.DeviceConnect;
                }
                CurrentControl = new AccountSummaryForm(newControlToLoad, nextControl, Context.Connect, authorizationKey, config, deviceModel, deviceDescription);
                break;
            case Context.DownloadQuickLogin:
                CurrentControl = new LoginForm(newControlToLoad, Context.DownloadMessage, Context.DownloadLogin, true);
                break;
            case Context.DownloadLogin:
                CurrentControl = new LoginForm(newControlToLoad, Context.DownloadMessage, Context.Connect);
                break;
            case Context.DownloadInfo:
                CurrentControl = new InfoForm(newControlToLoad, Context.DownloadLogin, Context.DataDownload);
                break;
            case Context.DownloadMessage:
                CurrentControl = new MessageForm(newControlToLoad, Context.DownloadConnect, Context.Menu);
                break;
            case Context.DownloadConnect:
                CurrentControl = new DeviceConnectForm2(newControlToLoad, Context.DataDownload, Context.DownloadMessage, ref memory, isSimulationMode);
                break;
            case Context.DataDownload:
                CurrentControl = new TokenUpdateForm(newControlToLoad, Context.Connect, Context.Connect, serialNumber, deviceType, projectName, siteName, ref memory, false, deviceName, deviceModel, deviceDescription);
                break;
            case Context.Menu:
                CurrentControl = new MenuForm(newControlToLoad, Context.Connect, Context.Connect);
                break;
            case Context.UnlockQuickLogin:
                CurrentControl = new LoginForm(newControlToLoad, Context.UnlockMessage, Context.Connect, true, true);
                break;
            case Context.UnlockLogin:
                CurrentControl = new LoginForm(newControlToLoad, Context.UnlockMessage, Context.Connect);
                break;
            case Context.UnlockMessage:
                CurrentControl = new MessageForm(newControlToLoad, Context.UnlockConnect, Context.Connect);
                break;
            case Context.UnlockConnect:
                // UnlockConnect builds DeviceConnectForm, not DeviceConnectForm2, and passes no
                // simulation flag; the second switch casts to that same type.
                CurrentControl = new DeviceConnectForm(newControlToLoad, Context.Licence, Context.Connect, ref memory);
                break;
            case Context.Licence:
                CurrentControl = new DeviceCheckForm(newControlToLoad, Context.LicenceBrowser, Context.Connect, 1, 116, serialNumber, deviceModel);
                break;
            case Context.LicenceBrowser:
                CurrentControl = new BrowserForm(newControlToLoad, Context.Connect, Context.Connect, serialNumber);
                break;
            case Context.Password:
                CurrentControl = new UpdateCheckForm(newControlToLoad, Context.PasswordBrowser, Context.Options, 1, 116, deviceModel);
                break;
            case Context.PasswordBrowser:
                CurrentControl = new BrowserForm2(newControlToLoad, Context.Connect, Context.Options);
                break;
            case Context.UpdateCheck:
                CurrentControl = new UpdateCheckForm(newControlToLoad, Context.UpdateBrowser, Context.Connect, 1, 116, deviceModel);
                break;
            case Context.UpdateBrowser:
                CurrentControl = new BrowserForm3(newControlToLoad, Context.Connect, Context.Connect);
                break;
            case Context.JobQuickLogin:
                CurrentControl = new LoginForm(newControlToLoad, Context.JobMessage, Context.JobLogin, true);
                break;
            case Context.JobLogin:
                CurrentControl = new LoginForm(newControlToLoad, Context.JobMessage, Context.Connect);
                break;
            case Context.JobInfo:
                CurrentControl = new InfoForm(newControlToLoad, Context.JobLogin, Context.JobLog);
                break;
            case Context.JobMessage:
                CurrentControl = new MessageForm(newControlToLoad, Context.JobConnect, Context.Connect);
                break;
            case Context.JobConnect:
                CurrentControl = new DeviceConnectForm2(newControlToLoad, Context.JobLog, Context.JobMessage, ref memory, isSimulationMode);
                break;
            case Context.JobUpdateCheck:
                CurrentControl = new UpdateCheckForm(newControlToLoad, Context.JobLog, Context.Connect, 1, 116, deviceModel);
                break;
            case Context.JobLog:
                CurrentControl = new JobLogForm(newControlToLoad, Context.Connect, Context.Connect, serialNumber, deviceType, projectName, siteName, firmwareMajor, firmwareMinor, ref memory, deviceName, deviceModel, deviceDescription);
                break;
            case Context.TokenUpdate:
                CurrentControl = new TokenUpdateForm(newControlToLoad, Context.Verify, Context.Connect, serialNumber, deviceType, projectName, siteName, ref memory, false, deviceName, deviceModel, deviceDescription);
                break;
            case Context.Verify:
                CurrentControl = new VerifyForm(newControlToLoad, Context.Configuration, Context.Connect, serialNumber, deviceType, projectName, siteName, ref memory, deviceName, deviceModel, deviceDescription);
                break;
            // Reached when the Exit close is cancelled and for any Context without its own case.
            default:
                CurrentControl = new StatusForm();
                break;
        }

        // Each cast here must match the type built for the same Context above, or an
        // InvalidCastException is thrown. Every delegate targets OnControlEvent, and the delegate
        // type decides which overload receives the event; contexts not listed get the base
        // PageRendered subscription.
        switch (newControlToLoad)
        {
            case Context.DemoLogin:
            case Context.QuickLogin:
            case Context.Login:
                ((LoginForm)CurrentControl).AddResultHandler(new ThumbnailReadyHandler(OnControlEvent));
                break;
            case Context.DeviceConnect:
                ((DeviceConnectForm2)CurrentControl).AddValidatingHandler(new ValidatingHandler(OnControlEvent));
                break;
            case Context.SyncProgress:
                ((SyncProgressForm)CurrentControl).AddCompletedHandler(new ProgressHandler(OnControlEvent));
                break;
            case Context.FirmwareQuickLogin:
            case Context.FirmwareLogin:
                ((LoginForm)CurrentControl).AddResultHandler(new ThumbnailReadyHandler(OnControlEvent));
                break;
            case Context.FirmwareConnect:
                ((DeviceConnectForm2)CurrentControl).AddValidatingHandler(new ValidatingHandler(OnControlEvent));
                break;
            case Context.CodeQuickLogin:
            case Context.CodeLogin:
                ((LoginForm)CurrentControl).AddResultHandler(new ThumbnailReadyHandler(OnControlEvent));
                break;
            case Context.CodeConnect:
                ((DeviceConnectForm2)CurrentControl).AddValidatingHandler(new ValidatingHandler(OnControlEvent));
                break;
            case Context.CodeEntry:
                ((CodeEntryForm)CurrentControl).AddValidated(new SelectionChangedHandler(OnControlEvent));
                break;
            case Context.Options:
                ((OptionsForm)CurrentControl).AddChangeHandler(new ResultHandler(OnControlEvent));
                break;
            case Context.LicenseView:
                ((LicenseViewForm)CurrentControl).AddNavigationHandler(new LoadCompletedHandler(OnControlEvent));
                break;
            case Context.LicenseLogin:
            case Context.LicenseConfirm:
                ((LoginForm)CurrentControl).AddResultHandler(new ThumbnailReadyHandler(OnControlEvent));
                break;
            case Context.DownloadQuickLogin:
            case Context.DownloadLogin:
                ((LoginForm)CurrentControl).AddResultHandler(new ThumbnailReadyHandler(OnControlEvent));
                break;
            case Context.DownloadConnect:
                ((DeviceConnectForm2)CurrentControl).AddValidatingHandler(new ValidatingHandler(OnControlEvent));
                break;
            case Context.RegistrationConnect:
                ((ConnectForm)CurrentControl).AddCompleted(new ValidatingHandler(OnControlEvent));
                break;
            case Context.DeviceCheck:
                ((DeviceCheckForm)CurrentControl).AddCompletedHandler(new ProgressHandler(OnControlEvent));
                break;
            case Context.Registration:
                ((RegistrationForm)CurrentControl).AddCompleted(new ItemChangedHandler(OnControlEvent));
                break;
            case Context.Report:
                ((ReportForm)CurrentControl).AddSelectedHandler(new ItemSelectedHandler(OnControlEvent));
                break;
            case Context.ReportDetails:
                ((ReportForm)CurrentControl).AddSelectedHandler(new ItemSelectedHandler(OnControlEvent));
                break;
            case Context.UnlockQuickLogin:
            case Context.UnlockLogin:
                ((LoginForm)CurrentControl).AddResultHandler(new ThumbnailReadyHandler(OnControlEvent));
                break;
            case Context.UnlockConnect:
                ((DeviceConnectForm)CurrentControl).AddStateChanged(new ValidatingHandler(OnControlEvent));
                break;
            case Context.Licence:
                ((DeviceCheckForm)CurrentControl).AddCompletedHandler(new ProgressHandler(OnControlEvent));
                break;
            case Context.Password:
                ((UpdateCheckForm)CurrentControl).AddCompletedHandler(new ProgressHandler(OnControlEvent));
                break;
            case Context.UpdateCheck:
                ((UpdateCheckForm)CurrentControl).AddCompletedHandler(new ProgressHandler(OnControlEvent));
                break;
            case Context.JobQuickLogin:
            case Context.JobLogin:
                ((LoginForm)CurrentControl).AddResultHandler(new ThumbnailReadyHandler(OnControlEvent));
                break;
            case Context.JobConnect:
                ((DeviceConnectForm2)CurrentControl).AddValidatingHandler(new ValidatingHandler(OnControlEvent));
                break;
            case Context.JobUpdateCheck:
                ((UpdateCheckForm)CurrentControl).AddCompletedHandler(new ProgressHandler(OnControlEvent));
                break;
            default:
                // Unlisted contexts receive the BaseForm-level subscription, which is also all a
                // plain StatusForm gets.
                CurrentControl.AddPageRenderedHandler(new PageRenderedHandler(OnControlEvent));
                break;
        }

        // Setup the Control on the Form
        CurrentControl.Left = 0;
        // Top 60 keeps the screen below the top band of the form; ShowDefaultControl uses the same
        // position.
        CurrentControl.Top = 60;
        this.Controls.Add(CurrentControl);
        // Initialise runs only after the screen is in Controls, then OnLoad; ResumeLayout ends the
        // suspension begun before the discard.
        CurrentControl.Initialise();
        CurrentControl.OnLoad();
        this.ResumeLayout();
    }

    // This is used to discard the prior control
    private void DiscardOldControl()
    {
        // Copied into an array first, because removing controls while enumerating Controls
        // directly would change the collection being walked.
        Control[] oldControls = new Control[this.Controls.Count];
        this.Controls.CopyTo(oldControls, 0);
        foreach (Control x in oldControls)
        {
            // PictureBox controls and overlayPanel survive every screen change; every other
            // control is removed and disposed.
            if (!(x is PictureBox) && x != overlayPanel)
            {
                this.Controls.Remove(x);
                x.Dispose();
            }
        }
        // Fix for when the scroll is now outside the visible area
        this.HorizontalScroll.Value = 0;
        // With AutoScroll on, a leftover scroll offset would shift the next screen away from its
        // Left 0, Top 60 position.
        this.VerticalScroll.Value = 0;
    }

    // This updates the mainform title with the application version
    public void UpdateTitle()
    {
        // The title is a localised base, then the literal pair 1 and 116 joined by a separator
        // string, with 116 formatted by a format string.
        this.Text = Localizer.Localize(StringTable.LookupString(1125027035), resourceManager, cultureInfo);

        this.Text = this.Text + StringTable.LookupString(1125034190) + 1.ToString() + StringTable.LookupString(1125033602) + 116.ToString(StringTable.LookupString(1125026856));

        if (debugMode)
        {
            this.Text = this.Text + StringTable.LookupString(1125026871);
        }

        // demoMode forces trialMode on but, through the else, skips the trial suffix; in demo mode
        // the title has no trial marker while trialMode stays true for later reads.
        if (demoMode)
        {
            trialMode = true;
        }
        else if (trialMode)
        {
            this.Text = this.Text + StringTable.LookupString(1125026819);
        }

        if (offlineMode)
        {
            this.Text = this.Text + StringTable.LookupString(1125026831);
        }
    }

    // Delegate functions called by components within this module   
    private void OnControlEvent(object o, BaseRecord e)
    {
        // Reapplies cultureInfo to memory before every redraw triggered by a base event.
        memory.SetLanguage(cultureInfo);
        DrawControl(e.controlID, e.controlToLoad);
    }
    /// <summary>
    /// Records which item list the completing screen produced, recomputes the comparison and then
    /// draws the screen the event names.
    /// </summary>
    private void OnControlEvent(object o, JobCompletedArgs e)
    {
        if (e.controlID == Context.SyncProgress)
        {
            syncItems = e.Entries;
            selectedDevice = e.SelectedFrame;
            session = e.Session;
            saveConfigurationSettings = e.Settings;
            configurationReports = e.StatusEntries;
            password_id = e.PasswordId;
            oldDataFiles = e.PreviousDataFiles;
        }
        else if (e.controlID == Context.DeviceConnect)
        {
            deviceItems = e.Entries;
        }

        // Runs for every such event using whatever syncItems and deviceItems currently hold,
        // either of which may still be unset, and overwrites both itemsToUpdate and itemsUpToDate.
        ItemDiffHelper.DiffItems(syncItems, deviceItems, out itemsToUpdate, out itemsUpToDate, isSimulationMode);
        DrawControl(e.controlID, e.controlToLoad);
    }
    /// <summary>
    /// Copies device data from any of the connect screens listed, then hands on to the
    /// JobCompletedArgs handler.
    /// </summary>
    private void OnControlEvent(object o, ConnectionResult e)
    {
        switch (e.controlID)
        {
            case Context.DeviceConnect:
            case Context.FirmwareConnect:
            case Context.CodeConnect:
            case Context.RegistrationConnect:
            case Context.DownloadConnect:
            case Context.UnlockConnect:
            case Context.JobConnect:
                // In offline mode the serial number from an earlier source is kept; all other
                // device values are still overwritten.
                if (!offlineMode)
                {
                    serialNumber = e.SerialNumber;
                }
                firmwareMajor = e.FirmwareMajor;
                firmwareMinor = e.FirmwareMinor;
                fpgaVersion = e.FpgaVersion;
                revision = e.Revision;
                fromDate = e.FromDate;
                eventLogRange = e.EventLogRange;
                eventList = e.EventList;
                importRecords = e.ImportRecords;
                archiveRecords = e.ArchiveRecords;
                dataFiles = e.DataFiles;
                oldDataFiles = e.OldDataFiles;
                networkState = e.NetworkState;
                spectralSettings = e.SpectralSettings;
                passcode = e.Passcode;
                accessTokens = e.AccessTokens;
                hasAccessToken = e.HasAccessToken;
                break;
        }

        // These four device fields are updated for every ConnectionResult, whichever screen raised
        // it.
        deviceType = e.DeviceType;
        deviceName = e.DeviceName;
        deviceModel = e.DeviceModel;
        deviceDescription = e.DeviceDescription;
        // The cast makes overload resolution pick the JobCompletedArgs handler; without it the
        // call would resolve to this same overload and recurse forever.
        OnControlEvent(o, (JobCompletedArgs)e);
    }
    /// <summary>
    /// Stores the project, site and location the login screen returned before drawing the next
    /// screen.
    /// </summary>
    private void OnControlEvent(object o, LoginResult e)
    {
        projectName = e.ProjectName;
        siteName = e.SiteName;
        locationName = e.LocationName;

        DrawControl(e.controlID, e.controlToLoad);
    }
    /// <summary>
    /// Stores the owner key and serial number from the event, which the report and account summary
    /// screens read.
    /// </summary>
    private void OnControlEvent(object o, StatusException e)
    {
        authorizationKey = e.Owner;
        serialNumber = e.SerialNumber;

        DrawControl(e.controlID, e.controlToLoad);
    }
    private void OnControlEvent(object o, FlaggedPair e)
    {
        // A flagged result writes 1 to the registry flag, so checkip returns true on the next
        // start and the constructor opens Connect instead of the licence view.
        if (e.IsFlagged)
        {
            switchip(true);
        }

        DrawControl(e.controlID, e.controlToLoad);
    }
    /// <summary>
    /// Fills the account and project fields from the licence data before the next screen is drawn.
    /// </summary>
    private void OnControlEvent(object o, LicenceDataArgs e)
    {
        authorizationKey = e.AuthorizationKey;
        config = e.Config;
        projectName = e.Config.GetProjectName();
        // siteName takes the key's postal code and locationName its email, and these feed the
        // report screens.
        siteName = e.AuthorizationKey.GetPostalCode();
        locationName = e.AuthorizationKey.GetEmail();

        DrawControl(e.controlID, e.controlToLoad);
    }
    private void OnControlEvent(object o, TextElement e)
    {
        // Saved for the ScreenData screen, which receives it when built.
        screenName = e.Text;

        DrawControl(e.controlID, e.controlToLoad);
    }
    private void OnControlEvent(object o, PageChangeEventArgs e)
    {
        // The serial number here is taken from the event's KeyCode.
        serialNumber = e.KeyCode;

        DrawControl(e.controlID, e.controlToLoad);
    }

    // FORM CLOSING HANDLER  
    protected override void OnFormClosing(FormClosingEventArgs e)
    {

        base.OnFormClosing(e);    // This method raises the Closing event

        // Make sure the form hasn't already had it's cancel state set
        if (e.Cancel == false)
        {
            // When not connected, No cancels the close. When connected, a second question is
            // asked, and a confirmed exit also writes a retry count of 0. exitCode 1 bypasses both
            // prompts.
            if (!CurrentControl.IsConnected() && exitCode != 1)    // Not connected to a device
            {
                string sQuestion = Localizer.Localize(StringTable.LookupString(1125026918), resourceManager, cultureInfo);
                string sQuestionTitle = Localizer.Localize(StringTable.LookupString(1125026881), resourceManager, cultureInfo);

                MessageDialog mbExit = new MessageDialog(this, sQuestionTitle, sQuestion, MessageBoxButtons.YesNo);
                if (mbExit.ShowDialog() == DialogResult.No)
                {
                    e.Cancel = true;    // Cancel the shutdown of the program
                }
            }

            if (CurrentControl.IsConnected() && exitCode != 1)
            {
                string sQuestion = Localizer.Localize(StringTable.LookupString(1125026908), resourceManager, cultureInfo);
                string sQuestionTitle = Localizer.Localize(StringTable.LookupString(1125026881), resourceManager, cultureInfo);

                MessageDialog mbExit = new MessageDialog(this, sQuestionTitle, sQuestion, MessageBoxButtons.YesNo);
                if (mbExit.ShowDialog() == DialogResult.No)
                {
                    e.Cancel = true;    // Cancel the shutdown of the program
                    // Returning here skips SaveRetryCount, so the stored value stays as written at
                    // startup.
                    return;
                }

                // Written only on a confirmed exit while connected.
                RegistrySettings.SaveRetryCount(0);
            }
        }
    }

    #region Published Methods
    /// <summary>
    /// Reports the cached flag rather than reading overlayPanel.Visible.
    /// </summary>
    public bool IsOverlayVisible()
    {
        return overlayVisible;
    }
    /// <summary>
    /// BringToFront lifts the panel above the current screen, and Refresh forces an immediate
    /// repaint, so the hatch appears or disappears at once.
    /// </summary>
    public void SetOverlayVisible(bool v)
    {
        overlayVisible = v;
        overlayPanel.Visible = v;
        overlayPanel.BringToFront();
        this.Refresh();
    }
    /// <summary>
    /// Paint handler of overlayPanel: when the overlay is on, it covers the form's full width and
    /// height with a 50 percent black hatch over transparent, and the brush is disposed after each
    /// paint.
    /// </summary>
    private void PaintTheBackground(object sender, PaintEventArgs e)
    {
        if (IsOverlayVisible())
        {
            HatchBrush hb = new HatchBrush(HatchStyle.Percent50, Color.Black, Color.Transparent);
            e.Graphics.FillRectangle(hb, 0, 0, this.Width, this.Height);
            hb.Dispose();
        }
    }
    #endregion

    #region Local Methods
    /// <summary>
    /// Opens the subkey under the current user, creating it if absent, and reads a single value
    /// from it.
    /// </summary>
    private bool checkip()
    {
        RegistryKey regKeyCurrentUser = Registry.CurrentUser;
        RegistryKey regKeyRead = regKeyCurrentUser.CreateSubKey(
          StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() +
          StringTable.LookupString(1125039464));

        // A missing value defaults to 0u, and only exactly 1 counts as set, so 0 or any other
        // number returns false; Convert.ToUInt32 throws if the stored value cannot be converted.
        uint testip = Convert.ToUInt32(regKeyRead.GetValue(StringTable.LookupString(1125026742), 0u));

        // Both keys are closed before the result is returned.
        regKeyCurrentUser.Close();
        regKeyRead.Close();

        if (testip == 1u)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Writes 1u or 0u under the same subkey and value name that checkip reads, and returns true in
    /// every case.
    /// </summary>
    private bool switchip(bool newValue)
    {
        RegistryKey regKeyCurrentUser = Registry.CurrentUser;
        RegistryKey regKeyWrite = regKeyCurrentUser.CreateSubKey(
          StringTable.LookupString(1125039384) + LocalizedResources.GetString07() + StringTable.LookupString(1125033658) + LocalizedResources.GetString16() +
          StringTable.LookupString(1125039464));

        if (newValue)
            regKeyWrite.SetValue(StringTable.LookupString(1125026742), 1u);
        else
            regKeyWrite.SetValue(StringTable.LookupString(1125026742), 0u);

        regKeyCurrentUser.Close();
        regKeyWrite.Close();
        return true;
    }
    /// <summary>
    /// Runs when the form loads, after the constructor has set the title through UpdateTitle.
    /// </summary>
    private void Form_Load(object sender, EventArgs e)
    {
        // Kill any other instance that has no window or the same window title
        Process[] runningProcesses = Process.GetProcesses();
        // Kills every other process whose name matches a looked-up string, ignoring case, and
        // whose main window title equals this title or is empty; the current process is excluded
        // by Id.
        foreach (Process process in runningProcesses)
        {
            if (process.ProcessName.Equals(StringTable.LookupString(1125026701), StringComparison.CurrentCultureIgnoreCase))
            {
                if (process.MainWindowTitle.Equals(this.Text, StringComparison.CurrentCultureIgnoreCase) || process.MainWindowTitle.Equals(String.Empty))
                {
                    if (Process.GetCurrentProcess().Id != process.Id)
                    {
                        process.Kill();
                    }
                }
            }
        }

        // Check if a new version is available. If so give the user the option to update
        checkVersion();

        // On login failure a message box is shown, exitCode becomes 1 so OnFormClosing does not
        // prompt, and the application exits.
        if (setPermRegStatus() == false)
        {
            MessageBox.Show(StringTable.LookupString(1125026719), Localizer.Localize(StringTable.LookupString(1125027035), resourceManager, cultureInfo) + StringTable.LookupString(1125026606), MessageBoxButtons.OK, MessageBoxIcon.Hand);

            // END SOFTWARE
            exitCode = 1;
            Application.Exit();
        }
    }
    /// <summary>
    /// int.Parse throws a FormatException if the stored host address is not an integer string. The
    /// result code, the literal pair 1 and 116, and the auth token go to TryExecuteWithResults, and
    /// the update is offered only when it returns true.
    /// </summary>
    private void checkVersion()
    {
        int resultCode = ProcedureRunner.GetResultCode(int.Parse(RegistrySettings.LoadHostAddress()));
        string updateLocation;
        int majorVersion, minorVersion;
        string token = RegistrySettings.LoadAuthToken();

        if (ProcedureRunner.TryExecuteWithResults(resultCode, 1, 116, token, out updateLocation, out majorVersion, out minorVersion))
        {
            offerUpdate(majorVersion, minorVersion, updateLocation);
        }
    }
    /// <summary>
    /// Example: majorVersion 2 and minorVersion 5 give "2", then the separator string, then 5
    /// formatted with the same format string the title uses for 116. That text is combined into the
    /// localised message through the three-argument Localize overload.
    /// </summary>
    private void offerUpdate(int majorVersion, int minorVersion, string updateLocation)
    {
        string newVersion = majorVersion.ToString() + StringTable.LookupString(1125033602) + minorVersion.ToString(StringTable.LookupString(1125026856));
        string message = Localizer.Localize(StringTable.LookupString(1125026622), resourceManager, cultureInfo);
        message = Localizer.Localize(message, StringTable.LookupString(1125026664), newVersion);

        MessageDialog mbCheckVersion = new MessageDialog(this, Localizer.Localize(StringTable.LookupString(1125026685), resourceManager, cultureInfo), message, MessageBoxButtons.OKCancel);

        // Cancel simply returns, and Form_Load continues with the login.
        if (mbCheckVersion.ShowDialog() == DialogResult.OK)
        {
            MessageDialog mbNotice = new MessageDialog(this, Localizer.Localize(StringTable.LookupString(1125026469), resourceManager, cultureInfo), Localizer.Localize(StringTable.LookupString(1125026445), resourceManager, cultureInfo), MessageBoxButtons.OK);
            mbNotice.ShowDialog();

            // Launch the update
            Process.Start(updateLocation);
            // Cleanup runs after the updater is launched and before exit; exitCode 1 then lets the
            // close pass without prompts.
            AppCleanup.Cleanup();

            // END SOFTWARE
            exitCode = 1;
            Application.Exit();
        }
    }
    /// <summary>
    /// Creates overlayPanel as a transparent 800 by 600 panel at the origin with its Paint wired to
    /// PaintTheBackground. Sets the form to a centred 800 by 600 client area with AutoScroll,
    /// double buffering and size limits; setBackground in the constructor then replaces the
    /// background image and icon set here.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
        this.overlayPanel = new System.Windows.Forms.Panel();
        this.SuspendLayout();
        // 
        // overlayPanel
        // 
        this.overlayPanel.BackColor = System.Drawing.Color.Transparent;
        this.overlayPanel.Location = new System.Drawing.Point(0, 0);
        this.overlayPanel.Name = StringTable.LookupString(1125026553);
        this.overlayPanel.Size = new System.Drawing.Size(800, 600);
        this.overlayPanel.TabIndex = 0;
        this.overlayPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintTheBackground);
        // 
        // MainForm
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.AutoScroll = true;
        this.BackColor = System.Drawing.Color.White;
        this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject(StringTable.LookupString(1125026507))));
        this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.ClientSize = new System.Drawing.Size(800, 600);
        this.Controls.Add(this.overlayPanel);
        this.DoubleBuffered = true;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.LookupString(1125027122))));
        this.MaximumSize = new System.Drawing.Size(816, 639);
        this.MinimumSize = new System.Drawing.Size(600, 400);
        this.Name = StringTable.LookupString(1125026343);
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = StringTable.LookupString(1125026352);
        this.Load += new System.EventHandler(this.Form_Load);
        this.ResumeLayout(false);

    }
    /// <summary>
    /// Loads the localised background and icon over the designer defaults.
    /// </summary>
    private void setBackground()
    {
        BackgroundImage = LocalizedResources.GetMainBackground();
        Icon = LocalizedResources.GetAppIcon();
    }
    /// <summary>
    /// Transforms the seed supplied by memory and sends the result back through memory.Login;
    /// Form_Load ends the program when this returns false.
    /// </summary>
    private bool setPermRegStatus()
    {
        int seed = memory.LoginRequestSeed();
        // The bound is compared against seed after each change, so the number of passes depends on
        // the values produced; a seed of zero or less skips the loop and is sent unchanged.
        for (int i = 0; i < seed; i++)
        {
            seed ^= 1471029508;
            // Shifts bind tighter than XOR, and seed >> 31 on an int is 0 when seed is
            // non-negative and -1 when negative. For seed 1: XOR with 1471029508 gives 1471029509;
            // shifting left wraps in the default unchecked context to -1352908278; XOR with 0
            // leaves it; i becomes 1, which is not below that, so Login receives -1352908278.
            seed = seed << 1 ^ seed >> 31;
        }

        return memory.Login(seed);
    }
    /// <summary>
    /// Disposes the designer components container when disposing, then lets the base form release
    /// the rest.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion

    #region ComponentModel
    private System.ComponentModel.IContainer components = null;
    private Panel overlayPanel;
    /// <summary>
    /// 1200 holds only until the constructor loads the stored timeout; the value is reloaded on
    /// every Connect screen and passed to SyncProgressForm.
    /// </summary>
    private int connectionTimeout = 1200;
    #endregion
}
