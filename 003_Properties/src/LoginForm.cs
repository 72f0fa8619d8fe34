using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

public sealed class LoginForm : BaseForm
{
	private ThumbnailReadyHandler _resultHandler;

	private bool _autoSubmit;

	private bool _userRequired;

	private IContainer components;

	private Label lblMessage;

	private Label lblServer;

	private TextBox txtServer;

	private Label lblDatabase;

	private TextBox txtDatabase;

	private HoverLabelControl btnOk;

	private HoverLabelControl btnCancel;

	private Label lblUserName;

	private TextBox txtUserName;

	private HoverLabelControl btnSelectServer;

	public LoginForm(Context context, Context nextContext, Context previousContext) : base(context, nextContext, previousContext)
	{
		this.InitializeComponent();
		this.ApplyThemes();
		this.LoadLanguage();
		this.ApplyFonts();
	}

	public LoginForm(Context context, Context nextContext, Context previousContext, bool autoSubmit) : base(context, nextContext, previousContext)
	{
		this.InitializeComponent();
		this.ApplyThemes();
		this.LoadLanguage();
		this.ApplyFonts();
		this._autoSubmit = autoSubmit;
	}

	public LoginForm(Context context, Context nextContext, Context previousContext, bool autoSubmit, bool userRequired) : base(context, nextContext, previousContext)
	{
		this.InitializeComponent();
		this.ApplyThemes();
		this.LoadLanguage();
		this.ApplyFonts();
		this._autoSubmit = autoSubmit;
		this._userRequired = userRequired;
	}

	public void AddResultHandler(ThumbnailReadyHandler handler)
	{
		ThumbnailReadyHandler resultHandler = this._resultHandler;
		ThumbnailReadyHandler value = null;
		do
		{
			value = resultHandler;
			ThumbnailReadyHandler newValue = (ThumbnailReadyHandler)Delegate.Combine(value, handler);
			resultHandler = Interlocked.CompareExchange<ThumbnailReadyHandler>(ref this._resultHandler, newValue, value);
		}
		while ((object)resultHandler != (object)value);
	}

	public void RemoveResultHandler(ThumbnailReadyHandler handler)
	{
		ThumbnailReadyHandler resultHandler = this._resultHandler;
		ThumbnailReadyHandler value = null;
		do
		{
			value = resultHandler;
			ThumbnailReadyHandler newValue = (ThumbnailReadyHandler)Delegate.Remove(value, handler);
			resultHandler = Interlocked.CompareExchange<ThumbnailReadyHandler>(ref this._resultHandler, newValue, value);
		}
		while ((object)resultHandler != (object)value);
	}

	private void ApplyThemes()
	{
		this.ApplyBaseTheme();
		this.btnCancel.BackgroundImage = LocalizedResources.GetButtonImage();
		this.btnCancel.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
		this.btnOk.BackgroundImage = LocalizedResources.GetButtonImage();
		this.btnOk.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
		this.lblUserName.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
		this.lblMessage.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
		this.lblServer.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
		this.lblDatabase.ForeColor = Color.FromName(LocalizedResources.GetLabelColor());
		this.btnSelectServer.BackgroundImage = LocalizedResources.GetButtonImage();
		this.btnSelectServer.SetTextColor(Color.FromName(LocalizedResources.GetButtonTextColor()));
	}

	private void LoadLanguage()
	{
		this.lblMessage.Text = Localizer.Localize(StringTable.LookupString(1125053337), MainForm.resourceManager, MainForm.cultureInfo);
		this.lblServer.Text = Localizer.Localize(StringTable.LookupString(1125045171), MainForm.resourceManager, MainForm.cultureInfo);
		this.lblDatabase.Text = Localizer.Localize(StringTable.LookupString(1125053564), MainForm.resourceManager, MainForm.cultureInfo);
		this.btnOk.SetCaption(Localizer.Localize(StringTable.LookupString(1125054381), MainForm.resourceManager, MainForm.cultureInfo));
		this.btnCancel.SetCaption(Localizer.Localize(StringTable.LookupString(1125026167), MainForm.resourceManager, MainForm.cultureInfo));
		this.lblUserName.Text = Localizer.Localize(StringTable.LookupString(1125053529), MainForm.resourceManager, MainForm.cultureInfo);
		this.SetTitle(Localizer.Localize(StringTable.LookupString(1125045132), MainForm.resourceManager, MainForm.cultureInfo));
		this.btnSelectServer.SetCaption(Localizer.Localize(StringTable.LookupString(1125051227), MainForm.resourceManager, MainForm.cultureInfo));
	}

	private void ApplyFonts()
	{
		this.lblMessage.Font = LocalizedResources.GetMessageFont();
		this.lblServer.Font = LocalizedResources.GetLabelFont();
		this.lblDatabase.Font = LocalizedResources.GetLabelFont();
		this.lblUserName.Font = LocalizedResources.GetLabelFont();
		this.btnOk.SetTextFont(LocalizedResources.GetButtonFont());
		this.btnCancel.SetTextFont(LocalizedResources.GetButtonFont());
		this.btnSelectServer.SetTextFont(LocalizedResources.GetButtonFont());
	}

	public override void OnLoad()
	{
		base.OnLoad();
		if (this._autoSubmit)
		{
			if (!RegistrySettings.IsShowHints())
			{
				this.RaiseNavigate(Context.Home);
				return;
			}
			if (this.LoadStoredSettings(this._userRequired))
			{
				this.RaiseCompleted();
				return;
			}
			if (this.GetNextContext() == Context.StartupLogin)
			{
				this.RaiseNavigate(Context.Startup);
				return;
			}
			this.RaiseNavigate(Context.MainMenu);
			return;
		}
		if (this._userRequired)
		{
			this.btnCancel.Enabled = false;
		}
		this.LoadSettings();
	}

	public override void RaiseCompleted()
	{
		try
		{
			if (this._resultHandler != null)
			{
				this._resultHandler(this, new LoginResult(this.GetCurrentContext(), this.GetNextContext(), this.txtServer.Text, this.txtDatabase.Text, this.txtUserName.Text));
			}
		}
		catch
		{
		}
	}

	public override void RaiseFailed()
	{
		try
		{
			if (this._resultHandler != null)
			{
				this._resultHandler(this, new LoginResult(this.GetCurrentContext(), this.GetPreviousContext(), string.Empty, string.Empty, this.txtUserName.Text));
			}
		}
		catch
		{
		}
	}

	public override void RaiseNavigate(Context context)
	{
		try
		{
			if (this._resultHandler != null)
			{
				this._resultHandler(this, new LoginResult(this.GetCurrentContext(), context, string.Empty, string.Empty, string.Empty));
			}
		}
		catch
		{
		}
	}

	private void btnOk_Click(object sender, EventArgs e)
	{
		if (this.txtServer.Text.Length == 0 || this.txtDatabase.Text.Length == 0)
		{
			var mwb = new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125045220), MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize(StringTable.LookupString(1125045195), MainForm.resourceManager, MainForm.cultureInfo), MessageBoxButtons.OK);
			mwb.ShowDialog();
			return;
		}
		if (this.txtServer.Text.Length < 7)
		{
			var mwb = new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125045035), MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize(StringTable.LookupString(1125045003), MainForm.resourceManager, MainForm.cultureInfo), MessageBoxButtons.OK);
			mwb.ShowDialog();
			return;
		}
		if (this.txtUserName.Text.Length < 5)
		{
			var mwb = new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125053529), MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize(StringTable.LookupString(1125053207), MainForm.resourceManager, MainForm.cultureInfo), MessageBoxButtons.OK);
			mwb.ShowDialog();
			return;
		}
		if (!this.txtUserName.Text.Contains(StringTable.LookupString(1125050922)) || !this.txtUserName.Text.Contains(StringTable.LookupString(1125033602)))
		{
			var mwb = new MessageDialog(this.Parent, Localizer.Localize(StringTable.LookupString(1125053529), MainForm.resourceManager, MainForm.cultureInfo), Localizer.Localize(StringTable.LookupString(1125053303), MainForm.resourceManager, MainForm.cultureInfo), MessageBoxButtons.OK);
			mwb.ShowDialog();
			return;
		}
		this.SaveSettings();
		this.RaiseCompleted();
	}

	private void btnCancel_Click(object sender, EventArgs e)
	{
		this.RaiseFailed();
	}

	private void LoadSettings()
	{
		this.txtServer.Text = RegistrySettings.LoadServerName();
		this.txtDatabase.Text = RegistrySettings.LoadDatabaseName();
		this.txtUserName.Text = RegistrySettings.LoadUserName();
	}

	private void SaveSettings()
	{
		RegistrySettings.SaveServerName(this.txtServer.Text);
		RegistrySettings.SaveDatabaseName(this.txtDatabase.Text);
		RegistrySettings.SaveUserName(this.txtUserName.Text);
		RegistrySettings.SetShowHints(true);
	}

	private bool LoadStoredSettings(bool userRequired)
	{
		this.txtServer.Text = RegistrySettings.LoadServerName();
		this.txtDatabase.Text = RegistrySettings.LoadDatabaseName();
		this.txtUserName.Text = RegistrySettings.LoadUserName();
		if (this.txtServer.Text.Length < 7 || this.txtDatabase.Text.Length == 0)
		{
			return false;
		}
		if (userRequired && this.txtUserName.Text.Length < 5)
		{
			return false;
		}
		return true;
	}

	private void txtDatabase_KeyDown(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Space)
		{
			e.SuppressKeyPress = true;
		}
	}

	private void txtUserName_KeyDown(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Space)
		{
			e.SuppressKeyPress = true;
		}
	}

	private void btnSelectServer_Click(object sender, EventArgs e)
	{
		this.RaiseNavigate(Context.ServerList);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (this.components != null))
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(LoginForm));
		this.lblMessage = new Label();
		this.lblServer = new Label();
		this.txtServer = new TextBox();
		this.lblDatabase = new Label();
		this.txtDatabase = new TextBox();
		this.btnOk = new HoverLabelControl();
		this.btnCancel = new HoverLabelControl();
		this.lblUserName = new Label();
		this.txtUserName = new TextBox();
		this.btnSelectServer = new HoverLabelControl();
		base.SuspendLayout();
		this.lblMessage.AutoSize = true;
		this.lblMessage.Font = new Font(StringTable.LookupString(1125034428), 20f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.lblMessage.Location = new Point(39, 121);
		this.lblMessage.Name = StringTable.LookupString(1125029941);
		this.lblMessage.Size = new Size(305, 23);
		this.lblMessage.TabIndex = 7;
		this.lblMessage.Text = StringTable.LookupString(1125053054);
		this.lblServer.AutoSize = true;
		this.lblServer.Font = new Font(StringTable.LookupString(1125034428), 14f, FontStyle.Bold, GraphicsUnit.Pixel, 0);
		this.lblServer.Location = new Point(84, 163);
		this.lblServer.Name = StringTable.LookupString(1125050543);
		this.lblServer.Size = new Size(160, 16);
		this.lblServer.TabIndex = 3;
		this.lblServer.Text = StringTable.LookupString(1125050498);
		this.txtServer.Font = new Font(StringTable.LookupString(1125034125), 14f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.txtServer.Location = new Point(247, 160);
		this.txtServer.MaxLength = 10;
		this.txtServer.Name = StringTable.LookupString(1125050527);
		this.txtServer.Size = new Size(155, 23);
		this.txtServer.TabIndex = 0;
		this.lblDatabase.AutoSize = true;
		this.lblDatabase.Font = new Font(StringTable.LookupString(1125034428), 14f, FontStyle.Bold, GraphicsUnit.Pixel, 0);
		this.lblDatabase.Location = new Point(84, 204);
		this.lblDatabase.Name = StringTable.LookupString(1125050622);
		this.lblDatabase.Size = new Size(78, 16);
		this.lblDatabase.TabIndex = 5;
		this.lblDatabase.Text = StringTable.LookupString(1125050572);
		this.txtDatabase.CharacterCasing = CharacterCasing.Upper;
		this.txtDatabase.Font = new Font(StringTable.LookupString(1125034125), 14f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.txtDatabase.Location = new Point(247, 199);
		this.txtDatabase.MaxLength = 7;
		this.txtDatabase.Name = StringTable.LookupString(1125050588);
		this.txtDatabase.Size = new Size(155, 23);
		this.txtDatabase.TabIndex = 1;
		this.txtDatabase.KeyDown += new KeyEventHandler(this.txtDatabase_KeyDown);
		this.btnOk.BackColor = Color.Transparent;
		this.btnOk.BackgroundImage = (Image)resources.GetObject(StringTable.LookupString(1125052881));
		this.btnOk.BackgroundImageLayout = ImageLayout.Stretch;
		this.btnOk.Cursor = Cursors.Hand;
		this.btnOk.Font = new Font(StringTable.LookupString(1125034125), 8f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.btnOk.SetTextColor(Color.White);
		this.btnOk.ForeColor = Color.White;
		this.btnOk.Location = new Point(682, 492);
		this.btnOk.Name = StringTable.LookupString(1125053980);
		this.btnOk.Size = new Size(75, 25);
		this.btnOk.TabIndex = 3;
		this.btnOk.SetCaption(StringTable.LookupString(1125054062));
		this.btnOk.Click += new EventHandler(this.btnOk_Click);
		this.btnCancel.BackColor = Color.Transparent;
		this.btnCancel.BackgroundImage = (Image)resources.GetObject(StringTable.LookupString(1125023779));
		this.btnCancel.BackgroundImageLayout = ImageLayout.Stretch;
		this.btnCancel.Cursor = Cursors.Hand;
		this.btnCancel.Font = new Font(StringTable.LookupString(1125034125), 8f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.btnCancel.SetTextColor(Color.White);
		this.btnCancel.ForeColor = Color.White;
		this.btnCancel.Location = new Point(601, 492);
		this.btnCancel.Name = StringTable.LookupString(1125023805);
		this.btnCancel.Size = new Size(75, 25);
		this.btnCancel.TabIndex = 4;
		this.btnCancel.SetCaption(StringTable.LookupString(1125025634));
		this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
		this.lblUserName.AutoSize = true;
		this.lblUserName.Font = new Font(StringTable.LookupString(1125034428), 14f, FontStyle.Bold, GraphicsUnit.Pixel, 0);
		this.lblUserName.Location = new Point(84, 243);
		this.lblUserName.Name = StringTable.LookupString(1125050271);
		this.lblUserName.Size = new Size(49, 16);
		this.lblUserName.TabIndex = 13;
		this.lblUserName.Text = StringTable.LookupString(1125050344);
		this.txtUserName.Font = new Font(StringTable.LookupString(1125034125), 14f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.txtUserName.Location = new Point(247, 238);
		this.txtUserName.MaxLength = 255;
		this.txtUserName.Name = StringTable.LookupString(1125050255);
		this.txtUserName.Size = new Size(429, 23);
		this.txtUserName.TabIndex = 2;
		this.txtUserName.KeyDown += new KeyEventHandler(this.txtUserName_KeyDown);
		this.btnSelectServer.BackColor = Color.Transparent;
		this.btnSelectServer.BackgroundImage = (Image)resources.GetObject(StringTable.LookupString(1125049979));
		this.btnSelectServer.BackgroundImageLayout = ImageLayout.Stretch;
		this.btnSelectServer.Cursor = Cursors.Hand;
		this.btnSelectServer.Font = new Font(StringTable.LookupString(1125034125), 8f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
		this.btnSelectServer.SetTextColor(Color.White);
		this.btnSelectServer.ForeColor = Color.White;
		this.btnSelectServer.Location = new Point(434, 160);
		this.btnSelectServer.Name = StringTable.LookupString(1125049763);
		this.btnSelectServer.Size = new Size(125, 25);
		this.btnSelectServer.TabIndex = 32;
		this.btnSelectServer.SetCaption(StringTable.LookupString(1125049787));
		this.btnSelectServer.Click += new EventHandler(this.btnSelectServer_Click);
		this.BackgroundImage = (Image)resources.GetObject(StringTable.LookupString(1125026507));
		this.Controls.Add(this.btnSelectServer);
		this.Controls.Add(this.lblUserName);
		this.Controls.Add(this.txtUserName);
		this.Controls.Add(this.btnCancel);
		this.Controls.Add(this.btnOk);
		this.Controls.Add(this.lblDatabase);
		this.Controls.Add(this.txtDatabase);
		this.Controls.Add(this.lblMessage);
		this.Controls.Add(this.lblServer);
		this.Controls.Add(this.txtServer);
		this.Name = StringTable.LookupString(1125045093);
		this.SetTitle(StringTable.LookupString(1125045062));
		this.Controls.SetChildIndex(this.txtServer, 0);
		this.Controls.SetChildIndex(this.lblServer, 0);
		this.Controls.SetChildIndex(this.lblMessage, 0);
		this.Controls.SetChildIndex(this.txtDatabase, 0);
		this.Controls.SetChildIndex(this.lblDatabase, 0);
		this.Controls.SetChildIndex(this.btnOk, 0);
		this.Controls.SetChildIndex(this.btnCancel, 0);
		this.Controls.SetChildIndex(this.txtUserName, 0);
		this.Controls.SetChildIndex(this.lblUserName, 0);
		this.Controls.SetChildIndex(this.btnSelectServer, 0);
		base.ResumeLayout(false);
		base.PerformLayout();
	}
}
