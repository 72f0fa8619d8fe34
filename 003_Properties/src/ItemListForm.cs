using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Lists the items it is given (the items read from the device at connect): name, where each is
/// kept and its version. OK goes back to the configuration.
/// </summary>
public sealed class ItemListForm : BaseForm
{
	private System.ComponentModel.IContainer components;
	private ListView itemList;
	private ColumnHeader nameColumn;
	private ColumnHeader pathColumn;
	private ColumnHeader versionColumn;
	private HoverLabelControl okButton;

	public ItemListForm(Context current, Context next, Context previous, RecordHeader[] items) : base(current, next, previous)
	{
		InitializeComponent();
		ApplySkin();
		ApplyLanguage();
		ApplyFonts();
		if (items != null)
		{
			foreach (RecordHeader item in items)
			{
				itemList.Items.Add(new ListViewItem(new string[] { item.Name, item.Path, item.Major.ToString() + "." + item.Minor.ToString() }));
			}
		}
	}

	private void ApplySkin()
	{
		ApplyBaseTheme();
		okButton.BackgroundImage = LocalizedResources.GetButtonImage();
		okButton.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
	}

	private void ApplyLanguage()
	{
		SetTitle(Localizer.Localize("Items on the device", MainForm.resourceManager, MainForm.cultureInfo));
		nameColumn.Text = Localizer.Localize("Item", MainForm.resourceManager, MainForm.cultureInfo);
		pathColumn.Text = Localizer.Localize("Kept as", MainForm.resourceManager, MainForm.cultureInfo);
		versionColumn.Text = Localizer.Localize("Version", MainForm.resourceManager, MainForm.cultureInfo);
		okButton.SetCaption(Localizer.Localize("OK", MainForm.resourceManager, MainForm.cultureInfo));
	}

	private void ApplyFonts()
	{
		itemList.Font = LocalizedResources.GetFont05();
		okButton.SetTextFont(LocalizedResources.GetButtonFont());
	}

	private void okButton_Click(object sender, EventArgs e)
	{
		RaiseCompleted();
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
		itemList = new ListView();
		nameColumn = new ColumnHeader();
		pathColumn = new ColumnHeader();
		versionColumn = new ColumnHeader();
		okButton = new HoverLabelControl();
		SuspendLayout();
		nameColumn.Width = 300;
		pathColumn.Width = 280;
		versionColumn.Width = 120;
		itemList.Columns.AddRange(new ColumnHeader[] { nameColumn, pathColumn, versionColumn });
		itemList.FullRowSelect = true;
		itemList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
		itemList.Location = new Point(43, 95);
		itemList.Name = "itemList";
		itemList.Size = new Size(714, 380);
		itemList.TabIndex = 2;
		itemList.View = View.Details;
		okButton.BackColor = Color.Transparent;
		okButton.BackgroundImageLayout = ImageLayout.Stretch;
		okButton.Cursor = Cursors.Hand;
		okButton.Location = new Point(682, 492);
		okButton.Name = "okButton";
		okButton.Size = new Size(75, 25);
		okButton.TabIndex = 3;
		okButton.Click += new EventHandler(okButton_Click);
		Controls.Add(itemList);
		Controls.Add(okButton);
		Name = "ItemListForm";
		Controls.SetChildIndex(itemList, 0);
		Controls.SetChildIndex(okButton, 0);
		ResumeLayout(false);
		PerformLayout();
	}
}
