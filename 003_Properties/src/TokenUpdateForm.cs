/*
 * A form that refreshes the token count stored on a device. When a resource flag is on, OnLoad
 * starts a background thread that reads the current tokens through MemoryManagement, asks
 * AccessTokenService for more and writes the sum back. The worker shares state with the UI through
 * fields: it sets statusText, resultCode, serverMessage, addedTokens and managementError, then
 * calls Invoke so a UI-thread method can read them. Because Invoke waits, each field write is seen
 * before the next step. Every path ends in RaiseCompleted, except result code 54, which ends in
 * RaiseFailed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using SPiComms;

public sealed class TokenUpdateForm : BaseForm
{
    #region Class Variables
    //------------------------------------------------------------------------------------------

    private string managementError = string.Empty;
    /// <summary>
    /// Written by the worker thread and shown by UpdateStatusText on the UI thread.
    /// </summary>
    private string statusText = string.Empty;
    /// <summary>
    /// Filled by the token service. OnError examines it only for result code 6.
    /// </summary>
    private string serverMessage = string.Empty;

    /// <summary>
    /// Provides device memory reads and writes. It is held for the life of the form and used only
    /// from the worker thread.
    /// </summary>
    private MemoryManagement memoryManagement;
    private uint serialNumber;
    private DeviceCommands.DeviceType deviceType;
    private string deviceName;
    /// <summary>
    /// Picks which worker OnLoad starts: 15 for towbar tokens, 18 for tool tokens.
    /// </summary>
    private int deviceModel;
    private string deviceDescription;
    /// <summary>
    /// The OAP code and override code pass unchanged to the token service and to the audit entry
    /// for result code 6.
    /// </summary>
    private string oapCode;
    private string overrideCode;
    /// <summary>
    /// Set only when OnLoad starts a worker. Dispose aborts it.
    /// </summary>
    private Thread workerThread;
    /// <summary>
    /// 0 means the service call succeeded. 63 and 64 are set locally when the device lacks token
    /// support, and any other value comes from the service.
    /// </summary>
    private int resultCode;
    /// <summary>
    /// Returned by the pincode service call and written back to the device along with the new
    /// count.
    /// </summary>
    private byte tokenType;
    private byte currentTokens;
    /// <summary>
    /// Number of tokens the service grants. It also decides whether OnCompleted shows a message.
    /// </summary>
    private byte addedTokens;
    private byte newTokens;
    /// <summary>
    /// The towbar path compares these two subscriptions to decide whether to write to the device
    /// when no tokens were added.
    /// </summary>
    private MemoryManagement.SubscriptionType currentSubscription;
    private MemoryManagement.SubscriptionType newSubscription;
    private bool usage;
    private IContainer components;

    private ProgressBar progressBar;
    private Label statusLabel;
    /// <summary>
    /// Starts hidden. ShowProgress makes it visible once the worker begins.
    /// </summary>
    private Panel progressPanel;

    //------------------------------------------------------------------------------------------
    #endregion Class Variables

    #region Constructors
    //------------------------------------------------------------------------------------------

    public TokenUpdateForm(Context current, Context next, Context previous, uint serialNumber, DeviceCommands.DeviceType deviceType, string oap, string @override, ref MemoryManagement memoryManagement, bool usage, string deviceName, int deviceModel, string deviceDescription)
        : base(current, next, previous)
    {
        // InitializeComponent must run first, because the three Apply methods set properties on
        // statusLabel, which it creates.
        InitializeComponent();
        ApplyStyle();
        ApplyTexts();
        // Runs after InitializeComponent so the resource font replaces the designer's 20-pixel
        // font.
        ApplyFonts();
        // Elementos de la pantalla básicos
        SetHeader(false);

        // Variables heredadas
        this.serialNumber = serialNumber;
        // The device type is kept and passed to the service and audit calls.
        this.deviceType = deviceType;
        this.deviceName = deviceName;
        this.deviceModel = deviceModel;
        this.deviceDescription = deviceDescription;
        oapCode = oap;
        overrideCode = @override;
        this.memoryManagement = memoryManagement;
        this.usage = usage;
    }

    //------------------------------------------------------------------------------------------
    #endregion Constructors

    #region Methods
    //------------------------------------------------------------------------------------------

    #region ApplyStyle
    private void ApplyStyle()
    {
        // Asigna las herramientas de trabajo para el estilo, manejo de imágenes, botones y color de letras, por defecto
        ApplyBaseTheme();
        // Color de letras del texto de estado
        this.statusLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
    }
    #endregion ApplyStyle

    #region ApplyTexts
    /// <summary>
    /// Replaces the designer's placeholder label text and title with strings localized through
    /// MainForm's resource manager and culture.
    /// </summary>
    private void ApplyTexts()
    {
        statusLabel.Text = Localizer.Localize(StringTable.LookupString(1125031512), MainForm.resourceManager, MainForm.cultureInfo);
        SetTitle(Localizer.Localize(StringTable.LookupString(1125046923), MainForm.resourceManager, MainForm.cultureInfo));
    }
    #endregion ApplyTexts

    #region ApplyFonts
    private void ApplyFonts()
    {
        // Fuente de textos utilizada por la pantalla
        statusLabel.Font = LocalizedResources.GetMessageFont();
    }
    #endregion ApplyFonts
    //------------------------------------------------------------------------------------------

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        // The worker is stopped only after base disposal. If Abort throws, the exception is
        // swallowed and the field is not cleared.
        base.Dispose(disposing);

        // Cerrar el thread anterior
        if (workerThread != null)
        {
            try
            {
                workerThread.Abort();
                workerThread = null;
            }
            catch { }
        }
    }

    //------------------------------------------------------------------------------------------

    #region OnLoad()
    /// <summary>
    /// Se produce cuando la ventana ha terminado de cargar
    /// </summary>
    public override void OnLoad()
    {
        // Cargar la ventana base
        base.OnLoad();

        // Lanzar el thread de actualización de tokens
        if (LocalizedResources.GetFlag01())
        {
            // Only device models 15 and 18 start a worker. Any other value starts nothing here.
            switch (deviceModel)
            {
                // The towbar worker starts only for model 15, and the tool worker only for model
                // 18.
                case 15:
                    workerThread = new Thread(new ThreadStart(UpdateTowbarTokens));
                    workerThread.Start();
                    break;
                case 18:
                    workerThread = new Thread(new ThreadStart(UpdateToolTokens));
                    workerThread.Start();
                    break;
            }
        }
        else
        {
            // Lanzar directamente la siguiente pantalla
            RaiseCompleted();
        }
    }
    #endregion OnLoad()

    //------------------------------------------------------------------------------------------

    #region UpdateTowbarTokens
    /// <summary>
    /// Atualizar los tokens de towbar del Stylo para nuevas suscripciones de towbar
    /// </summary>
    private void UpdateTowbarTokens()
    {
        // Si el Stylo no soporta tokens de towbar devolver error
        if (!memoryManagement.supportsTowbarTokens)
        {
            // The unsupported-towbar case goes to OnUnsupportedDevice rather than OnError, so its
            // message does not pass through the code switch.
            resultCode = 63;
            // Mostrar error
            this.Invoke(new MethodInvoker(OnUnsupportedDevice));
            return;
        }

        // Both reads below assign this out buffer, so the service receives the data returned by
        // the second call, GetTowbarSubscriptionType.
        byte[] subscriptionData;

        // Leer tokens de towbar y suscripcion
        currentTokens = memoryManagement.GetTowbarTokens(out subscriptionData);
        currentSubscription = memoryManagement.GetTowbarSubscriptionType(out subscriptionData);

        // Leer contador antes de hacer una peticion al Stylo
        statusText = Localizer.Localize(StringTable.LookupString(1125029361), MainForm.resourceManager, MainForm.cultureInfo);
        // Invoke blocks the worker until the label is updated and the progress panel is shown.
        this.Invoke(new MethodInvoker(ShowProgress));

        // Obtener los tokens a aplicar
        byte[] tokenData;
        // Fills resultCode, serverMessage, newSubscription, addedTokens and tokenData. Nothing is
        // written to the device before this returns.
        AccessTokenService.RequestTowbarTokens(serialNumber, deviceType, oapCode, overrideCode, AppCleanup.GetMachineName(), currentTokens, out resultCode, out serverMessage, out newSubscription, out addedTokens, subscriptionData, out tokenData);

        // Any non-zero code skips the device write and leaves the message to OnError.
        if (resultCode != 0)
        {
            this.Invoke(new MethodInvoker(OnError));
            return;
        }

        // One-second pause before the device is written.
        System.Threading.Thread.Sleep(1000);

        // Aplicamos si es por usage o si ha cambiado la suscripcion
        if (addedTokens > 0 || newSubscription != currentSubscription)
        {
            // Contador despues de proceso
            statusText = Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125047010), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), deviceName);
            this.Invoke(new MethodInvoker(UpdateStatusText));

            // Actualizar los tokens dentro del Stylo
            newTokens = (byte)(currentTokens + addedTokens);
            // For example, 3 current plus 5 added stores 8. The write happens only when tokens
            // were added or the subscription changed. If neither holds, the device is left as it
            // was and OnCompleted still runs.
            memoryManagement.SetTowbarTokens(newTokens, newSubscription, tokenData);

            System.Threading.Thread.Sleep(1000);
        }

        // Completado proceso
        this.Invoke(new MethodInvoker(OnCompleted));
    }
    #endregion UpdateTowbarTokens

    #region UpdateToolTokens
    /// <summary>
    /// Atualizar los tokens de herramienta del Stylo para nuevas suscripciones
    /// </summary>
    private void UpdateToolTokens()
    {
        // Si el Stylo no soporta tokens devolver error
        if (!memoryManagement.supportsTokens)
        {
            // Code 64 has no case in OnError, so the shown message is the code, the separator and
            // the managementError text appended after the switch.
            resultCode = 64;
            managementError = Localizer.Localize(StringTable.LookupString(1125046983), MainForm.resourceManager, MainForm.cultureInfo);
            // Mostrar error
            this.Invoke(new MethodInvoker(OnError));
            return;
        }

        uint accessData;

        // Leer tokens de usage o de tiempo
        currentTokens = memoryManagement.GetPincodeAccessTokens(out accessData);

        // Leer contador antes de hacer una peticion al Stylo
        statusText = Localizer.Localize(StringTable.LookupString(1125029361), MainForm.resourceManager, MainForm.cultureInfo);
        // As in the towbar path, the worker waits here until the UI has shown the progress panel.
        this.Invoke(new MethodInvoker(ShowProgress));

        // Obtener los tokens a aplicar
        uint tokenData;
        // Sends the access data read from the device, and receives the token type, the added count
        // and new token data.
        AccessTokenService.RequestPincodeToken(serialNumber, deviceType, oapCode, overrideCode, AppCleanup.GetMachineName(), currentTokens, out resultCode, out serverMessage, out tokenType, out addedTokens, accessData, out tokenData);

        // A failed request leaves the device tokens untouched.
        if (resultCode != 0)
        {
            this.Invoke(new MethodInvoker(OnError));
            return;
        }

        // Esperamos un poco al Stylo
        System.Threading.Thread.Sleep(1000);

        // Contador despues de proceso
        statusText = Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125029333), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), deviceName);
        this.Invoke(new MethodInvoker(UpdateStatusText));

        // Actualizar los tokens dentro del Stylo
        newTokens = (byte)(currentTokens + addedTokens);
        // Unlike the towbar path, this write always happens after a successful request, even when
        // 0 tokens were added.
        memoryManagement.SetPincodeAccessTokens(newTokens, tokenType, tokenData);

        System.Threading.Thread.Sleep(1000);

        // Completado proceso
        this.Invoke(new MethodInvoker(OnCompleted));
    }
    #endregion UpdateToolTokens

    #region ShowProgress
    /// <summary>
    /// Copies statusText to the label before the panel becomes visible, so the panel never shows
    /// the old text.
    /// </summary>
    private void ShowProgress()
    {
        UpdateStatusText();
        progressPanel.Visible = true;
    }
    #endregion ShowProgress

    #region HideProgress
    private void HideProgress()
    {
        progressPanel.Visible = false;
    }
    #endregion HideProgress

    #region UpdateStatusText
    private void UpdateStatusText()
    {
        statusLabel.Text = statusText;
    }
    #endregion UpdateStatusText

    #region OnCompleted
    /// <summary>
    /// Runs on the UI thread through Invoke. The dialog blocks until closed, and only then is
    /// RaiseCompleted called.
    /// </summary>
    private void OnCompleted()
    {
        // Decir cuantos tokens se han añadido a la herramienta
        if (addedTokens > 0)
        {
            string message = Localizer.Localize(StringTable.LookupString(1125046816), MainForm.resourceManager, MainForm.cultureInfo);
            message = Localizer.Localize(message, StringTable.LookupString(1125039631), deviceName);
            // Formatted with the invariant culture, so 12 added tokens always appear as "12".
            message = Localizer.Localize(message, StringTable.LookupString(1125029146), addedTokens.ToString(CultureInfo.InvariantCulture));
            MessageDialog dialog = new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125046790), MainForm.resourceManager, MainForm.cultureInfo), message, MessageBoxButtons.OK);
            dialog.ShowDialog();
            dialog.Dispose();
        }

        // Continuar con el proceso
        RaiseCompleted();
    }
    #endregion OnCompleted

    #region OnUnsupportedDevice
    /// <summary>
    /// Builds the message as the localized prefix, then the code and separator, then the
    /// device-specific text. It ends with RaiseCompleted, not RaiseFailed.
    /// </summary>
    private void OnUnsupportedDevice()
    {
        string message = resultCode.ToString(CultureInfo.InvariantCulture) + StringTable.LookupString(1125030915);
        message += Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125046883), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), deviceName);
        // Prepending here, after the code text is built, puts the prefix ahead of the code.
        message = Localizer.Localize(StringTable.LookupString(1125030335), MainForm.resourceManager, MainForm.cultureInfo) + message;
        MessageDialog dialog = new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125041112), MainForm.resourceManager, MainForm.cultureInfo), message, MessageBoxButtons.OK);
        dialog.ShowDialog();
        dialog.Dispose();
        RaiseCompleted();
    }
    #endregion OnUnsupportedDevice

    #region OnError
    private void OnError()
    {
        bool bypass = false;
        bool useScheduled = false;

        // Every message starts with the numeric code and a separator, so a code without a case,
        // such as 9 or 64, still shows its number.
        string message = resultCode.ToString(CultureInfo.InvariantCulture) + StringTable.LookupString(1125030915);
        switch (resultCode)
        {
            case 0:
                message += Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125030922), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), deviceName);
                break;
            case 1:
                message += Localizer.Localize(StringTable.LookupString(1125031019), MainForm.resourceManager, MainForm.cultureInfo);
                // Passes Context.NewSerial to SetNextContext before the dialog is shown.
                SetNextContext(Context.NewSerial);
                break;
            case 2:
                message += Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125030991), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), deviceName);
                break;
            case 3:
                message += Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125030823), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), deviceName);
                break;
            case 4:
                message += Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125030847), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), deviceName);
                break;
            case 6:
                // The server text is compared case-insensitively against a fixed prefix. A match
                // shows a fixed localized text, and anything else embeds the server message
                // itself.
                if (serverMessage.StartsWith(StringTable.LookupString(1125030805), StringComparison.InvariantCultureIgnoreCase))
                {
                    message += Localizer.Localize(StringTable.LookupString(1125030887), MainForm.resourceManager, MainForm.cultureInfo);
                }
                else {
                    message += Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125030900), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125030863), serverMessage);
                }

                // The audit entry receives the message built so far, without the leading prefix or
                // any management error text.
                AuditWriter.WriteAuditEntry(serialNumber, deviceType, oapCode, overrideCode, message, -1, 0, false);
                break;
            case 7:
                message += Localizer.Localize(StringTable.LookupString(1125030690), MainForm.resourceManager, MainForm.cultureInfo);
                break;
            case 8:
                message += Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125030704), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), deviceName);
                // Comprobar si hay un usage programado al cual pasar
                if (AskUseScheduledTokens())
                    useScheduled = true;
                break;
            case 50:
                message += Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125030673), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), deviceName);
                break;
            case 51:
                message += Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125030765), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), deviceName);
                break;
            case 52:
                message += Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125030732), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), deviceName);
                // Comprobar si hay un usage programado al cual pasar
                if (AskUseScheduledTokens())
                    useScheduled = true;
                break;
            case 53:
                message += Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125030570), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), deviceName);
                break;
            case 54:
                message += Localizer.Localize(StringTable.LookupString(1125030533), MainForm.resourceManager, MainForm.cultureInfo);
                // After the dialog, flow goes to RaiseFailed instead of
                // RaiseCompleted.
                bypass = true;
                break;
            case 55:
                message += Localizer.Localize(StringTable.LookupString(1125030556), MainForm.resourceManager, MainForm.cultureInfo);
                break;
            case 56:
                message += Localizer.Localize(StringTable.LookupString(1125030645), MainForm.resourceManager, MainForm.cultureInfo);
                break;
            case 57:
                message += Localizer.Localize(StringTable.LookupString(1125030604), MainForm.resourceManager, MainForm.cultureInfo);
                break;
            case 58:
                message += Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125030437), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), deviceName);
                break;
            case 59:
                message += Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125030402), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), deviceName);
                break;
            case 60:
                message += Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125030428), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), deviceName);
                break;
            case 61:
                message += Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125030527), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), deviceName);
                break;
            case 62:
                message += Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125030486), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), deviceName);
                break;

            // Code 5 adds no text after the code.
            case 5: break;
        }

        // Runs after the switch, so code 1's SetNextContext(Context.NewSerial) would be replaced
        // here. Only codes 8 and 52 can set useScheduled, though.
        if (useScheduled)
        {
            SetNextContext(Context.ScheduledUsage);
            RaiseCompleted();
            return;
        }

        // Añadir el error de gestión si lo hay
        if (managementError.Length > 0)
        {
            // The management error is non-empty only on the unsupported-tool path of
            // UpdateToolTokens, and it is wrapped between two fixed strings.
            message = message + StringTable.LookupString(1125030322) + managementError + StringTable.LookupString(1125039954);
        }

        // Finalizar con la cadena del motivo...
        message = Localizer.Localize(StringTable.LookupString(1125030335), MainForm.resourceManager, MainForm.cultureInfo) + message;

        // The modal dialog is parented to the form's Parent and disposed right after it closes.
        MessageDialog dialog = new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125041112), MainForm.resourceManager, MainForm.cultureInfo), message, MessageBoxButtons.OK);
        dialog.ShowDialog();
        dialog.Dispose();

        // Only code 54 sets bypass. Every other code, unsupported cases included, continues with
        // RaiseCompleted.
        if (bypass)
        {
            RaiseFailed();
            return;
        }

        RaiseCompleted();
    }
    #endregion OnError

    //------------------------------------------------------------------------------------------

    #region AskUseScheduledTokens
    private bool AskUseScheduledTokens()
    {
        // Preguntar si se quieren usar los tokens de la otra suscripcion programada
        MessageDialog dialog = new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125029189), MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize(Localizer.Localize(StringTable.LookupString(1125029030), MainForm.resourceManager, MainForm.cultureInfo), StringTable.LookupString(1125039631), deviceName), MessageBoxButtons.YesNo);
        // Any result other than Yes, including closing the dialog, counts as No.
        DialogResult answer = dialog.ShowDialog();
        dialog.Dispose();
        return answer == DialogResult.Yes;
    }
    #endregion AskUseScheduledTokens

    //------------------------------------------------------------------------------------------

    #region InitializeComponent
    private void InitializeComponent()
    {
        this.progressBar = new ProgressBar();
        this.statusLabel = new Label();
        this.progressPanel = new Panel();
        this.progressPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // progressBar
        // 
        this.progressBar.Location = new Point(26, 40);
        this.progressBar.Name = StringTable.LookupString(1125030390);
        this.progressBar.Size = new Size(557, 23);
        this.progressBar.Style = ProgressBarStyle.Marquee;
        this.progressBar.TabIndex = 2;
        // 
        // statusLabel
        // 
        this.statusLabel.AutoSize = true;
        this.statusLabel.Font = new Font(StringTable.LookupString(1125034125), 20F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
        this.statusLabel.Location = new Point(22, 13);
        this.statusLabel.Name = StringTable.LookupString(1125030344);
        this.statusLabel.Size = new Size(283, 25);
        this.statusLabel.TabIndex = 3;
        this.statusLabel.Text = StringTable.LookupString(1125029005);
        // 
        // progressPanel
        // 
        this.progressPanel.Controls.Add(this.progressBar);
        this.progressPanel.Controls.Add(this.statusLabel);
        this.progressPanel.Location = new Point(108, 203);
        this.progressPanel.Name = StringTable.LookupString(1125029819);
        this.progressPanel.Size = new Size(610, 83);
        this.progressPanel.TabIndex = 5;
        this.progressPanel.Visible = false;
        // 
        // TokenUpdateForm
        // 
        this.Controls.Add(this.progressPanel);
        this.Name = StringTable.LookupString(1125046911);
        SetTitle(StringTable.LookupString(1125046860));
        this.Controls.SetChildIndex(this.progressPanel, 0);
        this.progressPanel.ResumeLayout(false);
        this.progressPanel.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion InitializeComponent

    //------------------------------------------------------------------------------------------
    #endregion Methods
}
