/*
 * Builds a menu screen of clickable labels, each of which hands control to another Context through
 * ChangeUCTo, plus a button that closes the parent form. The constructors run the setup methods in
 * a fixed order. InitializeComponent creates the controls, and LoadImages applies colours and
 * picks which labels are visible from a repository id. LoadImages also sets the shared
 * programa_designer flag and MainForm.showWarnings. LoadTexts reads that flag to choose
 * lbl_action_4's text, and LoadAtualizarAllowed then overrides text and visibility according to
 * registry settings. Mouse enter and leave handlers switch each label between the menu colour and
 * the hover colour.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion Using Directives

public sealed partial class StatusForm : BaseForm
{
    #region Public Constructors

    /// <summary>
    /// Passes no contexts to the base class, so only the base parameterless constructor runs before
    /// this setup.
    /// </summary>
    public StatusForm()
    {
        // Must come first, because every later step writes to controls that this call creates.
        InitializeComponent();

        // LoadImages must run before LoadTexts because it sets programa_designer. If the order
        // were swapped, lbl_action_4 would always get the key for the flag being false.
        LoadImages();
        LoadTexts();
        // Replaces the 24-pixel fonts set in InitializeComponent with the localized menu font.
        // Since the labels are AutoSize, they resize to fit the new font.
        LoadFonts();

        // Runs last so that its text, tooltip and visibility changes win over what LoadTexts and
        // LoadImages set.
        LoadAtualizarAllowed();
    }

    /// <summary>
    /// Uses the same order as the parameterless constructor, but skips LoadFonts, so the labels
    /// keep the fonts set in InitializeComponent.
    /// </summary>
    public StatusForm(Context current, Context next, Context previous) : base(current, next, previous)
    {
        InitializeComponent();

        LoadImages();
        LoadTexts();

        LoadAtualizarAllowed();
    }

    /// <summary>
    /// Two independent registry checks, and both can apply. The compact-view check comes second, so
    /// it hides btn_voltar even when the hints branch has just made it visible.
    /// </summary>
    private void LoadAtualizarAllowed()
    {
        if (!RegistrySettings.IsShowHints())
        {
            btn_voltar.NormalImage = LocalizedResources.GetImage07();
            btn_voltar.Visible = true;
            lbl_tt_custom_action_1.Text = Localizer.Localize("#A070", MainForm.resourceManager, MainForm.cultureInfo);
            // SetToolTip on the same label replaces the #A035 body set in LoadTexts. The tooltip
            // title keeps the #A051 text, because LoadTexts copied that text into ToolTipTitle
            // before this change.
            toolTip_custom_action_3.SetToolTip(this.lbl_tt_custom_action_1, Localizer.Localize("#A069", MainForm.resourceManager, MainForm.cultureInfo));
        }

        if (RegistrySettings.IsCompactViewEnabled())
        {
            lbl_tt_custom_action_1.Visible = false;
            btn_voltar.Visible = false;
            // lbl_txt_instalado sits at almost the same spot as lbl_tt_custom_action_1 (89,127
            // against 86,125), so it takes that label's place on screen.
            lbl_txt_instalado.Visible = true;
        }
    }

    #endregion Public Constructors

    #region Private Methods

    /// <summary>
    /// Gives every menu label the menu font, including lbl_txt_instalado, which starts hidden.
    /// </summary>
    private void LoadFonts()
    {
        // Custom Actions
        lbl_tt_custom_action_1.Font = LocalizedResources.GetMenuFont();
        lbl_tt_custom_action_2.Font = LocalizedResources.GetMenuFont();
        lbl_tt_custom_action_3.Font = LocalizedResources.GetMenuFont();
        lbl_action_4.Font = LocalizedResources.GetMenuFont();
        lbl_custom_action_6.Font = LocalizedResources.GetMenuFont();
        lbl_custom_action_7.Font = LocalizedResources.GetMenuFont();
        lbl_txt_instalado.Font = LocalizedResources.GetMenuFont();
        lbl_custom_action_5.Font = LocalizedResources.GetMenuFont();
        // cb_0017 takes its font through SetTextFont rather than through its Font property.
        cb_0017.SetTextFont(LocalizedResources.GetButtonFont());
    }

    /// <summary>
    /// For each label, sets the localized text first, then copies it into the paired ToolTip's
    /// title and sets an info icon and a localized body. The tooltips are not paired by number: for
    /// example, toolTip_custom_action_3 serves lbl_tt_custom_action_1 and toolTip_custom_action_1
    /// serves lbl_custom_action_7.
    /// </summary>
    private void LoadTexts()
    {
        lbl_tt_custom_action_1.Text = Localizer.Localize("#A051", MainForm.resourceManager, MainForm.cultureInfo);  //  Verificar para Atualizar
        toolTip_custom_action_3.ToolTipIcon = ToolTipIcon.Info;
        toolTip_custom_action_3.StripAmpersands = true;
        toolTip_custom_action_3.ToolTipTitle = lbl_tt_custom_action_1.Text;
        toolTip_custom_action_3.SetToolTip(this.lbl_tt_custom_action_1, Localizer.Localize("#A035", MainForm.resourceManager, MainForm.cultureInfo));

        lbl_custom_action_6.Text = Localizer.Localize(StringTable.LookupString(1125028333), MainForm.resourceManager, MainForm.cultureInfo);
        toolTip_custom_action_2.ToolTipIcon = ToolTipIcon.Info;
        toolTip_custom_action_2.StripAmpersands = true;
        toolTip_custom_action_2.ToolTipTitle = lbl_custom_action_6.Text;
        toolTip_custom_action_2.SetToolTip(this.lbl_custom_action_6, Localizer.Localize(StringTable.LookupString(1125028303), MainForm.resourceManager, MainForm.cultureInfo));

        lbl_custom_action_7.Text = Localizer.Localize(StringTable.LookupString(1125028137), MainForm.resourceManager, MainForm.cultureInfo);
        toolTip_custom_action_1.ToolTipIcon = ToolTipIcon.Info;
        toolTip_custom_action_1.StripAmpersands = true;
        toolTip_custom_action_1.ToolTipTitle = lbl_custom_action_7.Text;
        toolTip_custom_action_1.SetToolTip(this.lbl_custom_action_7, Localizer.Localize(StringTable.LookupString(1125028153), MainForm.resourceManager, MainForm.cultureInfo));

        lbl_tt_custom_action_3.Text = Localizer.Localize("#A053", MainForm.resourceManager, MainForm.cultureInfo);  // App
        toolTip_custom_action_4.ToolTipIcon = ToolTipIcon.Info;
        toolTip_custom_action_4.StripAmpersands = true;
        toolTip_custom_action_4.ToolTipTitle = lbl_tt_custom_action_3.Text;
        toolTip_custom_action_4.SetToolTip(this.lbl_tt_custom_action_3, Localizer.Localize("#A029", MainForm.resourceManager, MainForm.cultureInfo));

        // Picks between two key pairs for the text and the tooltip body by programa_designer. The
        // flag is false unless LoadImages set it earlier.
        lbl_action_4.Text = Localizer.Localize(StringTable.LookupString(programa_designer ? 1125028217 : 1125028003), MainForm.resourceManager, MainForm.cultureInfo);  //  Repor Ficheiro
        toolTip_custom_action_5.ToolTipIcon = ToolTipIcon.Info;
        toolTip_custom_action_5.StripAmpersands = true;
        toolTip_custom_action_5.ToolTipTitle = lbl_action_4.Text;
        toolTip_custom_action_5.SetToolTip(this.lbl_action_4, Localizer.Localize(StringTable.LookupString(programa_designer ? 1125028174 : 1125028026), MainForm.resourceManager, MainForm.cultureInfo));

        lbl_custom_action_5.Text = Localizer.Localize("#A066", MainForm.resourceManager, MainForm.cultureInfo);
        toolTip_custom_action_7.ToolTipIcon = ToolTipIcon.Info;
        toolTip_custom_action_7.StripAmpersands = true;
        toolTip_custom_action_7.ToolTipTitle = lbl_custom_action_5.Text;
        toolTip_custom_action_7.SetToolTip(this.lbl_custom_action_5, Localizer.Localize("#A041", MainForm.resourceManager, MainForm.cultureInfo));

        lbl_tt_custom_action_2.Text = Localizer.Localize("#A057", MainForm.resourceManager, MainForm.cultureInfo);  // Definições
        toolTip_custom_action_6.ToolTipIcon = ToolTipIcon.Info;
        toolTip_custom_action_6.StripAmpersands = true;
        toolTip_custom_action_6.ToolTipTitle = lbl_tt_custom_action_2.Text;
        toolTip_custom_action_6.SetToolTip(this.lbl_tt_custom_action_2, Localizer.Localize("#A037", MainForm.resourceManager, MainForm.cultureInfo));

        // Replaces the "Voltar" caption set in InitializeComponent with the localized one.
        cb_0017.SetCaption(Localizer.Localize("#A006", MainForm.resourceManager, MainForm.cultureInfo));
    }

    /// <summary>
    /// ApplyBaseTheme runs before the form's own background and colours are assigned. The
    /// repository checks that follow are separate if blocks, not else-if, so each one is tested in
    /// turn.
    /// </summary>
    private void LoadImages()
    {
        ApplyBaseTheme();

        // Background Image
        this.BackgroundImage = LocalizedResources.GetImage08();
        cb_0017.BackgroundImage = LocalizedResources.GetButtonImage();
        cb_0017.SetTextColor(System.Drawing.Color.FromName(LocalizedResources.GetButtonTextColor()));

        lbl_tt_custom_action_1.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetMenuColor());
        lbl_tt_custom_action_2.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetMenuColor());
        lbl_action_4.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetMenuColor());
        lbl_custom_action_5.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetMenuColor());
        lbl_tt_custom_action_3.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetMenuColor());
        lbl_custom_action_6.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetMenuColor());
        lbl_custom_action_7.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetMenuColor());

        // The comparisons below use string ==, which compares by value, ordinal and
        // case-sensitive.
        string idRepositorio = LocalizedResources.GetString32();

        // For this id, lbl_custom_action_7 and the global showWarnings are turned on only when the
        // stored auth token equals a fixed table string. programa_designer is set in both cases.
        if (idRepositorio == StringTable.LookupString(1125028457))
        {
            if (RegistrySettings.LoadAuthToken() == StringTable.LookupString(1125038878))
            {
                lbl_custom_action_7.Visible = true;
                MainForm.showWarnings = true;
            }
            else
            {
                lbl_custom_action_7.Visible = false;
                MainForm.showWarnings = false;
            }
            programa_designer = true;
        }

        // This id hides lbl_custom_action_7 and lbl_custom_action_6 and clears showWarnings. It
        // does not set programa_designer, so lbl_action_4 is hidden further down.
        if (idRepositorio == StringTable.LookupString(1125027020))
        {
            lbl_custom_action_7.Visible = false;
            MainForm.showWarnings = false;
            lbl_custom_action_6.Visible = false;
        }

        // These four ids hide lbl_custom_action_7 and clear showWarnings, while still turning on
        // programa_designer.
        if (idRepositorio == StringTable.LookupString(1125028465)
            || idRepositorio == StringTable.LookupString(1125028472)
            || idRepositorio == StringTable.LookupString(1125028423)
            || idRepositorio == StringTable.LookupString(1125028430))
        {
            lbl_custom_action_7.Visible = false;
            MainForm.showWarnings = false;
            programa_designer = true;
        }

        // These ids only turn on programa_designer. lbl_custom_action_7 keeps its visibility from
        // InitializeComponent, and showWarnings keeps whatever value MainForm already held.
        if (idRepositorio == StringTable.LookupString(1125028437)
            || idRepositorio == StringTable.LookupString(1125028444)
            || idRepositorio == StringTable.LookupString(1125028260)
            || idRepositorio == StringTable.LookupString(1125028275))
        {
            programa_designer = true;
        }

        // An id that matches none of the branches above leaves the flag false, which hides
        // lbl_action_4.
        if (!programa_designer)
        {
            lbl_action_4.Visible = false;
        }

        // Assigned outright rather than only switched off, so lbl_custom_action_5 shows for
        // exactly these three ids. Two of them also appear in the designer branches above.
        lbl_custom_action_5.Visible = idRepositorio == StringTable.LookupString(1125028444)
            || idRepositorio == StringTable.LookupString(1125028457)
            || idRepositorio == StringTable.LookupString(1125028282);
    }

    /// <summary>
    /// The context must be set before RaiseCompleted, which redraws for the new context.
    /// </summary>
    private void ChangeUCTo(Context id)
    {
        SetNextContext(id);
        RaiseCompleted();
    }

    private void cb_0017_Click(object sender, EventArgs e)
    {
        // Closes the whole containing form instead of switching context like the other handlers.
        this.ParentForm.Close();
    }

    /// <summary>
    /// In compact view this label is hidden, so the handler does not fire from a mouse click.
    /// </summary>
    private void lbl_tt_custom_action_1_Click(object sender, EventArgs e)
    {
        ChangeUCTo(Context.ATUALIZACAO);
    }

    private void lbl_tt_custom_action_2_Click(object sender, EventArgs e)
    {
        ChangeUCTo(Context.DEFINICOES);
    }

    private void lbl_tt_custom_action_3_Click(object sender, EventArgs e)
    {
        ChangeUCTo(Context.FECHARAPP);
    }

    /// <summary>
    /// Follows the same flag that LoadTexts used, so the target context matches the text the label
    /// shows.
    /// </summary>
    private void lbl_action_4_Click(object sender, EventArgs e)
    {
        if (!programa_designer)
        {
            ChangeUCTo(Context.REPORFICHEIROS);
        }
        else
        {
            ChangeUCTo(Context.REPORFICHEIROS_AVANCADO);
        }
    }

    private void lbl_custom_action_6_Click(object sender, EventArgs e)
    {
        ChangeUCTo(Context.OPCAO_ADICIONAL);
    }

    /// <summary>
    /// This label is visible only when LoadImages left it shown, so the handler fires only in those
    /// cases.
    /// </summary>
    private void lbl_custom_action_7_Click(object sender, EventArgs e)
    {
        ChangeUCTo(Context.AVISOS);
    }

    private void lbl_custom_action_5_Click(object sender, EventArgs e)
    {
        ChangeUCTo(Context.URL_REPOSITORIO);
    }

    /// <summary>
    /// Enter uses GetMenuHoverColor and Leave goes back to GetMenuColor, the colour LoadImages set. Keep
    /// both in step with LoadImages. Color.FromName gives an all-zero colour for a name it does not
    /// know.
    /// </summary>
    private void lbl_tt_custom_action_1_MouseEnter(object sender, System.EventArgs e)
    {
        // The hover colour is read again on every enter, not cached.
        lbl_tt_custom_action_1.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetMenuHoverColor());
    }

    private void lbl_tt_custom_action_1_MouseLeave(object sender, System.EventArgs e)
    {
        lbl_tt_custom_action_1.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetMenuColor());
    }

    private void lbl_custom_action_6_MouseEnter(object sender, System.EventArgs e)
    {
        lbl_custom_action_6.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetMenuHoverColor());
    }

    private void lbl_custom_action_6_MouseLeave(object sender, System.EventArgs e)
    {
        lbl_custom_action_6.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetMenuColor());
    }

    private void lbl_custom_action_7_MouseEnter(object sender, System.EventArgs e)
    {
        lbl_custom_action_7.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetMenuHoverColor());
    }

    private void lbl_custom_action_7_MouseLeave(object sender, System.EventArgs e)
    {
        lbl_custom_action_7.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetMenuColor());
    }

    private void lbl_tt_custom_action_3_MouseEnter(object sender, System.EventArgs e)
    {
        lbl_tt_custom_action_3.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetMenuHoverColor());
    }

    private void lbl_tt_custom_action_3_MouseLeave(object sender, System.EventArgs e)
    {
        lbl_tt_custom_action_3.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetMenuColor());
    }

    private void lbl_action_4_MouseEnter(object sender, System.EventArgs e)
    {
        lbl_action_4.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetMenuHoverColor());
    }

    private void lbl_action_4_MouseLeave(object sender, System.EventArgs e)
    {
        lbl_action_4.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetMenuColor());
    }

    /// <summary>
    /// Fires only while lbl_custom_action_5 is visible, which LoadImages decides from the
    /// repository id.
    /// </summary>
    private void lbl_custom_action_5_MouseEnter(object sender, System.EventArgs e)
    {
        lbl_custom_action_5.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetMenuHoverColor());
    }

    private void lbl_custom_action_5_MouseLeave(object sender, System.EventArgs e)
    {
        lbl_custom_action_5.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetMenuColor());
    }

    /// <summary>
    /// No code in this class hides lbl_tt_custom_action_2, so its hover handlers can always fire.
    /// </summary>
    private void lbl_tt_custom_action_2_MouseEnter(object sender, System.EventArgs e)
    {
        lbl_tt_custom_action_2.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetMenuHoverColor());
    }

    private void lbl_tt_custom_action_2_MouseLeave(object sender, System.EventArgs e)
    {
        lbl_tt_custom_action_2.ForeColor = System.Drawing.Color.FromName(LocalizedResources.GetMenuColor());
    }

    #endregion Private Methods
}
