/*
 * Shows a read-only grid of rows from a gzip archive that is downloaded per server and token,
 * decompressed into a hidden file under the user's application data folder, and reread on every
 * filter change. Initialise starts a one-shot timer whose tick runs LoadData, which restores saved
 * column widths, picks the server, downloads and extracts the archive, then calls ReloadData.
 * ReloadData parses the file line by line, keeps the rows that pass IsRowVisible, and rebuilds the
 * three filter lists from the distinct values shown. Filter and reset events call it again,
 * guarded by isReloading, and Dispose deletes the temporary file.
 */
#pragma warning disable

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Windows.Forms;

public sealed class CachedDataForm : BaseForm
{
    /// <summary>
    /// Set by OnFilterChanged and OnResetButtonClick and cleared at the end of ReloadData,
    /// including its early return; while true, OnFilterChanged ignores the selection events raised
    /// as the combo boxes are cleared, refilled or reset.
    /// </summary>
    private bool isReloading;
    /// <summary>
    /// Grid cursor saved by BeginWait and restored by EndWait; the two must run in pairs or the
    /// wait cursor stays.
    /// </summary>
    private Cursor savedCursor;
    private Label statusLabel;
    /// <summary>
    /// Distinct values already added to each filter combo, used for the Contains checks in
    /// ReloadData and cleared on every reload together with the combo items.
    /// </summary>
    private List<string> firstColumnValues = new List<string>();
    private List<string> thirdColumnValues = new List<string>();
    private List<string> secondColumnValues = new List<string>();
    private DataGridViewTextBoxColumn column1;
    private DataGridViewTextBoxColumn column2;
    private DataGridViewTextBoxColumn column3;
    private DataGridViewTextBoxColumn column4;
    private DataGridViewTextBoxColumn column5;
    private DataGridViewTextBoxColumn column6;
    private DataGridViewTextBoxColumn column7;
    private DataGridViewTextBoxColumn column8;
    private DataGridViewTextBoxColumn column9;
    private DataGridViewTextBoxColumn column10;
    private DataGridViewTextBoxColumn column11;
    private DataGridViewTextBoxColumn column12;
    /// <summary>
    /// Last chosen value of each filter, kept across reloads: index 0 holds the first combo, index
    /// 1 the third combo and index 2 the second, matching the raw fields they are compared with in
    /// IsRowVisible. A null entry means no filter.
    /// </summary>
    private string[] selectedFilters = new string[10];
    /// <summary>
    /// True until the first successful extraction; BeginWait turns the status panel gray only after
    /// that.
    /// </summary>
    private bool isFirstLoad = true;
    /// <summary>
    /// Decompressed data file, written by ExtractArchive, read by ReloadData and deleted in
    /// Dispose.
    /// </summary>
    private string tempFilePath = string.Concat(Application.UserAppDataPath, StringTable.LookupString(1125026328));
    private string serverName = LocalizedResources.GetString16();
    /// <summary>
    /// Part of the archive name and passed to the downloader; read from the registry in the
    /// constructor and replaced in LoadData when the server selector is active.
    /// </summary>
    private string serverCode;
    /// <summary>
    /// Text of the leading entry of each filter combo; a filter equal to it lets every row through.
    /// </summary>
    private string allItemsText = StringTable.LookupString(1125026414);
    private IContainer components;
    private HoverLabelControl backButton;
    private ComboBox firstFilterComboBox;
    private ComboBox thirdFilterComboBox;
    private ComboBox secondFilterComboBox;
    private System.Windows.Forms.Timer loadTimer;
    private DataGridView dataGrid;
    private ProgressBar progressBar;
    private Panel statusPanel;
    private Label firstFilterLabel;
    private Label secondFilterLabel;
    private Label thirdFilterLabel;
    private ComboBox serverComboBox;
    private Label serverLabel;
    private HoverLabelControl resetButton;

    /// <summary>
    /// Styling and texts are applied after InitializeComponent because they overwrite the values it
    /// sets on the controls it creates.
    /// </summary>
    public CachedDataForm(Context current, Context next, Context previous) : base(current, next, previous)
    {
        InitializeComponent();
        ApplyColors();
        ApplyTexts();
        ApplyFonts();

        serverName = RegistrySettings.LoadMachineName();
        serverCode = RegistrySettings.LoadHostAddress();

        // The server selector is shown only under this setting; LoadData checks the same condition
        // before taking the server from the combo.
        if (LocalizedResources.GetString07() == StringTable.LookupString(1125026426))
        {
            serverLabel.Visible = true;
            serverComboBox.Visible = true;
            // Detaching the handler around the Text assignment keeps the initial server name from
            // raising OnServerChanged, which would start a load before Initialise.
            serverComboBox.SelectedValueChanged -= new EventHandler(OnServerChanged);
            serverComboBox.Text = serverName;
            serverComboBox.SelectedValueChanged += new EventHandler(OnServerChanged);
        }
    }

    private void ApplyTexts()
    {
        firstFilterLabel.Text = Localizer.Localize(StringTable.LookupString(1125026381), MainForm.resourceManager, MainForm.cultureInfo);
        statusLabel.Text = Localizer.Localize(StringTable.LookupString(1125026224), MainForm.resourceManager, MainForm.cultureInfo);
        secondFilterLabel.Text = Localizer.Localize(StringTable.LookupString(1125026192), MainForm.resourceManager, MainForm.cultureInfo);
        thirdFilterLabel.Text = Localizer.Localize(StringTable.LookupString(1125026290), MainForm.resourceManager, MainForm.cultureInfo);
        serverLabel.Text = Localizer.Localize(StringTable.LookupString(1125026253), MainForm.resourceManager, MainForm.cultureInfo);
        SetTitle(Localizer.Localize(StringTable.LookupString(1125026093), MainForm.resourceManager, MainForm.cultureInfo));
        resetButton.SetCaption(Localizer.Localize(StringTable.LookupString(1125026063), MainForm.resourceManager, MainForm.cultureInfo));
        backButton.SetCaption(Localizer.Localize(StringTable.LookupString(1125026167), MainForm.resourceManager, MainForm.cultureInfo));
        // The first three headers reuse the filter label texts, since grid columns 0 to 2 hold the
        // values the three filters choose from.
        column1.HeaderText = Localizer.Localize(StringTable.LookupString(1125026381), MainForm.resourceManager, MainForm.cultureInfo);
        column2.HeaderText = Localizer.Localize(StringTable.LookupString(1125026192), MainForm.resourceManager, MainForm.cultureInfo);
        column3.HeaderText = Localizer.Localize(StringTable.LookupString(1125026290), MainForm.resourceManager, MainForm.cultureInfo);
        column4.HeaderText = Localizer.Localize(StringTable.LookupString(1125026118), MainForm.resourceManager, MainForm.cultureInfo);
        column5.HeaderText = Localizer.Localize(StringTable.LookupString(1125025958), MainForm.resourceManager, MainForm.cultureInfo);
        column6.HeaderText = Localizer.Localize(StringTable.LookupString(1125025921), MainForm.resourceManager, MainForm.cultureInfo);
        column7.HeaderText = Localizer.Localize(StringTable.LookupString(1125026022), MainForm.resourceManager, MainForm.cultureInfo);
        column8.HeaderText = Localizer.Localize(StringTable.LookupString(1125025985), MainForm.resourceManager, MainForm.cultureInfo);
        column9.HeaderText = Localizer.Localize(StringTable.LookupString(1125025830), MainForm.resourceManager, MainForm.cultureInfo);
        column10.HeaderText = Localizer.Localize(StringTable.LookupString(1125025799), MainForm.resourceManager, MainForm.cultureInfo);
        column11.HeaderText = Localizer.Localize(StringTable.LookupString(1125025888), MainForm.resourceManager, MainForm.cultureInfo);
        column12.HeaderText = Localizer.Localize(StringTable.LookupString(1125025857), MainForm.resourceManager, MainForm.cultureInfo);
        // The localized caption is wrapped between two fixed strings. ReloadData adds this value
        // as the first item of each filter, and IsRowVisible and OnFilterChanged compare against
        // it, so it must be set before any reload.
        allItemsText = StringTable.LookupString(1125025697) + Localizer.Localize(StringTable.LookupString(1125025705), MainForm.resourceManager, MainForm.cultureInfo) +
            StringTable.LookupString(1125025669);
        thirdFilterComboBox.Text = allItemsText;
        secondFilterComboBox.Text = allItemsText;
        firstFilterComboBox.Text = allItemsText;
    }

    private void ApplyColors()
    {
        ApplyBaseTheme();
        resetButton.BackgroundImage = LocalizedResources.GetButtonImage();
        resetButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
        backButton.BackgroundImage = LocalizedResources.GetButtonImage();
        backButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
        firstFilterLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
        secondFilterLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
        serverLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
        statusLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
        thirdFilterLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
    }

    private void ApplyFonts()
    {
        resetButton.SetTextFont(LocalizedResources.GetButtonFont());
        backButton.SetTextFont(LocalizedResources.GetButtonFont());
        firstFilterLabel.Font = LocalizedResources.GetLabelFont();
        secondFilterLabel.Font = LocalizedResources.GetLabelFont();
        serverLabel.Font = LocalizedResources.GetLabelFont();
        statusLabel.Font = LocalizedResources.GetLabelFont();
        thirdFilterLabel.Font = LocalizedResources.GetLabelFont();
    }

    /// <summary>
    /// Sets the next context before raising completion, so the target is in place when completion
    /// is signalled.
    /// </summary>
    private void ChangeContext(Context context)
    {
        SetNextContext(context);
        RaiseCompleted();
    }

    protected override void Dispose(bool disposing)
    {
        // Any failure to delete the file is ignored so that disposal still goes on.
        try
        {
            File.Delete(tempFilePath);
        }
        catch
        {
        }

        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Replaces the 20-pixel header style from InitializeComponent with an 11-pixel one, then
    /// enables the 200 ms load timer; loading starts on its first tick, not here.
    /// </summary>
    public override void Initialise()
    {
        base.Initialise();
        DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
        dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle.BackColor = SystemColors.Control;
        dataGridViewCellStyle.Font = new Font(StringTable.LookupString(1125034125), 11f, FontStyle.Regular,
            GraphicsUnit.Pixel, 0);
        dataGridViewCellStyle.ForeColor = Color.Black;
        dataGridViewCellStyle.SelectionBackColor = SystemColors.Highlight;
        dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
        dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
        dataGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
        loadTimer.Enabled = true;
    }

    /// <summary>
    /// Runs on the first timer tick and on every server change; exceptions are not caught here but
    /// by those two callers, which show the failure text.
    /// </summary>
    private void LoadData()
    {
        string authToken;
        // Widths saved by OnColumnWidthChanged are restored per column index, with the designer
        // width as the default; the change handler is attached only afterwards, so restoring does
        // not write the values back.
        foreach (DataGridViewColumn dataGridViewColumn in dataGrid.Columns)
        {
            dataGridViewColumn.Width = RegistrySettings.LoadIndexedValue(dataGridViewColumn.Index, dataGridViewColumn.Width);
        }

        dataGrid.ColumnWidthChanged += new DataGridViewColumnEventHandler(OnColumnWidthChanged);
        // These two columns stay hidden; ReloadData fills them from raw fields 13 and 14.
        column10.Visible = false;
        column11.Visible = false;
        if (LocalizedResources.GetString07() == StringTable.LookupString(1125026426))
        {
            serverName = serverComboBox.Text;
            serverCode = DeviceCommands.GetProtocolCode(serverName)
                .ToString();
        }

        authToken = RegistrySettings.LoadAuthToken();
        {
            // The archive name joins the application key, protocol code, token, a fixed part and
            // the version key, so each server and token gets its own file.
            string fileName = MainForm.appTitleKey + serverCode + authToken + StringTable.LookupString(1125033602) + MainForm.appVersionKey;
            FileDownloader.DownloadFile(fileName, serverCode, authToken);
            {
                var loaded = false;
                // isFirstLoad is cleared once extraction succeeds, even if the reload then fails;
                // any failure shows the failure text and hides the progress bar.
                if (ExtractArchive(fileName, serverCode, authToken))
                {
                    if (ReloadData())
                    {
                        loaded = true;
                    }

                    isFirstLoad = false;
                }

                if (!loaded)
                {
                    statusLabel.Text = Localizer.Localize(StringTable.LookupString(1125025677), MainForm.resourceManager, MainForm.cultureInfo);
                    progressBar.Visible = false;
                }
            }
        }
    }

    private void OnLoadTimerTick(object sender, EventArgs e)
    {
        // Disabling first makes the load run once, from the message loop after Initialise has
        // returned.
        loadTimer.Enabled = false;
        try
        {
            LoadData();
        }
        catch
        {
            statusLabel.Text = Localizer.Localize(StringTable.LookupString(1125025677), MainForm.resourceManager, MainForm.cultureInfo);
            progressBar.Visible = false;
        }
    }

    /// <summary>
    /// Locks the filters and shows the status panel while the file is reread; EndWait undoes each
    /// step and also reveals the grid, which starts hidden and is hidden again by ShowLoadingPanel.
    /// </summary>
    private void BeginWait()
    {
        savedCursor = dataGrid.Cursor;
        dataGrid.Cursor = Cursors.WaitCursor;
        firstFilterComboBox.Enabled = false;
        secondFilterComboBox.Enabled = false;
        thirdFilterComboBox.Enabled = false;
        statusLabel.Text = Localizer.Localize(StringTable.LookupString(1125025776), MainForm.resourceManager, MainForm.cultureInfo);
        statusLabel.Visible = true;
        if (!isFirstLoad)
        {
            statusPanel.BackColor = Color.Gray;
        }

        statusPanel.Visible = true;
        progressBar.Visible = true;
    }

    private void EndWait()
    {
        statusPanel.Visible = false;
        statusLabel.Visible = false;
        progressBar.Visible = false;
        dataGrid.Visible = true;
        firstFilterComboBox.Enabled = true;
        secondFilterComboBox.Enabled = true;
        thirdFilterComboBox.Enabled = true;
        dataGrid.Cursor = savedCursor;
    }

    /// <summary>
    /// Returns false only when the data file cannot be opened; otherwise rebuilds the grid rows and
    /// filter lists from the whole file and returns true.
    /// </summary>
    private bool ReloadData()
    {
        BeginWait();
        StreamReader streamReader;
        try
        {
            streamReader = new StreamReader(tempFilePath);
        }
        catch (Exception)
        {
            isReloading = false;
            EndWait();
            return false;
        }

        string line = streamReader.ReadLine();
        dataGrid.Rows.Clear();
        // Selections are saved before the items are cleared, because clearing drops SelectedItem;
        // a combo with nothing selected keeps its earlier saved value.
        if (firstFilterComboBox.SelectedItem != null)
        {
            selectedFilters[0] = firstFilterComboBox.SelectedItem.ToString();
        }

        if (thirdFilterComboBox.SelectedItem != null)
        {
            selectedFilters[1] = thirdFilterComboBox.SelectedItem.ToString();
        }

        if (secondFilterComboBox.SelectedItem != null)
        {
            selectedFilters[2] = secondFilterComboBox.SelectedItem.ToString();
        }

        firstFilterComboBox.Items.Clear();
        firstFilterComboBox.Items.Add(allItemsText);
        thirdFilterComboBox.Items.Clear();
        thirdFilterComboBox.Items.Add(allItemsText);
        secondFilterComboBox.Items.Clear();
        secondFilterComboBox.Items.Add(allItemsText);
        firstColumnValues.Clear();
        thirdColumnValues.Clear();
        secondColumnValues.Clear();
        // Every line is uppercased before splitting, so grid values, filter items and saved
        // filters are all uppercase.
        line = line.ToUpper();
        for (;;)
        {
            // DoEvents on each line lets the marquee bar and form repaint during long files; it
            // can also dispatch user events mid-loop, which isReloading keeps from starting a
            // nested reload.
            Application.DoEvents();
            string[] fields = line.Split(',');
            if (IsRowVisible(line))
            {
                // Raw fields 13 to 15 are copied into positions 9 to 11, so a kept line needs at
                // least 16 fields. Fields 1 and 2 are swapped: raw A,B,C shows as A,C,B, so grid
                // column 1 holds raw field 2 (second combo, saved index 2) and grid column 2 holds
                // raw field 1 (third combo, saved index 1).
                fields[9] = fields[13];
                fields[10] = fields[14];
                fields[11] = fields[15];
                string field1 = fields[1];
                fields[1] = fields[2];
                fields[2] = field1;
                dataGrid.Rows.Add(fields);
                // Each new value in grid columns 0 to 2 is added once to the matching combo, the
                // list mirroring the items for the duplicate check.
                if (!firstColumnValues.Contains(dataGrid.Rows[dataGrid.Rows.Count - 1].Cells[0].Value.ToString()))
                {
                    firstColumnValues.Add(dataGrid.Rows[dataGrid.Rows.Count - 1].Cells[0].Value.ToString());
                    firstFilterComboBox.Items.Add(dataGrid.Rows[dataGrid.Rows.Count - 1].Cells[0].Value.ToString());
                }

                if (!secondColumnValues.Contains(dataGrid.Rows[dataGrid.Rows.Count - 1].Cells[1].Value.ToString()))
                {
                    secondColumnValues.Add(dataGrid.Rows[dataGrid.Rows.Count - 1].Cells[1].Value.ToString());
                    secondFilterComboBox.Items.Add(dataGrid.Rows[dataGrid.Rows.Count - 1].Cells[1].Value.ToString());
                }

                if (!thirdColumnValues.Contains(dataGrid.Rows[dataGrid.Rows.Count - 1].Cells[2].Value.ToString()))
                {
                    thirdColumnValues.Add(dataGrid.Rows[dataGrid.Rows.Count - 1].Cells[2].Value.ToString());
                    thirdFilterComboBox.Items.Add(dataGrid.Rows[dataGrid.Rows.Count - 1].Cells[2].Value.ToString());
                }
            }

            line = streamReader.ReadLine();
            if (line != null)
            {
                line = line.ToUpper();
            }
            else
            {
                break;
            }
        }

        // Sorting is switched on after filling, and the leading entry is sorted with the values.
        firstFilterComboBox.Sorted = true;
        secondFilterComboBox.Sorted = true;
        thirdFilterComboBox.Sorted = true;
        if (selectedFilters[0] != null)
        {
            firstFilterComboBox.Text = selectedFilters[0];
        }

        if (selectedFilters[1] != null)
        {
            thirdFilterComboBox.Text = selectedFilters[1];
        }

        if (selectedFilters[2] != null)
        {
            secondFilterComboBox.Text = selectedFilters[2];
        }

        // Cleared only after the whole file has been read, so OnFilterChanged stays inactive for
        // the entire reload.
        isReloading = false;
        streamReader.Close();
        streamReader.Dispose();
        EndWait();
        return true;
    }

    /// <summary>
    /// After reloading, a column whose filter names one value is hidden, since every shown row
    /// holds that same value there; choosing the leading entry shows it again.
    /// </summary>
    private void OnFilterChanged(object sender, EventArgs e)
    {
        if (!isReloading)
        {
            isReloading = true;
            ReloadData();
            if (firstFilterComboBox.Text != allItemsText)
            {
                dataGrid.Columns[0].Visible = false;
            }
            else
            {
                dataGrid.Columns[0].Visible = true;
            }

            if (secondFilterComboBox.Text != allItemsText)
            {
                dataGrid.Columns[1].Visible = false;
            }
            else
            {
                dataGrid.Columns[1].Visible = true;
            }

            if (thirdFilterComboBox.Text != allItemsText)
            {
                dataGrid.Columns[2].Visible = false;
            }
            else
            {
                dataGrid.Columns[2].Visible = true;
            }
        }
    }

    /// <summary>
    /// Works on the raw, unswapped line. Field 9 must equal one of three fixed values or the row is
    /// dropped whatever the filters; each filter then rejects the line when it is set, differs from
    /// its field and is not allItemsText. Example: with saved filters {X, null, allItemsText}, a
    /// line whose field 0 is Y is dropped, while X passes.
    /// </summary>
    private bool IsRowVisible(string line)
    {
        var result = true;
        string[] fields = line.Split(',');
        var field9Matches = false;
        if (fields[9].ToUpper() == StringTable.LookupString(1125025751) || fields[9].ToUpper() == StringTable.LookupString(1125025570))
        {
            field9Matches = true;
        }

        if (fields[9].ToUpper() == StringTable.LookupString(1125025576))
        {
            field9Matches = true;
        }

        if (field9Matches)
        {
            if (selectedFilters[0] != null && fields[0] != selectedFilters[0] &&
                selectedFilters[0] != allItemsText)
            {
                result = false;
            }

            if (selectedFilters[1] != null && fields[1] != selectedFilters[1] &&
                selectedFilters[1] != allItemsText)
            {
                result = false;
            }

            if (selectedFilters[2] != null && fields[2] != selectedFilters[2] &&
                selectedFilters[2] != allItemsText)
            {
                result = false;
            }
        }
        else
        {
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Returns false when the archive cannot be opened or decompression fails; on the retry after a
    /// download, errors other than a missing file are not caught here and reach LoadData's callers.
    /// </summary>
    private bool ExtractArchive(string archiveName, string protocolCode, string authToken)
    {
        FileStream outputStream;
        FileStream archiveStream;
        GZipStream gZipStream;
        long totalBytes = 0;
        archiveStream = null;
        outputStream = null;
        gZipStream = null;
        try
        {
            archiveStream = new FileStream(Application.UserAppDataPath + StringTable.LookupString(1125033658) + archiveName,
                FileMode.Open);
        }
        catch (FileNotFoundException)
        {
            FileDownloader.DownloadFile(archiveName, protocolCode, authToken);
            try
            {
                archiveStream = new FileStream(Application.UserAppDataPath + StringTable.LookupString(1125033658) + archiveName,
                    FileMode.Open);
            }
            catch (FileNotFoundException)
            {
                if (archiveStream != null)
                {
                    archiveStream.Dispose();
                }

                return false;
            }
        }
        catch (Exception)
        {
            if (archiveStream != null)
            {
                archiveStream.Dispose();
            }

            return false;
        }

        try
        {
            // Output is capped at 100 times the compressed size: a 40,000-byte archive may expand
            // to 4,000,000 bytes, and the read that passes that total throws, which the catch
            // turns into false.
            long limit = archiveStream.Length * 100L;
            byte[] buffer = new byte[4096];
            // The earlier output was marked hidden, and Windows refuses FileMode.Create on an
            // existing hidden file, so it is deleted first.
            if (File.Exists(tempFilePath))
            {
                File.Delete(tempFilePath);
            }

            outputStream = new FileStream(tempFilePath, FileMode.Create);
            gZipStream = new GZipStream(archiveStream, CompressionMode.Decompress);
            for (;;)
            {
                int bytesRead = gZipStream.Read(buffer, 0, buffer.Length);
                if (bytesRead == 0)
                {
                    break;
                }

                totalBytes += bytesRead;
                if (totalBytes > limit)
                {
                    throw new InvalidDataException();
                }

                outputStream.Write(buffer, 0, bytesRead);
            }

            // Streams are closed here only on success; the catch below disposes whichever of them
            // were opened.
            File.SetAttributes(tempFilePath, FileAttributes.Hidden);
            gZipStream.Close();
            gZipStream.Dispose();
            archiveStream.Close();
            archiveStream.Dispose();
            outputStream.Close();
            outputStream.Dispose();
        }
        catch (Exception)
        {
            if (gZipStream != null)
            {
                gZipStream.Dispose();
            }

            if (archiveStream != null)
            {
                archiveStream.Dispose();
            }

            if (outputStream != null)
            {
                outputStream.Dispose();
            }

            return false;
        }

        return true;
    }

    private void OnBackButtonClick(object sender, EventArgs e)
    {
        // Back ends the form through RaiseFailed without setting a next context.
        RaiseFailed();
    }

    private void OnColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
    {
        // Saved under the column index, the same key LoadData reads on load.
        RegistrySettings.SaveIndexedValue(e.Column.Index, e.Column.Width);
    }

    private void OnServerChanged(object sender, EventArgs e)
    {
        // Hides the grid and shows the panel, then reloads synchronously for the chosen server;
        // errors show the same failure text as the timer path.
        ShowLoadingPanel();
        try
        {
            LoadData();
        }
        catch
        {
            statusLabel.Text = Localizer.Localize(StringTable.LookupString(1125025677), MainForm.resourceManager, MainForm.cultureInfo);
            progressBar.Visible = false;
        }
    }

    private void ShowLoadingPanel()
    {
        // Unlike BeginWait, this hides the grid and leaves the filters and cursor untouched.
        dataGrid.Visible = false;
        statusPanel.Visible = true;
        statusLabel.Visible = true;
        progressBar.Visible = true;
    }

    private void OnFormLoad(object sender, EventArgs e)
    {
    }

    private void OnResetButtonClick(object sender, EventArgs e)
    {
        // Acts only when some filter is off its leading entry. isReloading is held while the three
        // texts are reset so their events do not each reload; one OnFilterChanged call then
        // reloads and shows all three columns again.
        if (firstFilterComboBox.Text != allItemsText || secondFilterComboBox.Text != allItemsText || thirdFilterComboBox.Text != allItemsText)
        {
            isReloading = true;
            thirdFilterComboBox.Text = allItemsText;
            secondFilterComboBox.Text = allItemsText;
            firstFilterComboBox.Text = allItemsText;
            isReloading = false;
            OnFilterChanged(this, null);
        }
    }

    /// <summary>
    /// Creates and lays out every control: twelve read-only grid columns, three filter combos wired
    /// to OnFilterChanged, the hidden server selector and label, the status panel with a marquee
    /// bar, and the 200 ms load timer. The grid starts hidden until EndWait shows it. Each child is
    /// moved to index 0 in turn, so resetButton, moved last, ends up in front.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(CachedDataForm));
        backButton = new HoverLabelControl();
        dataGrid = new DataGridView();
        column1 = new DataGridViewTextBoxColumn();
        column2 = new DataGridViewTextBoxColumn();
        column3 = new DataGridViewTextBoxColumn();
        column4 = new DataGridViewTextBoxColumn();
        column5 = new DataGridViewTextBoxColumn();
        column6 = new DataGridViewTextBoxColumn();
        column7 = new DataGridViewTextBoxColumn();
        column8 = new DataGridViewTextBoxColumn();
        column9 = new DataGridViewTextBoxColumn();
        column10 = new DataGridViewTextBoxColumn();
        column11 = new DataGridViewTextBoxColumn();
        column12 = new DataGridViewTextBoxColumn();
        firstFilterComboBox = new ComboBox();
        thirdFilterComboBox = new ComboBox();
        secondFilterComboBox = new ComboBox();
        loadTimer = new System.Windows.Forms.Timer(components);
        statusLabel = new Label();
        progressBar = new ProgressBar();
        statusPanel = new Panel();
        firstFilterLabel = new Label();
        secondFilterLabel = new Label();
        thirdFilterLabel = new Label();
        serverComboBox = new ComboBox();
        serverLabel = new Label();
        resetButton = new HoverLabelControl();
        ((ISupportInitialize)dataGrid)
            .BeginInit();
        statusPanel.SuspendLayout();
        SuspendLayout();
        backButton.BackColor = Color.Transparent;
        backButton.BackgroundImage = (Image)resources.GetObject(StringTable.LookupString(1125025590));
        backButton.BackgroundImageLayout = ImageLayout.Stretch;
        backButton.Cursor = Cursors.Hand;
        backButton.Font = new Font(StringTable.LookupString(1125034125), 8f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        backButton.SetTextColor(Color.Black);
        backButton.ForeColor = Color.Black;
        backButton.Location = new Point(682, 492);
        backButton.Name = StringTable.LookupString(1125025552);
        backButton.Size = new Size(75, 25);
        backButton.TabIndex = 10;
        backButton.SetCaption(StringTable.LookupString(1125025634));
        backButton.Click += new EventHandler(OnBackButtonClick);
        dataGrid.AllowUserToAddRows = false;
        dataGrid.AllowUserToDeleteRows = false;
        dataGrid.AllowUserToResizeRows = false;
        dataGrid.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
        DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
        dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle.BackColor = SystemColors.Control;
        dataGridViewCellStyle.Font = new Font(StringTable.LookupString(1125034125), 20f, FontStyle.Regular,
            GraphicsUnit.Pixel, 0);
        dataGridViewCellStyle.ForeColor = Color.Black;
        dataGridViewCellStyle.SelectionBackColor = SystemColors.Highlight;
        dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
        dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
        dataGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
        dataGrid.Columns.AddRange(column1, column2, column3, column4, column5, column6, column7, column8, column9, column10, column11, column12);
        dataGrid.EnableHeadersVisualStyles = false;
        dataGrid.Location = new Point(12, 115);
        dataGrid.Name = StringTable.LookupString(1125025647);
        dataGrid.ReadOnly = true;
        DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
        dataGridViewCellStyle2.Font = new Font(StringTable.LookupString(1125034125), 20f, FontStyle.Regular,
            GraphicsUnit.Pixel, 0);
        dataGridViewCellStyle2.ForeColor = Color.Black;
        dataGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
        dataGrid.RowHeadersVisible = false;
        dataGrid.RowTemplate.DefaultCellStyle.Font = new Font(StringTable.LookupString(1125034125), 11f, FontStyle.Regular,
            GraphicsUnit.Pixel, 0);
        dataGrid.RowTemplate.DefaultCellStyle.ForeColor = Color.Black;
        dataGrid.Size = new Size(772, 371);
        dataGrid.TabIndex = 0;
        dataGrid.Visible = false;
        DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
        dataGridViewCellStyle3.Font = new Font(StringTable.LookupString(1125034125), 11f, FontStyle.Regular,
            GraphicsUnit.Pixel, 0);
        dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
        column1.DefaultCellStyle = dataGridViewCellStyle3;
        column1.HeaderText = StringTable.LookupString(1125025660);
        column1.Name = StringTable.LookupString(1125025617);
        column1.ReadOnly = true;
        column2.HeaderText = StringTable.LookupString(1125025449);
        column2.Name = StringTable.LookupString(1125025461);
        column2.ReadOnly = true;
        column3.HeaderText = StringTable.LookupString(1125025412);
        column3.Name = StringTable.LookupString(1125025425);
        column3.ReadOnly = true;
        column4.HeaderText = StringTable.LookupString(1125025505);
        column4.Name = StringTable.LookupString(1125025523);
        column4.ReadOnly = true;
        column4.Width = 140;
        column5.HeaderText = StringTable.LookupString(1125025472);
        column5.Name = StringTable.LookupString(1125025485);
        column5.ReadOnly = true;
        column5.Width = 40;
        column6.HeaderText = StringTable.LookupString(1125025501);
        column6.Name = StringTable.LookupString(1125025331);
        column6.ReadOnly = true;
        column6.Width = 70;
        column7.HeaderText = StringTable.LookupString(1125025285);
        column7.Name = StringTable.LookupString(1125025298);
        column7.ReadOnly = true;
        column7.Width = 80;
        column8.HeaderText = StringTable.LookupString(1125025378);
        column8.Name = StringTable.LookupString(1125025392);
        column8.ReadOnly = true;
        column9.HeaderText = StringTable.LookupString(1125025354);
        column9.Name = StringTable.LookupString(1125025365);
        column9.ReadOnly = true;
        column10.HeaderText = StringTable.LookupString(1125025195);
        column10.Name = StringTable.LookupString(1125025205);
        column10.ReadOnly = true;
        column10.Width = 80;
        column11.HeaderText = StringTable.LookupString(1125025163);
        column11.Name = StringTable.LookupString(1125025173);
        column11.ReadOnly = true;
        column11.Width = 80;
        column12.HeaderText = StringTable.LookupString(1125025259);
        column12.Name = StringTable.LookupString(1125025269);
        column12.ReadOnly = true;
        column12.Width = 60;
        firstFilterComboBox.Font = new Font(StringTable.LookupString(1125034125), 11f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        firstFilterComboBox.FormattingEnabled = true;
        firstFilterComboBox.Location = new Point(14, 88);
        firstFilterComboBox.Name = StringTable.LookupString(1125025226);
        firstFilterComboBox.Size = new Size(157, 21);
        firstFilterComboBox.TabIndex = 4;
        firstFilterComboBox.Text = StringTable.LookupString(1125026414);
        firstFilterComboBox.SelectedIndexChanged += new EventHandler(OnFilterChanged);
        thirdFilterComboBox.Font = new Font(StringTable.LookupString(1125034125), 11f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        thirdFilterComboBox.FormattingEnabled = true;
        thirdFilterComboBox.Location = new Point(330, 88);
        thirdFilterComboBox.Name = StringTable.LookupString(1125025245);
        thirdFilterComboBox.Size = new Size(164, 21);
        thirdFilterComboBox.TabIndex = 5;
        thirdFilterComboBox.Text = StringTable.LookupString(1125026414);
        thirdFilterComboBox.SelectedIndexChanged += new EventHandler(OnFilterChanged);
        secondFilterComboBox.Font = new Font(StringTable.LookupString(1125034125), 11f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        secondFilterComboBox.FormattingEnabled = true;
        secondFilterComboBox.Location = new Point(177, 88);
        secondFilterComboBox.Name = StringTable.LookupString(1125025064);
        secondFilterComboBox.Size = new Size(147, 21);
        secondFilterComboBox.TabIndex = 6;
        secondFilterComboBox.Text = StringTable.LookupString(1125026414);
        secondFilterComboBox.SelectedIndexChanged += new EventHandler(OnFilterChanged);
        loadTimer.Interval = 200;
        loadTimer.Tick += new EventHandler(OnLoadTimerTick);
        statusLabel.AutoSize = true;
        statusLabel.Font = new Font(StringTable.LookupString(1125034428), 20f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        statusLabel.Location = new Point(18, 21);
        statusLabel.Name = StringTable.LookupString(1125025082);
        statusLabel.Size = new Size(254, 23);
        statusLabel.TabIndex = 12;
        statusLabel.Text = StringTable.LookupString(1125025034);
        progressBar.Location = new Point(22, 48);
        progressBar.Name = StringTable.LookupString(1125025135);
        progressBar.Size = new Size(557, 23);
        progressBar.Style = ProgressBarStyle.Marquee;
        progressBar.TabIndex = 11;
        statusPanel.Controls.Add(statusLabel);
        statusPanel.Controls.Add(progressBar);
        statusPanel.Location = new Point(100, 230);
        statusPanel.Name = StringTable.LookupString(1125025149);
        statusPanel.Size = new Size(608, 97);
        statusPanel.TabIndex = 13;
        firstFilterLabel.AutoSize = true;
        firstFilterLabel.Font = new Font(StringTable.LookupString(1125034125), 14f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        firstFilterLabel.Location = new Point(14, 69);
        firstFilterLabel.Name = StringTable.LookupString(1125025101);
        firstFilterLabel.Size = new Size(92, 17);
        firstFilterLabel.TabIndex = 14;
        firstFilterLabel.Text = StringTable.LookupString(1125025660);
        secondFilterLabel.AutoSize = true;
        secondFilterLabel.Font = new Font(StringTable.LookupString(1125034125), 14f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        secondFilterLabel.Location = new Point(174, 69);
        secondFilterLabel.Name = StringTable.LookupString(1125024935);
        secondFilterLabel.Size = new Size(46, 17);
        secondFilterLabel.TabIndex = 15;
        secondFilterLabel.Text = StringTable.LookupString(1125025449);
        thirdFilterLabel.AutoSize = true;
        thirdFilterLabel.Font = new Font(StringTable.LookupString(1125034125), 14f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        thirdFilterLabel.Location = new Point(332, 68);
        thirdFilterLabel.Name = StringTable.LookupString(1125024944);
        thirdFilterLabel.Size = new Size(40, 17);
        thirdFilterLabel.TabIndex = 16;
        thirdFilterLabel.Text = StringTable.LookupString(1125025412);
        serverComboBox.Font = new Font(StringTable.LookupString(1125034125), 11f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        serverComboBox.FormattingEnabled = true;
        serverComboBox.Items.AddRange(new object[] { StringTable.LookupString(1125038411), StringTable.LookupString(1125038216),
            StringTable.LookupString(1125038237) });
        serverComboBox.Location = new Point(500, 88);
        serverComboBox.Name = StringTable.LookupString(1125024898);
        serverComboBox.Size = new Size(142, 21);
        serverComboBox.TabIndex = 17;
        serverComboBox.Visible = false;
        serverComboBox.SelectedValueChanged += new EventHandler(OnServerChanged);
        serverLabel.AutoSize = true;
        serverLabel.Font = new Font(StringTable.LookupString(1125034125), 14f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        serverLabel.Location = new Point(497, 68);
        serverLabel.Name = StringTable.LookupString(1125024914);
        serverLabel.Size = new Size(61, 17);
        serverLabel.TabIndex = 18;
        serverLabel.Text = StringTable.LookupString(1125024993);
        serverLabel.Visible = false;
        resetButton.BackColor = Color.Transparent;
        resetButton.BackgroundImage = (Image)resources.GetObject(StringTable.LookupString(1125025010));
        resetButton.BackgroundImageLayout = ImageLayout.Stretch;
        resetButton.Cursor = Cursors.Hand;
        resetButton.Font = new Font(StringTable.LookupString(1125034125), 8f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        resetButton.SetTextColor(Color.Black);
        resetButton.ForeColor = Color.Black;
        resetButton.Location = new Point(652, 84);
        resetButton.Name = StringTable.LookupString(1125024985);
        resetButton.Size = new Size(132, 25);
        resetButton.TabIndex = 19;
        resetButton.SetCaption(StringTable.LookupString(1125024816));
        resetButton.Click += new EventHandler(OnResetButtonClick);
        BackgroundImage = LocalizedResources.GetImage11();
        Controls.Add(resetButton);
        Controls.Add(serverLabel);
        Controls.Add(serverComboBox);
        Controls.Add(thirdFilterLabel);
        Controls.Add(secondFilterLabel);
        Controls.Add(firstFilterLabel);
        Controls.Add(statusPanel);
        Controls.Add(backButton);
        Controls.Add(secondFilterComboBox);
        Controls.Add(dataGrid);
        Controls.Add(thirdFilterComboBox);
        Controls.Add(firstFilterComboBox);
        Name = StringTable.LookupString(1125024777);
        SetTitle(StringTable.LookupString(1125024867));
        Load += new EventHandler(OnFormLoad);
        Controls.SetChildIndex(firstFilterComboBox, 0);
        Controls.SetChildIndex(thirdFilterComboBox, 0);
        Controls.SetChildIndex(dataGrid, 0);
        Controls.SetChildIndex(secondFilterComboBox, 0);
        Controls.SetChildIndex(backButton, 0);
        Controls.SetChildIndex(statusPanel, 0);
        Controls.SetChildIndex(firstFilterLabel, 0);
        Controls.SetChildIndex(secondFilterLabel, 0);
        Controls.SetChildIndex(thirdFilterLabel, 0);
        Controls.SetChildIndex(serverComboBox, 0);
        Controls.SetChildIndex(serverLabel, 0);
        Controls.SetChildIndex(resetButton, 0);
        ((ISupportInitialize)dataGrid)
            .EndInit();
        statusPanel.ResumeLayout(false);
        statusPanel.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
