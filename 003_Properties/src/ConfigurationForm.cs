using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SPiComms;

/// <summary>
/// The configuration the upgrade screens apply to the connected device, as the synchronisation
/// brought it: the items (those the device lacks at their version are updated), the files to copy
/// or remove and the groups to activate. When it brought a firmware image, the user chooses here
/// whether it is installed; the choice is kept on the firmware frame the upgrade screens are given.
/// The device's own items are listed on the item list screen.
/// </summary>
public sealed class ConfigurationForm : BaseForm
{
	private Frame firmware;

	private System.ComponentModel.IContainer components;
	private Label deviceLabel;
	private ListView configurationList;
	private ColumnHeader nameColumn;
	private ColumnHeader detailColumn;
	private ColumnHeader actionColumn;
	private CheckBox firmwareCheckBox;
	private HoverLabelControl nextButton;
	private HoverLabelControl backButton;
	private HoverLabelControl itemsButton;

	public ConfigurationForm(Context current, Context next, Context previous, RecordHeader[] itemsToUpdate, RecordHeader[] items, ProfileSettings[] settings, Frame firmware, SessionState transmitter, ref MemoryManagement memory, string deviceName, uint serialNumber, string projectName, string siteName, StatusInfo[] groups, int deviceModel, string deviceDescription) : base(current, next, previous)
	{
		InitializeComponent();
		ApplySkin();
		ApplyLanguage();
		ApplyFonts();
		this.firmware = firmware;
		deviceLabel.Text = deviceName + "  " + serialNumber.ToString();
		ListItems(itemsToUpdate ?? new RecordHeader[0], items ?? new RecordHeader[0]);
		ListFiles(settings ?? new ProfileSettings[0]);
		ListGroups(groups ?? new StatusInfo[0]);
		// Only a firmware image the synchronisation brought can be installed.
		if (this.firmware != null && this.firmware.Payload != null && this.firmware.Payload.Length != 0)
		{
			firmwareCheckBox.Text = Localizer.Localize(Localizer.Localize("Install firmware {0}", MainForm.resourceManager, MainForm.cultureInfo), "{0}", this.firmware.MajorVersion.ToString() + "." + this.firmware.MinorVersion.ToString());
			firmwareCheckBox.Checked = this.firmware.IsEnabled();
			firmwareCheckBox.Visible = true;
		}
	}

	private void ApplySkin()
	{
		ApplyBaseTheme();
		foreach (HoverLabelControl button in new HoverLabelControl[] { nextButton, backButton, itemsButton })
		{
			button.BackgroundImage = LocalizedResources.GetButtonImage();
			button.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
		}
		deviceLabel.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
		firmwareCheckBox.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
	}

	private void ApplyLanguage()
	{
		SetTitle(Localizer.Localize("Configuration", MainForm.resourceManager, MainForm.cultureInfo));
		nameColumn.Text = Localizer.Localize("Item", MainForm.resourceManager, MainForm.cultureInfo);
		detailColumn.Text = Localizer.Localize("Version", MainForm.resourceManager, MainForm.cultureInfo);
		actionColumn.Text = Localizer.Localize("Action", MainForm.resourceManager, MainForm.cultureInfo);
		nextButton.SetCaption(Localizer.Localize("NEXT", MainForm.resourceManager, MainForm.cultureInfo));
		// The cancel caption of the login and code screens.
		backButton.SetCaption(Localizer.Localize(StringTable.LookupString(1125026167), MainForm.resourceManager, MainForm.cultureInfo));
		itemsButton.SetCaption(Localizer.Localize("Items on the device", MainForm.resourceManager, MainForm.cultureInfo));
	}

	private void ApplyFonts()
	{
		deviceLabel.Font = LocalizedResources.GetMessageFont();
		configurationList.Font = LocalizedResources.GetFont05();
		firmwareCheckBox.Font = LocalizedResources.GetFont05();
		foreach (HoverLabelControl button in new HoverLabelControl[] { nextButton, backButton, itemsButton })
		{
			button.SetTextFont(LocalizedResources.GetButtonFont());
		}
	}

	private void ListItems(RecordHeader[] toUpdate, RecordHeader[] items)
	{
		foreach (RecordHeader item in items)
		{
			bool update = Array.Exists(toUpdate, x => x.Name == item.Name && x.Major == item.Major && x.Minor == item.Minor);
			AddRow(item.Name + "  " + item.Path, item.Major.ToString() + "." + item.Minor.ToString(), update ? "Update" : "Up to date");
		}
	}

	private void ListFiles(ProfileSettings[] files)
	{
		// The upgrade removes a read-only entry from the device instead of writing it.
		foreach (ProfileSettings file in files)
		{
			AddRow(file.FilePath(), file.Created().ToShortDateString(), file.IsReadOnly() ? "Remove" : "Copy");
		}
	}

	private void ListGroups(StatusInfo[] groups)
	{
		// A group's number is carried in its GroupNumber.
		foreach (StatusInfo group in groups)
		{
			AddRow(group.GroupName, group.GroupNumber.ToString(), "Activate");
		}
	}

	private void AddRow(string name, string detail, string action)
	{
		configurationList.Items.Add(new ListViewItem(new string[] { name, detail, Localizer.Localize(action, MainForm.resourceManager, MainForm.cultureInfo) }));
	}

	private void firmwareCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		firmware.IsEnabled(firmwareCheckBox.Checked);
	}

	private void nextButton_Click(object sender, EventArgs e)
	{
		RaiseCompleted();
	}

	private void backButton_Click(object sender, EventArgs e)
	{
		RaiseFailed();
	}

	private void itemsButton_Click(object sender, EventArgs e)
	{
		RaiseNavigate(Context.ItemList);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		deviceLabel = new Label();
		configurationList = new ListView();
		nameColumn = new ColumnHeader();
		detailColumn = new ColumnHeader();
		actionColumn = new ColumnHeader();
		firmwareCheckBox = new CheckBox();
		nextButton = new HoverLabelControl();
		backButton = new HoverLabelControl();
		itemsButton = new HoverLabelControl();
		SuspendLayout();
		deviceLabel.BackColor = Color.Transparent;
		deviceLabel.Location = new Point(43, 65);
		deviceLabel.Name = "deviceLabel";
		deviceLabel.Size = new Size(714, 25);
		deviceLabel.TabIndex = 2;
		nameColumn.Width = 400;
		detailColumn.Width = 150;
		actionColumn.Width = 150;
		configurationList.Columns.AddRange(new ColumnHeader[] { nameColumn, detailColumn, actionColumn });
		configurationList.FullRowSelect = true;
		configurationList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
		configurationList.Location = new Point(43, 95);
		configurationList.Name = "configurationList";
		configurationList.Size = new Size(714, 350);
		configurationList.TabIndex = 3;
		configurationList.View = View.Details;
		firmwareCheckBox.BackColor = Color.Transparent;
		firmwareCheckBox.Location = new Point(43, 455);
		firmwareCheckBox.Name = "firmwareCheckBox";
		firmwareCheckBox.Size = new Size(714, 25);
		firmwareCheckBox.TabIndex = 4;
		firmwareCheckBox.Visible = false;
		firmwareCheckBox.CheckedChanged += new EventHandler(firmwareCheckBox_CheckedChanged);
		itemsButton.BackColor = Color.Transparent;
		itemsButton.BackgroundImageLayout = ImageLayout.Stretch;
		itemsButton.Cursor = Cursors.Hand;
		itemsButton.Location = new Point(43, 492);
		itemsButton.Name = "itemsButton";
		itemsButton.Size = new Size(150, 25);
		itemsButton.TabIndex = 5;
		itemsButton.Click += new EventHandler(itemsButton_Click);
		backButton.BackColor = Color.Transparent;
		backButton.BackgroundImageLayout = ImageLayout.Stretch;
		backButton.Cursor = Cursors.Hand;
		backButton.Location = new Point(601, 492);
		backButton.Name = "backButton";
		backButton.Size = new Size(75, 25);
		backButton.TabIndex = 6;
		backButton.Click += new EventHandler(backButton_Click);
		nextButton.BackColor = Color.Transparent;
		nextButton.BackgroundImageLayout = ImageLayout.Stretch;
		nextButton.Cursor = Cursors.Hand;
		nextButton.Location = new Point(682, 492);
		nextButton.Name = "nextButton";
		nextButton.Size = new Size(75, 25);
		nextButton.TabIndex = 7;
		nextButton.Click += new EventHandler(nextButton_Click);
		Controls.Add(deviceLabel);
		Controls.Add(configurationList);
		Controls.Add(firmwareCheckBox);
		Controls.Add(itemsButton);
		Controls.Add(backButton);
		Controls.Add(nextButton);
		Name = "ConfigurationForm";
		Controls.SetChildIndex(deviceLabel, 0);
		Controls.SetChildIndex(configurationList, 0);
		Controls.SetChildIndex(firmwareCheckBox, 0);
		Controls.SetChildIndex(itemsButton, 0);
		Controls.SetChildIndex(backButton, 0);
		Controls.SetChildIndex(nextButton, 0);
		ResumeLayout(false);
		PerformLayout();
	}
}
