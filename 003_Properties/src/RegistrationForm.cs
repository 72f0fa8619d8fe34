/*
 * Collects a registration profile from text boxes and three data-bound combo boxes, validates it,
 * and reports the outcome to subscribers through one handler chain. The constructor builds the
 * controls, fills the combos from LookupQueries, then applies localized text, theme colors and
 * fonts; when a registry flag is set it also prefills sample values. Submit runs ValidateInput,
 * which stops at the first missing or malformed field. Only when validation passes does
 * FillProfile copy the fields into the profile record, and RaiseCompleted then sends that record
 * with the next context. Cancel sends the serial number and profile with the previous context
 * instead. The category selection handler keeps the custom-category box and customCategoryText in
 * step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A BaseForm step whose outcome leaves only through completedHandler; nothing in this class closes
/// or hides the form itself.
/// </summary>
public sealed class RegistrationForm : BaseForm
{
    /// <summary>
    /// Multicast chain that both RaiseCompleted and RaiseFailed invoke with this form as sender, so
    /// one subscriber sees both outcomes and tells them apart by the contexts inside the
    /// StatusException. It is changed only through AddCompleted and RemoveCompleted.
    /// </summary>
    private ItemChangedHandler completedHandler;

    /// <summary>
    /// Received by the constructor and sent unchanged in every StatusException this form raises.
    /// </summary>
    private uint serialNumber;

    /// <summary>
    /// Written field by field by FillProfile; each later valid submit overwrites the same fields
    /// again.
    /// </summary>
    private DatabaseOperations.ProfileRecord profile;

    /// <summary>
    /// Holds what was typed in customCategoryTextBox while category 99 was selected, so switching
    /// away and back restores it.
    /// </summary>
    private string customCategoryText;

    private global::System.ComponentModel.IContainer components;

    private global::System.Windows.Forms.Label titleLabel;

    private global::System.Windows.Forms.Label firstNameLabel;

    private global::System.Windows.Forms.TextBox firstNameTextBox;

    private global::System.Windows.Forms.Label lastNameLabel;

    private global::System.Windows.Forms.TextBox lastNameTextBox;

    /// <summary>
    /// HoverLabelControl used as a button; its caption, text color and font are changed through
    /// SetCaption, SetTextColor and SetTextFont.
    /// </summary>
    private HoverLabelControl submitButton;

    private HoverLabelControl cancelButton;

    private global::System.Windows.Forms.TextBox emailTextBox;

    private global::System.Windows.Forms.Label categoryLabel;

    /// <summary>
    /// Starts disabled; OnCategorySelectedIndexChanged is the only code that enables it.
    /// </summary>
    private global::System.Windows.Forms.TextBox customCategoryTextBox;

    private global::System.Windows.Forms.Label companyLabel;

    private global::System.Windows.Forms.TextBox companyTextBox;

    private global::System.Windows.Forms.Label firstNameMarkLabel;

    private global::System.Windows.Forms.Label lastNameMarkLabel;

    private global::System.Windows.Forms.Label designationLabel;

    private global::System.Windows.Forms.TextBox designationTextBox;

    private global::System.Windows.Forms.TextBox stateTextBox;

    private global::System.Windows.Forms.TextBox address1TextBox;

    private global::System.Windows.Forms.TextBox cityTextBox;

    private global::System.Windows.Forms.TextBox address2TextBox;

    private global::System.Windows.Forms.Label languageLabel;

    private global::System.Windows.Forms.Label stateLabel;

    private global::System.Windows.Forms.Label address1Label;

    private global::System.Windows.Forms.Label cityLabel;

    private global::System.Windows.Forms.Label address2Label;

    private global::System.Windows.Forms.Label regionLabel;

    private global::System.Windows.Forms.Label postalCodeLabel;

    private global::System.Windows.Forms.TextBox postalCodeTextBox;

    private global::System.Windows.Forms.Label emailLabel;

    /// <summary>
    /// BindRegions binds this to a list whose first item is a placeholder with id -1 and an empty
    /// name; ValidateInput rejects that item through its empty Text.
    /// </summary>
    private global::System.Windows.Forms.ComboBox regionComboBox;

    /// <summary>
    /// BindLanguages binds this with a -1 placeholder first, like the region combo.
    /// </summary>
    private global::System.Windows.Forms.ComboBox languageComboBox;

    private global::System.Windows.Forms.Label emailMarkLabel;

    private global::System.Windows.Forms.Label postalCodeMarkLabel;

    private global::System.Windows.Forms.Label regionMarkLabel;

    private global::System.Windows.Forms.Label languageMarkLabel;

    private global::System.Windows.Forms.Label address1MarkLabel;

    private global::System.Windows.Forms.Label cityMarkLabel;

    private global::System.Windows.Forms.Label requiredNoteLabel;

    private global::System.Windows.Forms.Label requiredNoteMarkLabel;

    private global::System.Windows.Forms.Label designationMarkLabel;

    private global::System.Windows.Forms.Label companyMarkLabel;

    /// <summary>
    /// Holds CategoryItem values from BindCategories with no placeholder; the item whose categoryId
    /// is 99 switches input to customCategoryTextBox.
    /// </summary>
    private global::System.Windows.Forms.ComboBox categoryComboBox;

    /// <summary>
    /// Order matters here. Controls must exist before binding. Binding must come before ApplyTheme
    /// and FillSampleValues, because both assign SelectedValue on the combos. The three Apply calls
    /// run after InitializeComponent, so they replace the designer's texts, colors and fonts.
    /// </summary>
    public RegistrationForm(Context current, Context next, Context previous, uint serialNumber) : base(current, next, previous)
    {
        this.InitializeComponent();
        // Setting DataSource here can already fire OnCategorySelectedIndexChanged, which
        // InitializeComponent wired, before customCategoryText is assigned below.
        this.BindCategories();
        this.BindRegions();
        this.BindLanguages();
        this.ApplyLocalizedText();
        this.ApplyTheme();
        this.ApplyFonts();
        // Both branches leave serialNumber, profile and customCategoryText in the same state. The
        // registry flag only adds FillSampleValues, which runs after binding so its SelectedValue
        // assignments find items.
        if (!RegistrySettings.IsTopMostEnabled())
        {
            this.serialNumber = serialNumber;
            this.profile = default(DatabaseOperations.ProfileRecord);
            this.customCategoryText = string.Empty;
        }
        else
        {
            this.FillSampleValues();
            this.serialNumber = serialNumber;
            this.profile = default(DatabaseOperations.ProfileRecord);
            this.customCategoryText = string.Empty;
        }
    }

    /// <summary>
    /// Adds a handler without a lock. It combines onto a snapshot and publishes with
    /// CompareExchange, which stores the result only if the field still holds that snapshot. If
    /// another thread changed the field in between, CompareExchange returns the newer chain, and
    /// the loop combines onto that and tries again. Example: threads A and B both read chain X; A
    /// stores X+a, B's exchange fails and returns X+a, so B retries and stores X+a+b instead of
    /// losing a.
    /// </summary>
    public void AddCompleted(ItemChangedHandler handler)
    {
        ItemChangedHandler current = this.completedHandler;
        for (; ; )
        {
            ItemChangedHandler previous = current;
            ItemChangedHandler combined = (ItemChangedHandler)Delegate.Combine(previous, handler);
            current = global::System.Threading.Interlocked.CompareExchange<ItemChangedHandler>(ref this.completedHandler, combined, previous);
            if (current == previous)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Mirrors AddCompleted using Delegate.Remove. Removing a handler that is not in the chain
    /// yields the same chain, so the exchange succeeds and nothing changes. Removing the last
    /// handler leaves the field null, which both raise methods check for.
    /// </summary>
    public void RemoveCompleted(ItemChangedHandler handler)
    {
        ItemChangedHandler current = this.completedHandler;
        for (; ; )
        {
            ItemChangedHandler previous = current;
            ItemChangedHandler combined = (ItemChangedHandler)Delegate.Remove(previous, handler);
            current = global::System.Threading.Interlocked.CompareExchange<ItemChangedHandler>(ref this.completedHandler, combined, previous);
            if (current == previous)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Reads the button image, button text color and label color from LocalizedResources on every
    /// assignment. Colors arrive as names and become Color values through Color.FromName. The
    /// region branch at the end relies on BindRegions having run first.
    /// </summary>
    private void ApplyTheme()
    {
        this.ApplyBaseTheme();
        this.cancelButton.BackgroundImage = LocalizedResources.GetButtonImage();
        this.cancelButton.SetTextColor(global::System.Drawing.Color.FromName(LocalizedResources.GetButtonTextColor()));
        this.submitButton.BackgroundImage = LocalizedResources.GetButtonImage();
        this.submitButton.SetTextColor(global::System.Drawing.Color.FromName(LocalizedResources.GetButtonTextColor()));
        this.address1Label.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.address2Label.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.companyLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.languageLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.stateLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.emailLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.firstNameLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.titleLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.postalCodeLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.categoryLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.lastNameLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.designationMarkLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.designationLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.cityLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.regionLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.firstNameMarkLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.lastNameMarkLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.address1MarkLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.languageMarkLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.emailMarkLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.postalCodeMarkLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.cityMarkLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.regionMarkLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.companyMarkLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.requiredNoteLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        this.requiredNoteMarkLabel.ForeColor = global::System.Drawing.Color.FromName(LocalizedResources.GetLabelColor());
        // When the string from GetString32 equals this looked-up value, the region row is hidden
        // and a fixed SelectedValue is set. That lets ValidateInput's region check pass without
        // user input, but only if the value matches an item bound by BindRegions.
        if (LocalizedResources.GetString32() == StringTable.LookupString(1125028282))
        {
            this.regionLabel.Visible = false;
            this.regionMarkLabel.Visible = false;
            this.regionComboBox.Visible = false;
            this.regionComboBox.SelectedValue = StringTable.LookupString(1125034359);
        }
    }

    /// <summary>
    /// Replaces the designer captions with strings localized through MainForm's shared resource
    /// manager and culture. ValidateInput reuses the same keys, so error messages name each field
    /// the way its label does.
    /// </summary>
    private void ApplyLocalizedText()
    {
        this.SetTitle(Localizer.Localize(StringTable.LookupString(1125054642), MainForm.resourceManager, MainForm.cultureInfo));
        this.categoryLabel.Text = Localizer.Localize(StringTable.LookupString(1125053895), MainForm.resourceManager, MainForm.cultureInfo);
        this.firstNameLabel.Text = Localizer.Localize(StringTable.LookupString(1125053739), MainForm.resourceManager, MainForm.cultureInfo);
        this.lastNameLabel.Text = Localizer.Localize(StringTable.LookupString(1125053704), MainForm.resourceManager, MainForm.cultureInfo);
        this.companyLabel.Text = Localizer.Localize(StringTable.LookupString(1125053807), MainForm.resourceManager, MainForm.cultureInfo);
        this.designationLabel.Text = Localizer.Localize(StringTable.LookupString(1125053774), MainForm.resourceManager, MainForm.cultureInfo);
        this.regionLabel.Text = Localizer.Localize(StringTable.LookupString(1125053619), MainForm.resourceManager, MainForm.cultureInfo);
        this.address1Label.Text = Localizer.Localize(StringTable.LookupString(1125053595), MainForm.resourceManager, MainForm.cultureInfo);
        this.address2Label.Text = Localizer.Localize(StringTable.LookupString(1125053689), MainForm.resourceManager, MainForm.cultureInfo);
        this.cityLabel.Text = Localizer.Localize(StringTable.LookupString(1125053663), MainForm.resourceManager, MainForm.cultureInfo);
        this.stateLabel.Text = Localizer.Localize(StringTable.LookupString(1125053501), MainForm.resourceManager, MainForm.cultureInfo);
        this.languageLabel.Text = Localizer.Localize(StringTable.LookupString(1125053469), MainForm.resourceManager, MainForm.cultureInfo);
        this.postalCodeLabel.Text = Localizer.Localize(StringTable.LookupString(1125053564), MainForm.resourceManager, MainForm.cultureInfo);
        this.emailLabel.Text = Localizer.Localize(StringTable.LookupString(1125053529), MainForm.resourceManager, MainForm.cultureInfo);
        this.submitButton.SetCaption(Localizer.Localize(StringTable.LookupString(1125054381), MainForm.resourceManager, MainForm.cultureInfo));
        this.cancelButton.SetCaption(Localizer.Localize(StringTable.LookupString(1125026167), MainForm.resourceManager, MainForm.cultureInfo));
        this.requiredNoteLabel.Text = Localizer.Localize(StringTable.LookupString(1125053361), MainForm.resourceManager, MainForm.cultureInfo);
        this.titleLabel.Text = Localizer.Localize(StringTable.LookupString(1125053337), MainForm.resourceManager, MainForm.cultureInfo);
    }

    /// <summary>
    /// Gives every label and both buttons the fonts from LocalizedResources, overriding the pixel
    /// fonts from InitializeComponent; text boxes and combo boxes keep their designer fonts.
    /// </summary>
    private void ApplyFonts()
    {
        this.cancelButton.SetTextFont(LocalizedResources.GetButtonFont());
        this.submitButton.SetTextFont(LocalizedResources.GetButtonFont());
        this.address1Label.Font = LocalizedResources.GetLabelFont();
        this.address2Label.Font = LocalizedResources.GetLabelFont();
        this.companyLabel.Font = LocalizedResources.GetLabelFont();
        this.languageLabel.Font = LocalizedResources.GetLabelFont();
        this.stateLabel.Font = LocalizedResources.GetLabelFont();
        this.emailLabel.Font = LocalizedResources.GetLabelFont();
        this.firstNameLabel.Font = LocalizedResources.GetLabelFont();
        this.titleLabel.Font = LocalizedResources.GetLabelFont();
        this.postalCodeLabel.Font = LocalizedResources.GetLabelFont();
        this.categoryLabel.Font = LocalizedResources.GetLabelFont();
        this.lastNameLabel.Font = LocalizedResources.GetLabelFont();
        this.designationMarkLabel.Font = LocalizedResources.GetLabelFont();
        this.designationLabel.Font = LocalizedResources.GetLabelFont();
        this.cityLabel.Font = LocalizedResources.GetLabelFont();
        this.regionLabel.Font = LocalizedResources.GetLabelFont();
        this.firstNameMarkLabel.Font = LocalizedResources.GetLabelFont();
        this.lastNameMarkLabel.Font = LocalizedResources.GetLabelFont();
        this.address1MarkLabel.Font = LocalizedResources.GetLabelFont();
        this.languageMarkLabel.Font = LocalizedResources.GetLabelFont();
        this.emailMarkLabel.Font = LocalizedResources.GetLabelFont();
        this.postalCodeMarkLabel.Font = LocalizedResources.GetLabelFont();
        this.cityMarkLabel.Font = LocalizedResources.GetLabelFont();
        this.regionMarkLabel.Font = LocalizedResources.GetLabelFont();
        this.companyMarkLabel.Font = LocalizedResources.GetLabelFont();
        this.requiredNoteLabel.Font = LocalizedResources.GetLabelFont();
        this.requiredNoteMarkLabel.Font = LocalizedResources.GetLabelFont();
    }

    /// <summary>
    /// Sends the serial number and current profile, with the current and next contexts, inside a
    /// StatusException, and does nothing without subscribers. OnSubmitClick calls it only after
    /// FillProfile.
    /// </summary>
    public override void RaiseCompleted()
    {
        if (this.completedHandler != null)
        {
            this.completedHandler(this, new StatusException(this.GetCurrentContext(), this.GetNextContext(), this.serialNumber, this.profile));
        }
    }

    /// <summary>
    /// Sends the same serialNumber and profile as RaiseCompleted. The profile stays at its default unless
    /// an earlier submit filled it.
    /// </summary>
    public override void RaiseFailed()
    {
        if (this.completedHandler != null)
        {
            // Differs from RaiseCompleted only in passing the previous context instead of the next
            // one.
            this.completedHandler(this, new StatusException(this.GetCurrentContext(), this.GetPreviousContext(), this.serialNumber, this.profile));
        }
    }

    private void OnSubmitClick(object sender, EventArgs e)
    {
        // A failed validation has already shown its dialog and moved focus, so nothing is raised
        // and the typed values stay in place.
        if (this.ValidateInput())
        {
            this.FillProfile();
            this.RaiseCompleted();
        }
    }

    private void OnCancelClick(object sender, EventArgs e)
    {
        // Cancel skips validation, so even an empty form goes straight to RaiseFailed.
        this.RaiseFailed();
    }

    /// <summary>
    /// fieldKey is an unlocalized key. It is localized for the field name, a message template is
    /// localized, and the three-argument Localize overload combines the template with another
    /// looked-up string and the field name. The dialog is parented to this.Parent and shown
    /// modally, so validation waits until it is closed.
    /// </summary>
    private void ShowRequiredFieldMessage(string fieldKey)
    {
        string fieldName = Localizer.Localize(fieldKey, MainForm.resourceManager, MainForm.cultureInfo);
        string message = Localizer.Localize(StringTable.LookupString(1125053431), MainForm.resourceManager, MainForm.cultureInfo);
        message = Localizer.Localize(message, StringTable.LookupString(1125053400), fieldName);
        new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125053230), MainForm.resourceManager, MainForm.cultureInfo), message, MessageBoxButtons.OK).ShowDialog();
    }

    /// <summary>
    /// Checks fields in this order: first name, last name, company, designation, region, email,
    /// address 1, city, language, postal code. The email check has three stages: present, at least
    /// 5 characters, and containing two looked-up substrings. The first failure shows one dialog,
    /// focuses that control and returns false, so later fields are not checked. State, address 2
    /// and the custom category text are not checked.
    /// </summary>
    private bool ValidateInput()
    {
        bool result;
        if (this.firstNameTextBox.Text.Length < 1)
        {
            this.ShowRequiredFieldMessage(StringTable.LookupString(1125053739));
            this.firstNameTextBox.Focus();
            result = false;
        }
        else
        {
            if (this.lastNameTextBox.Text.Length < 1)
            {
                this.ShowRequiredFieldMessage(StringTable.LookupString(1125053704));
                this.lastNameTextBox.Focus();
                result = false;
            }
            else
            {
                if (this.companyTextBox.Text.Length < 1)
                {
                    this.ShowRequiredFieldMessage(StringTable.LookupString(1125053807));
                    this.companyTextBox.Focus();
                    result = false;
                }
                else
                {
                    if (this.designationTextBox.Text.Length < 1)
                    {
                        this.ShowRequiredFieldMessage(StringTable.LookupString(1125053774));
                        this.designationTextBox.Focus();
                        result = false;
                    }
                    else
                    {
                        // Region needs both a non-null SelectedValue and non-empty displayed text;
                        // the placeholder item has value -1, which is non-null, but fails on its
                        // empty name.
                        if (this.regionComboBox.SelectedValue == null || this.regionComboBox.Text.Length < 1)
                        {
                            this.ShowRequiredFieldMessage(StringTable.LookupString(1125053619));
                            this.regionComboBox.Focus();
                            result = false;
                        }
                        else
                        {
                            if (this.emailTextBox.Text.Length < 1)
                            {
                                this.ShowRequiredFieldMessage(StringTable.LookupString(1125053529));
                                this.emailTextBox.Focus();
                                result = false;
                            }
                            else
                            {
                                // Length is tested before the substring test, so a four-character
                                // entry gets this message and never reaches the next one.
                                // OnEmailKeyDown keeps typed spaces out of this box.
                                if (this.emailTextBox.Text.Length < 5)
                                {
                                    new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125053529), MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize(StringTable.LookupString(1125053207), MainForm.resourceManager, MainForm.cultureInfo), MessageBoxButtons.OK).ShowDialog();
                                    this.emailTextBox.Focus();
                                    result = false;
                                }
                                else
                                {
                                    // Both substrings must appear somewhere in the text; their
                                    // order and position are not checked.
                                    if (!this.emailTextBox.Text.Contains(StringTable.LookupString(1125050922)) || !this.emailTextBox.Text.Contains(StringTable.LookupString(1125033602)))
                                    {
                                        new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125053529), MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize(StringTable.LookupString(1125053303), MainForm.resourceManager, MainForm.cultureInfo), MessageBoxButtons.OK).ShowDialog();
                                        this.emailTextBox.Focus();
                                        result = false;
                                    }
                                    else
                                    {
                                        if (this.address1TextBox.Text.Length < 1)
                                        {
                                            this.ShowRequiredFieldMessage(StringTable.LookupString(1125053595));
                                            this.address1TextBox.Focus();
                                            result = false;
                                        }
                                        else
                                        {
                                            if (this.cityTextBox.Text.Length < 1)
                                            {
                                                this.ShowRequiredFieldMessage(StringTable.LookupString(1125053663));
                                                this.cityTextBox.Focus();
                                                result = false;
                                            }
                                            else
                                            {
                                                // Same two-part test as the region combo; the
                                                // BindLanguages placeholder fails on its empty name.
                                                if (this.languageComboBox.SelectedValue == null || this.languageComboBox.Text.Length < 1)
                                                {
                                                    this.ShowRequiredFieldMessage(StringTable.LookupString(1125053469));
                                                    this.languageComboBox.Focus();
                                                    result = false;
                                                }
                                                else
                                                {
                                                    if (this.postalCodeTextBox.Text.Length < 1)
                                                    {
                                                        this.ShowRequiredFieldMessage(StringTable.LookupString(1125053564));
                                                        this.postalCodeTextBox.Focus();
                                                        result = false;
                                                    }
                                                    else
                                                    {
                                                        result = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Relies on ValidateInput having passed, so the region and language SelectedValue are non-null
    /// before ToString is called. Every numeric value parsed from a string falls back to a fixed
    /// number when parsing fails, so the profile always receives some value.
    /// </summary>
    private void FillProfile()
    {
        // Category 99 stores the free text from customCategoryTextBox; any other category stores
        // the item's name, not its id.
        if (((LookupQueries.CategoryItem)this.categoryComboBox.SelectedItem).categoryId != 99)
        {
            this.profile.SetCategory(((LookupQueries.CategoryItem)this.categoryComboBox.SelectedItem).name);
        }
        else
        {
            this.profile.SetCategory(this.customCategoryTextBox.Text);
        }
        this.profile.SetFirstName(this.firstNameTextBox.Text);
        this.profile.SetLastName(this.lastNameTextBox.Text);
        this.profile.SetCompany(this.companyTextBox.Text);
        this.profile.SetDesignation(this.designationTextBox.Text);
        int regionId;
        // SelectedValue is the member named by the looked-up ValueMember string, and its text is
        // parsed: "7" gives 7, while a non-numeric value gives the fallback 5.
        if (int.TryParse(this.regionComboBox.SelectedValue.ToString(), out regionId))
        {
            this.profile.SetRegionId(regionId);
        }
        else
        {
            this.profile.SetRegionId(5);
        }
        this.profile.SetEmail(this.emailTextBox.Text);
        this.profile.SetAddress1(this.address1TextBox.Text);
        this.profile.SetAddress2(this.address2TextBox.Text);
        this.profile.SetCity(this.cityTextBox.Text);
        this.profile.SetState(this.stateTextBox.Text);
        int languageId;
        // Same parse as region, with fallback 20.
        if (int.TryParse(this.languageComboBox.SelectedValue.ToString(), out languageId))
        {
            this.profile.SetLanguageId(languageId);
        }
        else
        {
            this.profile.SetLanguageId(20);
        }
        this.profile.SetPostalCode(this.postalCodeTextBox.Text);
        // The token comes from the registry, the same source BindCategories and BindRegions use
        // for their lookups.
        this.profile.SetAuthToken(RegistrySettings.LoadAuthToken());
        int settingValue;
        // GetString39 is parsed into Number03, so "3" gives 3 and anything unparsable gives 1.
        if (int.TryParse(LocalizedResources.GetString39(), out settingValue))
        {
            this.profile.SetNumber03(settingValue);
        }
        else
        {
            this.profile.SetNumber03(1);
        }
        int modeValue;
        // GetString32 is the same string ApplyTheme compares when deciding whether to hide the
        // region row; here it is parsed into Number04, with fallback 2.
        if (int.TryParse(LocalizedResources.GetString32(), out modeValue))
        {
            this.profile.SetNumber04(modeValue);
        }
        else
        {
            this.profile.SetNumber04(2);
        }
        // These two values are fixed for every submit, regardless of input.
        this.profile.SetFlag(true);
        this.profile.SetNumber05(59);
    }

    /// <summary>
    /// Prefills the text boxes and the region and language combos with looked-up strings. The
    /// constructor calls it only when RegistrySettings.IsTopMostEnabled returns true. Both combos
    /// get the same looked-up value, which selects an item only where a bound list has one with
    /// that value. The custom-category text is set, but the box stays disabled unless category 99
    /// is selected.
    /// </summary>
    private void FillSampleValues()
    {
        this.customCategoryTextBox.Text = StringTable.LookupString(1125053275);
        this.firstNameTextBox.Text = StringTable.LookupString(1125053090);
        this.lastNameTextBox.Text = StringTable.LookupString(1125053096);
        this.companyTextBox.Text = StringTable.LookupString(1125053115);
        this.designationTextBox.Text = StringTable.LookupString(1125049714);
        this.regionComboBox.SelectedValue = StringTable.LookupString(1125034359);
        this.emailTextBox.Text = StringTable.LookupString(1125053064);
        this.address1TextBox.Text = StringTable.LookupString(1125053164);
        this.address2TextBox.Text = StringTable.LookupString(1125053121);
        this.cityTextBox.Text = StringTable.LookupString(1125053136);
        this.stateTextBox.Text = StringTable.LookupString(1125052967);
        this.languageComboBox.SelectedValue = StringTable.LookupString(1125034359);
        this.postalCodeTextBox.Text = StringTable.LookupString(1125052982);
    }

    /// <summary>
    /// Suppressing the key press keeps the space from being typed into the postal code; other keys
    /// pass through.
    /// </summary>
    private void OnPostalCodeKeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Space)
        {
            e.SuppressKeyPress = true;
        }
    }

    /// <summary>
    /// Same space suppression as the postal code handler, applied to the email box.
    /// </summary>
    private void OnEmailKeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Space)
        {
            e.SuppressKeyPress = true;
        }
    }

    /// <summary>
    /// Loads categories with the registry token and binds them with no placeholder, so the first
    /// loaded category becomes the initial selection. Any exception while binding is swallowed, and
    /// the combo keeps whatever state it had reached.
    /// </summary>
    private void BindCategories()
    {
        string authToken = RegistrySettings.LoadAuthToken();
        global::System.Collections.Generic.List<LookupQueries.CategoryItem> list = new global::System.Collections.Generic.List<LookupQueries.CategoryItem>();
        list.AddRange(LookupQueries.LoadCategories(authToken));
        try
        {
            this.categoryComboBox.DataSource = list;
            this.categoryComboBox.ValueMember = StringTable.LookupString(1125052928);
            this.categoryComboBox.DisplayMember = StringTable.LookupString(1125052944);
        }
        catch
        {
        }
    }

    private void BindRegions()
    {
        string authToken = RegistrySettings.LoadAuthToken();
        // A placeholder with id -1 and an empty name goes first, so no real region is preselected
        // until the user or ApplyTheme picks one.
        LookupQueries.RegionItem placeholder = default(LookupQueries.RegionItem);
        placeholder.regionId = -1;
        placeholder.name = string.Empty;
        global::System.Collections.Generic.List<LookupQueries.RegionItem> list = new global::System.Collections.Generic.List<LookupQueries.RegionItem>();
        list.Add(placeholder);
        list.AddRange(LookupQueries.LoadRegions(authToken));
        try
        {
            this.regionComboBox.DataSource = list;
            this.regionComboBox.ValueMember = StringTable.LookupString(1125052928);
            this.regionComboBox.DisplayMember = StringTable.LookupString(1125052944);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Same shape as BindRegions, but LoadLanguages takes no token and the display member uses a
    /// different looked-up name. ValueMember and DisplayMember are set before DataSource here, the
    /// reverse of the other two bind methods.
    /// </summary>
    private void BindLanguages()
    {
        LookupQueries.LanguageItem placeholder = default(LookupQueries.LanguageItem);
        placeholder.languageId = -1;
        placeholder.name = string.Empty;
        placeholder.nativeName = string.Empty;
        global::System.Collections.Generic.List<LookupQueries.LanguageItem> list = new global::System.Collections.Generic.List<LookupQueries.LanguageItem>();
        list.Add(placeholder);
        list.AddRange(LookupQueries.LoadLanguages());
        try
        {
            this.languageComboBox.ValueMember = StringTable.LookupString(1125052928);
            this.languageComboBox.DisplayMember = StringTable.LookupString(1125053030);
            this.languageComboBox.DataSource = list;
        }
        catch
        {
        }
    }

    /// <summary>
    /// Selecting category 99 restores the saved custom text, enables the box and focuses it;
    /// leaving 99 saves the text, then clears and disables the box. Example: pick 99, type ABC,
    /// pick another category; customCategoryText becomes ABC and the box empties, and picking 99
    /// again shows ABC.
    /// </summary>
    private void OnCategorySelectedIndexChanged(object sender, EventArgs e)
    {
        if (((LookupQueries.CategoryItem)this.categoryComboBox.SelectedItem).categoryId == 99)
        {
            this.customCategoryTextBox.Text = this.customCategoryText;
            this.customCategoryTextBox.Enabled = true;
            this.customCategoryTextBox.Focus();
        }
        else
        {
            // The Enabled test stops a switch between two non-99 categories from overwriting the
            // saved text with the empty text of the disabled box.
            if (this.customCategoryTextBox.Enabled)
            {
                this.customCategoryText = this.customCategoryTextBox.Text;
            }
            this.customCategoryTextBox.Text = string.Empty;
            this.customCategoryTextBox.Enabled = false;
        }
    }

    /// <summary>
    /// Disposes components when called with disposing true, then defers to the base class.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates every control with fixed positions and pixel fonts and wires the handlers: submit
    /// and cancel Click, two space-blocking KeyDown handlers, and the category change handler.
    /// Every text box forces upper case; MaxLength is 255 for most, 50 for designation, and 20 for
    /// custom category and postal code. Each SetChildIndex(x, 0) moves x to the front, so the last
    /// one, categoryComboBox, ends up frontmost.
    /// </summary>
    private void InitializeComponent()
    {
        global::System.ComponentModel.ComponentResourceManager componentResourceManager = new global::System.ComponentModel.ComponentResourceManager(typeof(RegistrationForm));
        this.titleLabel = new global::System.Windows.Forms.Label();
        this.firstNameLabel = new global::System.Windows.Forms.Label();
        this.firstNameTextBox = new global::System.Windows.Forms.TextBox();
        this.lastNameLabel = new global::System.Windows.Forms.Label();
        this.lastNameTextBox = new global::System.Windows.Forms.TextBox();
        this.submitButton = new HoverLabelControl();
        this.cancelButton = new HoverLabelControl();
        this.emailTextBox = new global::System.Windows.Forms.TextBox();
        this.categoryLabel = new global::System.Windows.Forms.Label();
        this.customCategoryTextBox = new global::System.Windows.Forms.TextBox();
        this.companyLabel = new global::System.Windows.Forms.Label();
        this.companyTextBox = new global::System.Windows.Forms.TextBox();
        this.firstNameMarkLabel = new global::System.Windows.Forms.Label();
        this.lastNameMarkLabel = new global::System.Windows.Forms.Label();
        this.designationLabel = new global::System.Windows.Forms.Label();
        this.designationTextBox = new global::System.Windows.Forms.TextBox();
        this.stateTextBox = new global::System.Windows.Forms.TextBox();
        this.address1TextBox = new global::System.Windows.Forms.TextBox();
        this.cityTextBox = new global::System.Windows.Forms.TextBox();
        this.address2TextBox = new global::System.Windows.Forms.TextBox();
        this.languageLabel = new global::System.Windows.Forms.Label();
        this.stateLabel = new global::System.Windows.Forms.Label();
        this.address1Label = new global::System.Windows.Forms.Label();
        this.cityLabel = new global::System.Windows.Forms.Label();
        this.address2Label = new global::System.Windows.Forms.Label();
        this.regionLabel = new global::System.Windows.Forms.Label();
        this.postalCodeLabel = new global::System.Windows.Forms.Label();
        this.postalCodeTextBox = new global::System.Windows.Forms.TextBox();
        this.emailLabel = new global::System.Windows.Forms.Label();
        this.regionComboBox = new global::System.Windows.Forms.ComboBox();
        this.languageComboBox = new global::System.Windows.Forms.ComboBox();
        this.emailMarkLabel = new global::System.Windows.Forms.Label();
        this.postalCodeMarkLabel = new global::System.Windows.Forms.Label();
        this.regionMarkLabel = new global::System.Windows.Forms.Label();
        this.languageMarkLabel = new global::System.Windows.Forms.Label();
        this.address1MarkLabel = new global::System.Windows.Forms.Label();
        this.cityMarkLabel = new global::System.Windows.Forms.Label();
        this.requiredNoteLabel = new global::System.Windows.Forms.Label();
        this.requiredNoteMarkLabel = new global::System.Windows.Forms.Label();
        this.designationMarkLabel = new global::System.Windows.Forms.Label();
        this.companyMarkLabel = new global::System.Windows.Forms.Label();
        this.categoryComboBox = new global::System.Windows.Forms.ComboBox();
        this.SuspendLayout();
        this.titleLabel.AutoSize = true;
        this.titleLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 20f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.titleLabel.Location = new global::System.Drawing.Point(59, 77);
        this.titleLabel.Name = StringTable.LookupString(1125029941);
        this.titleLabel.Size = new global::System.Drawing.Size(305, 23);
        this.titleLabel.TabIndex = 7;
        this.titleLabel.Text = StringTable.LookupString(1125053054);
        this.firstNameLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.firstNameLabel.Location = new global::System.Drawing.Point(69, 185);
        this.firstNameLabel.Name = StringTable.LookupString(1125052836);
        this.firstNameLabel.Size = new global::System.Drawing.Size(134, 16);
        this.firstNameLabel.TabIndex = 8;
        this.firstNameLabel.Text = StringTable.LookupString(1125052857);
        this.firstNameLabel.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
        this.firstNameTextBox.CharacterCasing = global::System.Windows.Forms.CharacterCasing.Upper;
        this.firstNameTextBox.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034125), 14f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.firstNameTextBox.Location = new global::System.Drawing.Point(209, 180);
        this.firstNameTextBox.MaxLength = 255;
        this.firstNameTextBox.Name = StringTable.LookupString(1125052815);
        this.firstNameTextBox.Size = new global::System.Drawing.Size(155, 23);
        this.firstNameTextBox.TabIndex = 2;
        this.lastNameLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.lastNameLabel.Location = new global::System.Drawing.Point(66, 216);
        this.lastNameLabel.Name = StringTable.LookupString(1125052899);
        this.lastNameLabel.Size = new global::System.Drawing.Size(137, 16);
        this.lastNameLabel.TabIndex = 0;
        this.lastNameLabel.Text = StringTable.LookupString(1125052914);
        this.lastNameLabel.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
        this.lastNameTextBox.CharacterCasing = global::System.Windows.Forms.CharacterCasing.Upper;
        this.lastNameTextBox.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034125), 14f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.lastNameTextBox.Location = new global::System.Drawing.Point(209, 209);
        this.lastNameTextBox.MaxLength = 255;
        this.lastNameTextBox.Name = StringTable.LookupString(1125052867);
        this.lastNameTextBox.Size = new global::System.Drawing.Size(155, 23);
        this.lastNameTextBox.TabIndex = 3;
        this.submitButton.BackColor = global::System.Drawing.Color.Transparent;
        this.submitButton.BackgroundImage = (global::System.Drawing.Image)componentResourceManager.GetObject(StringTable.LookupString(1125052881));
        this.submitButton.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
        this.submitButton.Cursor = global::System.Windows.Forms.Cursors.Hand;
        this.submitButton.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034125), 8f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.submitButton.SetTextColor(global::System.Drawing.Color.Black);
        this.submitButton.ForeColor = global::System.Drawing.Color.Black;
        this.submitButton.Location = new global::System.Drawing.Point(682, 492);
        this.submitButton.Name = StringTable.LookupString(1125053980);
        this.submitButton.Size = new global::System.Drawing.Size(75, 25);
        this.submitButton.TabIndex = 15;
        this.submitButton.TabStop = false;
        this.submitButton.SetCaption(StringTable.LookupString(1125054062));
        this.submitButton.Click += new global::System.EventHandler(this.OnSubmitClick);
        this.cancelButton.BackColor = global::System.Drawing.Color.Transparent;
        this.cancelButton.BackgroundImage = (global::System.Drawing.Image)componentResourceManager.GetObject(StringTable.LookupString(1125023779));
        this.cancelButton.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
        this.cancelButton.Cursor = global::System.Windows.Forms.Cursors.Hand;
        this.cancelButton.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034125), 8f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.cancelButton.SetTextColor(global::System.Drawing.Color.Black);
        this.cancelButton.ForeColor = global::System.Drawing.Color.Black;
        this.cancelButton.Location = new global::System.Drawing.Point(601, 492);
        this.cancelButton.Name = StringTable.LookupString(1125023805);
        this.cancelButton.Size = new global::System.Drawing.Size(75, 25);
        this.cancelButton.TabIndex = 14;
        this.cancelButton.TabStop = false;
        this.cancelButton.SetCaption(StringTable.LookupString(1125025634));
        this.cancelButton.Click += new global::System.EventHandler(this.OnCancelClick);
        this.emailTextBox.CharacterCasing = global::System.Windows.Forms.CharacterCasing.Upper;
        this.emailTextBox.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034125), 14f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.emailTextBox.Location = new global::System.Drawing.Point(209, 328);
        this.emailTextBox.MaxLength = 255;
        this.emailTextBox.Name = StringTable.LookupString(1125050255);
        this.emailTextBox.Size = new global::System.Drawing.Size(503, 23);
        this.emailTextBox.TabIndex = 7;
        this.emailTextBox.KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.OnEmailKeyDown);
        this.categoryLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.categoryLabel.Location = new global::System.Drawing.Point(72, 124);
        this.categoryLabel.Name = StringTable.LookupString(1125052723);
        this.categoryLabel.Size = new global::System.Drawing.Size(131, 16);
        this.categoryLabel.TabIndex = 9;
        this.categoryLabel.Text = StringTable.LookupString(1125052679);
        this.categoryLabel.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
        this.customCategoryTextBox.CharacterCasing = global::System.Windows.Forms.CharacterCasing.Upper;
        this.customCategoryTextBox.Enabled = false;
        this.customCategoryTextBox.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034125), 14f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.customCategoryTextBox.Location = new global::System.Drawing.Point(209, 151);
        this.customCategoryTextBox.MaxLength = 20;
        this.customCategoryTextBox.Name = StringTable.LookupString(1125052693);
        this.customCategoryTextBox.Size = new global::System.Drawing.Size(155, 23);
        this.customCategoryTextBox.TabIndex = 1;
        this.companyLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.companyLabel.Location = new global::System.Drawing.Point(66, 245);
        this.companyLabel.Name = StringTable.LookupString(1125052776);
        this.companyLabel.Size = new global::System.Drawing.Size(137, 16);
        this.companyLabel.TabIndex = 7;
        this.companyLabel.Text = StringTable.LookupString(1125052799);
        this.companyLabel.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
        this.companyTextBox.CharacterCasing = global::System.Windows.Forms.CharacterCasing.Upper;
        this.companyTextBox.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034125), 14f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.companyTextBox.Location = new global::System.Drawing.Point(209, 238);
        this.companyTextBox.MaxLength = 255;
        this.companyTextBox.Name = StringTable.LookupString(1125052744);
        this.companyTextBox.Size = new global::System.Drawing.Size(155, 23);
        this.companyTextBox.TabIndex = 4;
        this.firstNameMarkLabel.AutoSize = true;
        this.firstNameMarkLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.firstNameMarkLabel.Location = new global::System.Drawing.Point(368, 180);
        this.firstNameMarkLabel.Name = StringTable.LookupString(1125052766);
        this.firstNameMarkLabel.Size = new global::System.Drawing.Size(13, 16);
        this.firstNameMarkLabel.TabIndex = 20;
        this.firstNameMarkLabel.Text = StringTable.LookupString(1125055838);
        this.lastNameMarkLabel.AutoSize = true;
        this.lastNameMarkLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.lastNameMarkLabel.Location = new global::System.Drawing.Point(368, 209);
        this.lastNameMarkLabel.Name = StringTable.LookupString(1125052602);
        this.lastNameMarkLabel.Size = new global::System.Drawing.Size(13, 16);
        this.lastNameMarkLabel.TabIndex = 21;
        this.lastNameMarkLabel.Text = StringTable.LookupString(1125055838);
        this.designationLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.designationLabel.Location = new global::System.Drawing.Point(63, 274);
        this.designationLabel.Name = StringTable.LookupString(1125052560);
        this.designationLabel.Size = new global::System.Drawing.Size(140, 16);
        this.designationLabel.TabIndex = 23;
        this.designationLabel.Text = StringTable.LookupString(1125052645);
        this.designationLabel.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
        this.designationTextBox.CharacterCasing = global::System.Windows.Forms.CharacterCasing.Upper;
        this.designationTextBox.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034125), 14f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.designationTextBox.Location = new global::System.Drawing.Point(209, 267);
        this.designationTextBox.MaxLength = 50;
        this.designationTextBox.Name = StringTable.LookupString(1125052660);
        this.designationTextBox.Size = new global::System.Drawing.Size(155, 23);
        this.designationTextBox.TabIndex = 5;
        this.stateTextBox.CharacterCasing = global::System.Windows.Forms.CharacterCasing.Upper;
        this.stateTextBox.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034125), 14f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.stateTextBox.Location = new global::System.Drawing.Point(557, 238);
        this.stateTextBox.MaxLength = 255;
        this.stateTextBox.Name = StringTable.LookupString(1125052616);
        this.stateTextBox.Size = new global::System.Drawing.Size(155, 23);
        this.stateTextBox.TabIndex = 11;
        this.address1TextBox.CharacterCasing = global::System.Windows.Forms.CharacterCasing.Upper;
        this.address1TextBox.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034125), 14f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.address1TextBox.Location = new global::System.Drawing.Point(557, 152);
        this.address1TextBox.MaxLength = 255;
        this.address1TextBox.Name = StringTable.LookupString(1125052639);
        this.address1TextBox.Size = new global::System.Drawing.Size(155, 23);
        this.address1TextBox.TabIndex = 8;
        this.cityTextBox.CharacterCasing = global::System.Windows.Forms.CharacterCasing.Upper;
        this.cityTextBox.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034125), 14f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.cityTextBox.Location = new global::System.Drawing.Point(557, 209);
        this.cityTextBox.MaxLength = 255;
        this.cityTextBox.Name = StringTable.LookupString(1125052464);
        this.cityTextBox.Size = new global::System.Drawing.Size(155, 23);
        this.cityTextBox.TabIndex = 10;
        this.address2TextBox.CharacterCasing = global::System.Windows.Forms.CharacterCasing.Upper;
        this.address2TextBox.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034125), 14f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.address2TextBox.Location = new global::System.Drawing.Point(557, 181);
        this.address2TextBox.MaxLength = 255;
        this.address2TextBox.Name = StringTable.LookupString(1125052421);
        this.address2TextBox.Size = new global::System.Drawing.Size(155, 23);
        this.address2TextBox.TabIndex = 9;
        this.languageLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.languageLabel.Location = new global::System.Drawing.Point(411, 271);
        this.languageLabel.Name = StringTable.LookupString(1125052446);
        this.languageLabel.Size = new global::System.Drawing.Size(140, 16);
        this.languageLabel.TabIndex = 37;
        this.languageLabel.Text = StringTable.LookupString(1125052525);
        this.languageLabel.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
        this.stateLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.stateLabel.Location = new global::System.Drawing.Point(414, 240);
        this.stateLabel.Name = StringTable.LookupString(1125052542);
        this.stateLabel.Size = new global::System.Drawing.Size(137, 16);
        this.stateLabel.TabIndex = 36;
        this.stateLabel.Text = StringTable.LookupString(1125052494);
        this.stateLabel.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
        this.address1Label.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.address1Label.Location = new global::System.Drawing.Point(420, 152);
        this.address1Label.Name = StringTable.LookupString(1125052504);
        this.address1Label.Size = new global::System.Drawing.Size(131, 16);
        this.address1Label.TabIndex = 35;
        this.address1Label.Text = StringTable.LookupString(1125044146);
        this.address1Label.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
        this.cityLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.cityLabel.Location = new global::System.Drawing.Point(414, 211);
        this.cityLabel.Name = StringTable.LookupString(1125044100);
        this.cityLabel.Size = new global::System.Drawing.Size(137, 16);
        this.cityLabel.TabIndex = 34;
        this.cityLabel.Text = StringTable.LookupString(1125044122);
        this.cityLabel.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
        this.address2Label.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.address2Label.Location = new global::System.Drawing.Point(417, 181);
        this.address2Label.Name = StringTable.LookupString(1125044201);
        this.address2Label.Size = new global::System.Drawing.Size(134, 16);
        this.address2Label.TabIndex = 33;
        this.address2Label.Text = StringTable.LookupString(1125044163);
        this.address2Label.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
        this.regionLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.regionLabel.Location = new global::System.Drawing.Point(63, 303);
        this.regionLabel.Name = StringTable.LookupString(1125044181);
        this.regionLabel.Size = new global::System.Drawing.Size(140, 16);
        this.regionLabel.TabIndex = 39;
        this.regionLabel.Text = StringTable.LookupString(1125044013);
        this.regionLabel.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
        this.postalCodeLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.postalCodeLabel.Location = new global::System.Drawing.Point(411, 300);
        this.postalCodeLabel.Name = StringTable.LookupString(1125050622);
        this.postalCodeLabel.Size = new global::System.Drawing.Size(140, 16);
        this.postalCodeLabel.TabIndex = 41;
        this.postalCodeLabel.Text = StringTable.LookupString(1125050572);
        this.postalCodeLabel.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
        this.postalCodeTextBox.CharacterCasing = global::System.Windows.Forms.CharacterCasing.Upper;
        this.postalCodeTextBox.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034125), 14f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.postalCodeTextBox.Location = new global::System.Drawing.Point(557, 298);
        this.postalCodeTextBox.MaxLength = 20;
        this.postalCodeTextBox.Name = StringTable.LookupString(1125050588);
        this.postalCodeTextBox.Size = new global::System.Drawing.Size(155, 23);
        this.postalCodeTextBox.TabIndex = 13;
        this.postalCodeTextBox.KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.OnPostalCodeKeyDown);
        this.emailLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.emailLabel.Location = new global::System.Drawing.Point(63, 335);
        this.emailLabel.Name = StringTable.LookupString(1125050271);
        this.emailLabel.Size = new global::System.Drawing.Size(140, 16);
        this.emailLabel.TabIndex = 42;
        this.emailLabel.Text = StringTable.LookupString(1125050344);
        this.emailLabel.TextAlign = global::System.Drawing.ContentAlignment.TopRight;
        this.regionComboBox.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034125), 14f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.regionComboBox.FormattingEnabled = true;
        this.regionComboBox.Location = new global::System.Drawing.Point(209, 297);
        this.regionComboBox.Name = StringTable.LookupString(1125043973);
        this.regionComboBox.Size = new global::System.Drawing.Size(155, 25);
        this.regionComboBox.TabIndex = 6;
        this.languageComboBox.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034125), 14f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.languageComboBox.FormattingEnabled = true;
        this.languageComboBox.Location = new global::System.Drawing.Point(557, 267);
        this.languageComboBox.Name = StringTable.LookupString(1125044067);
        this.languageComboBox.Size = new global::System.Drawing.Size(155, 25);
        this.languageComboBox.TabIndex = 12;
        this.emailMarkLabel.AutoSize = true;
        this.emailMarkLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.emailMarkLabel.Location = new global::System.Drawing.Point(718, 328);
        this.emailMarkLabel.Name = StringTable.LookupString(1125044080);
        this.emailMarkLabel.Size = new global::System.Drawing.Size(13, 16);
        this.emailMarkLabel.TabIndex = 46;
        this.emailMarkLabel.Text = StringTable.LookupString(1125055838);
        this.postalCodeMarkLabel.AutoSize = true;
        this.postalCodeMarkLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.postalCodeMarkLabel.Location = new global::System.Drawing.Point(718, 298);
        this.postalCodeMarkLabel.Name = StringTable.LookupString(1125044040);
        this.postalCodeMarkLabel.Size = new global::System.Drawing.Size(13, 16);
        this.postalCodeMarkLabel.TabIndex = 47;
        this.postalCodeMarkLabel.Text = StringTable.LookupString(1125055838);
        this.regionMarkLabel.AutoSize = true;
        this.regionMarkLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.regionMarkLabel.Location = new global::System.Drawing.Point(368, 297);
        this.regionMarkLabel.Name = StringTable.LookupString(1125043877);
        this.regionMarkLabel.Size = new global::System.Drawing.Size(13, 16);
        this.regionMarkLabel.TabIndex = 48;
        this.regionMarkLabel.Text = StringTable.LookupString(1125055838);
        this.languageMarkLabel.AutoSize = true;
        this.languageMarkLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.languageMarkLabel.Location = new global::System.Drawing.Point(718, 267);
        this.languageMarkLabel.Name = StringTable.LookupString(1125043844);
        this.languageMarkLabel.Size = new global::System.Drawing.Size(13, 16);
        this.languageMarkLabel.TabIndex = 49;
        this.languageMarkLabel.Text = StringTable.LookupString(1125055838);
        this.address1MarkLabel.AutoSize = true;
        this.address1MarkLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.address1MarkLabel.Location = new global::System.Drawing.Point(718, 152);
        this.address1MarkLabel.Name = StringTable.LookupString(1125043938);
        this.address1MarkLabel.Size = new global::System.Drawing.Size(13, 16);
        this.address1MarkLabel.TabIndex = 50;
        this.address1MarkLabel.Text = StringTable.LookupString(1125055838);
        this.cityMarkLabel.AutoSize = true;
        this.cityMarkLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.cityMarkLabel.Location = new global::System.Drawing.Point(718, 209);
        this.cityMarkLabel.Name = StringTable.LookupString(1125043907);
        this.cityMarkLabel.Size = new global::System.Drawing.Size(13, 16);
        this.cityMarkLabel.TabIndex = 51;
        this.cityMarkLabel.Text = StringTable.LookupString(1125055838);
        this.requiredNoteLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.requiredNoteLabel.Location = new global::System.Drawing.Point(58, 492);
        this.requiredNoteLabel.Name = StringTable.LookupString(1125043928);
        this.requiredNoteLabel.Size = new global::System.Drawing.Size(444, 21);
        this.requiredNoteLabel.TabIndex = 52;
        this.requiredNoteLabel.Text = StringTable.LookupString(1125043760);
        this.requiredNoteMarkLabel.AutoSize = true;
        this.requiredNoteMarkLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.requiredNoteMarkLabel.Location = new global::System.Drawing.Point(43, 492);
        this.requiredNoteMarkLabel.Name = StringTable.LookupString(1125043733);
        this.requiredNoteMarkLabel.Size = new global::System.Drawing.Size(13, 16);
        this.requiredNoteMarkLabel.TabIndex = 53;
        this.requiredNoteMarkLabel.Text = StringTable.LookupString(1125055838);
        this.designationMarkLabel.AutoSize = true;
        this.designationMarkLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.designationMarkLabel.Location = new global::System.Drawing.Point(368, 267);
        this.designationMarkLabel.Name = StringTable.LookupString(1125043824);
        this.designationMarkLabel.Size = new global::System.Drawing.Size(13, 16);
        this.designationMarkLabel.TabIndex = 54;
        this.designationMarkLabel.Text = StringTable.LookupString(1125055838);
        this.companyMarkLabel.AutoSize = true;
        this.companyMarkLabel.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.companyMarkLabel.Location = new global::System.Drawing.Point(368, 240);
        this.companyMarkLabel.Name = StringTable.LookupString(1125043788);
        this.companyMarkLabel.Size = new global::System.Drawing.Size(13, 16);
        this.companyMarkLabel.TabIndex = 55;
        this.companyMarkLabel.Text = StringTable.LookupString(1125055838);
        this.categoryComboBox.Font = new global::System.Drawing.Font(StringTable.LookupString(1125034125), 14f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, 0);
        this.categoryComboBox.FormattingEnabled = true;
        this.categoryComboBox.Location = new global::System.Drawing.Point(209, 120);
        this.categoryComboBox.Name = StringTable.LookupString(1125043626);
        this.categoryComboBox.Size = new global::System.Drawing.Size(155, 25);
        this.categoryComboBox.TabIndex = 0;
        this.categoryComboBox.SelectedIndexChanged += new global::System.EventHandler(this.OnCategorySelectedIndexChanged);
        this.BackgroundImage = (global::System.Drawing.Image)componentResourceManager.GetObject(StringTable.LookupString(1125026507));
        this.Controls.Add(this.categoryComboBox);
        this.Controls.Add(this.companyMarkLabel);
        this.Controls.Add(this.designationMarkLabel);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.requiredNoteMarkLabel);
        this.Controls.Add(this.requiredNoteLabel);
        this.Controls.Add(this.cityMarkLabel);
        this.Controls.Add(this.address1MarkLabel);
        this.Controls.Add(this.languageMarkLabel);
        this.Controls.Add(this.regionMarkLabel);
        this.Controls.Add(this.postalCodeMarkLabel);
        this.Controls.Add(this.emailMarkLabel);
        this.Controls.Add(this.languageComboBox);
        this.Controls.Add(this.regionComboBox);
        this.Controls.Add(this.emailLabel);
        this.Controls.Add(this.postalCodeLabel);
        this.Controls.Add(this.postalCodeTextBox);
        this.Controls.Add(this.regionLabel);
        this.Controls.Add(this.languageLabel);
        this.Controls.Add(this.stateLabel);
        this.Controls.Add(this.address1Label);
        this.Controls.Add(this.cityLabel);
        this.Controls.Add(this.address2Label);
        this.Controls.Add(this.stateTextBox);
        this.Controls.Add(this.address1TextBox);
        this.Controls.Add(this.cityTextBox);
        this.Controls.Add(this.address2TextBox);
        this.Controls.Add(this.designationLabel);
        this.Controls.Add(this.designationTextBox);
        this.Controls.Add(this.lastNameMarkLabel);
        this.Controls.Add(this.firstNameMarkLabel);
        this.Controls.Add(this.companyLabel);
        this.Controls.Add(this.companyTextBox);
        this.Controls.Add(this.categoryLabel);
        this.Controls.Add(this.customCategoryTextBox);
        this.Controls.Add(this.emailTextBox);
        this.Controls.Add(this.submitButton);
        this.Controls.Add(this.lastNameLabel);
        this.Controls.Add(this.lastNameTextBox);
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.firstNameLabel);
        this.Controls.Add(this.firstNameTextBox);
        this.Name = StringTable.LookupString(1125043644);
        this.SetTitle(StringTable.LookupString(1125043601));
        base.Controls.SetChildIndex(this.firstNameTextBox, 0);
        base.Controls.SetChildIndex(this.firstNameLabel, 0);
        base.Controls.SetChildIndex(this.titleLabel, 0);
        base.Controls.SetChildIndex(this.lastNameTextBox, 0);
        base.Controls.SetChildIndex(this.lastNameLabel, 0);
        base.Controls.SetChildIndex(this.submitButton, 0);
        base.Controls.SetChildIndex(this.emailTextBox, 0);
        base.Controls.SetChildIndex(this.customCategoryTextBox, 0);
        base.Controls.SetChildIndex(this.categoryLabel, 0);
        base.Controls.SetChildIndex(this.companyTextBox, 0);
        base.Controls.SetChildIndex(this.companyLabel, 0);
        base.Controls.SetChildIndex(this.firstNameMarkLabel, 0);
        base.Controls.SetChildIndex(this.lastNameMarkLabel, 0);
        base.Controls.SetChildIndex(this.designationTextBox, 0);
        base.Controls.SetChildIndex(this.designationLabel, 0);
        base.Controls.SetChildIndex(this.address2TextBox, 0);
        base.Controls.SetChildIndex(this.cityTextBox, 0);
        base.Controls.SetChildIndex(this.address1TextBox, 0);
        base.Controls.SetChildIndex(this.stateTextBox, 0);
        base.Controls.SetChildIndex(this.address2Label, 0);
        base.Controls.SetChildIndex(this.cityLabel, 0);
        base.Controls.SetChildIndex(this.address1Label, 0);
        base.Controls.SetChildIndex(this.stateLabel, 0);
        base.Controls.SetChildIndex(this.languageLabel, 0);
        base.Controls.SetChildIndex(this.regionLabel, 0);
        base.Controls.SetChildIndex(this.postalCodeTextBox, 0);
        base.Controls.SetChildIndex(this.postalCodeLabel, 0);
        base.Controls.SetChildIndex(this.emailLabel, 0);
        base.Controls.SetChildIndex(this.regionComboBox, 0);
        base.Controls.SetChildIndex(this.languageComboBox, 0);
        base.Controls.SetChildIndex(this.emailMarkLabel, 0);
        base.Controls.SetChildIndex(this.postalCodeMarkLabel, 0);
        base.Controls.SetChildIndex(this.regionMarkLabel, 0);
        base.Controls.SetChildIndex(this.languageMarkLabel, 0);
        base.Controls.SetChildIndex(this.address1MarkLabel, 0);
        base.Controls.SetChildIndex(this.cityMarkLabel, 0);
        base.Controls.SetChildIndex(this.requiredNoteLabel, 0);
        base.Controls.SetChildIndex(this.requiredNoteMarkLabel, 0);
        base.Controls.SetChildIndex(this.cancelButton, 0);
        base.Controls.SetChildIndex(this.designationMarkLabel, 0);
        base.Controls.SetChildIndex(this.companyMarkLabel, 0);
        base.Controls.SetChildIndex(this.categoryComboBox, 0);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
