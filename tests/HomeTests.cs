using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// The start of the program, the home screen's entries, the menu of the other tasks, closing, and
/// the options and settings screens, as MainForm joins them.
/// </summary>
public class HomeTests
{
	/// <summary>
	/// Runs the program's Main until its main window is shown, and returns the screen it showed
	/// first. The window is then closed without the exit question (as after an update).
	/// </summary>
	private static Type StartAndShowFirstScreen()
	{
		Type first = null;
		// Windows other tests left open are not the one Main shows.
		MainForm[] before = Application.OpenForms.OfType<MainForm>().ToArray();
		Timer timer = new Timer();
		timer.Interval = 100;
		timer.Tick += delegate
		{
			MainForm main = Application.OpenForms.OfType<MainForm>().FirstOrDefault(f => f.Visible && !before.Contains(f));
			if (main != null)
			{
				timer.Stop();
				first = Harness.Current(main).GetType();
				MainForm.exitCode = 1;
				main.Close();
			}
		};
		timer.Start();
		try
		{
			typeof(MainForm).Assembly.EntryPoint.Invoke(null, null);
		}
		finally
		{
			timer.Dispose();
			MainForm.exitCode = 0;
		}
		return first;
	}

	private static BaseForm ClickAndGetScreen(MainForm form, BaseForm screen, string control)
	{
		Harness.Click(screen, control);
		return Harness.Current(form);
	}

	[Fact]
	public void TheProgramStartsOnTheChangeLogUntilItIsAcknowledgedAndThenAtHome()
	{
		Harness.NewDevice("serial=123456", "model=15");
		Harness.Call(Harness.NewMainForm(), "switchip", false);
		Assert.Equal(typeof(LicenseViewForm), StartAndShowFirstScreen());

		MainForm form = Harness.NewMainForm();
		Harness.Click(Harness.Current(form), "nextButton");
		Assert.Equal(typeof(StatusForm), StartAndShowFirstScreen());
	}

	[Fact]
	public void AtTheStartYesToTheQuestionAboutAPortInUseResetsItSoTheNextStartDoesNotAsk()
	{
		Harness.NewDevice("serial=123456", "model=15", "port_in_use=1");
		using (Dialogs dialogs = new Dialogs(DialogResult.Yes))
		{
			Harness.NewMainForm();
			Harness.NewMainForm();
			Assert.Equal(new[] { "1125027143" }, dialogs.Titles);
		}
	}

	[Fact]
	public void EachHomeEntryOpensTheScreenItsCaptionNames()
	{
		MainForm form = Harness.NewMainForm();
		var entries = new[]
		{
			Tuple.Create("lbl_tt_custom_action_1", Context.UpdateCheck, typeof(UpdateCheckForm)),
			Tuple.Create("lbl_tt_custom_action_2", Context.SetupMessage, typeof(MessageForm)),
			Tuple.Create("lbl_action_4", Context.UpgradeRestore, typeof(NoticeForm)),
			Tuple.Create("lbl_custom_action_5", Context.UpdateBrowser, typeof(BrowserForm3)),
			Tuple.Create("lbl_custom_action_6", Context.Menu, typeof(MenuForm)),
			Tuple.Create("lbl_custom_action_7", Context.CachedData, typeof(CachedDataForm)),
		};
		foreach (var entry in entries)
		{
			BaseForm screen = ClickAndGetScreen(form, Harness.Draw(form, Context.Home), entry.Item1);
			Assert.IsType(entry.Item3, screen);
			Assert.Equal(entry.Item2, screen.GetCurrentContext());
		}
	}

	[Fact]
	public void ClosingTheProgramAsksFirstAndNoKeepsTheWindowAtHome()
	{
		MainForm form = Harness.NewMainForm();
		BaseForm home = Harness.Draw(form, Context.Home);
		using (Dialogs dialogs = new Dialogs(DialogResult.No))
		{
			Harness.Click(home, "lbl_tt_custom_action_3");
			Assert.Equal(new[] { "1125026881" }, dialogs.Titles);
		}
		Assert.False(form.IsDisposed);
		Assert.IsType<StatusForm>(Harness.Current(form));

		using (Dialogs dialogs = new Dialogs(DialogResult.Yes))
		{
			Harness.Click(Harness.Current(form), "lbl_tt_custom_action_3");
			Assert.Equal(new[] { "1125026881" }, dialogs.Titles);
		}
		Assert.True(form.IsDisposed);
	}

	[Fact]
	public void AScreenThatSaysTheProgramWillCloseClosesTheMainWindow()
	{
		MainForm form = Harness.NewMainForm();
		BaseForm check = Harness.Draw(form, Context.UpdateCheck);
		// Declining the forced update: "the application will now close", then the exit question.
		using (Dialogs dialogs = new Dialogs(DialogResult.Cancel))
		{
			Harness.Call(check, "CartUpdateChoice");
			Assert.Equal(new[] { "Restart required", "Restart required", "1125026881" }, dialogs.Titles);
		}
		Assert.True(form.IsDisposed);
	}

	[Fact]
	public void EachMenuEntryOpensTheFirstScreenOfItsTaskAndBackGoesHome()
	{
		MainForm form = Harness.NewMainForm();
		Label[] entries = Harness.Get<Label[]>(Harness.Draw(form, Context.Menu), "entries");
		Context[] expected = { Context.Login, Context.FirmwareLogin, Context.CodeLogin, Context.DownloadLogin, Context.UnlockLogin, Context.JobLogin, Context.RegistrationMessage, Context.ReportDetails, Context.ToolsMessage, Context.Options, Context.About };
		Assert.Equal(expected.Length, entries.Length);
		for (int i = 0; i < expected.Length; i++)
		{
			Label entry = Harness.Get<Label[]>(Harness.Draw(form, Context.Menu), "entries")[i];
			Harness.Call(entry, "OnClick", EventArgs.Empty);
			Assert.Equal(expected[i], Harness.Current(form).GetCurrentContext());
		}
		// The about screen shows the program's name and version as the window's title has them.
		Assert.Equal(form.Text, Harness.Get<Label>(Harness.Current(form), "versionLabel").Text);

		BaseForm home = ClickAndGetScreen(form, Harness.Draw(form, Context.Menu), "backButton");
		Assert.IsType<StatusForm>(home);
	}

	[Fact]
	public void AnOptionRaisesTheKeyCodeTypedWithItsChoice()
	{
		MainForm form = Harness.NewMainForm();
		OptionsForm options = (OptionsForm)Harness.Draw(form, Context.Options);
		PageChangeEventArgs raised = null;
		options.AddChangeHandler(delegate(object sender, PageChangeEventArgs e) { raised = e; });
		Harness.Get<TextBox>(options, "keyCodeTextBox").Text = "123456";
		Harness.Click(options, "testButton");
		Assert.Equal(Context.ProductionTest, raised.controlToLoad);
		Assert.Equal(123456u, raised.KeyCode);
		Assert.Equal(123456u, Harness.Get<uint>(form, "serialNumber"));
		Assert.IsType<DiagnosticsForm>(Harness.Current(form));
	}

	[Fact]
	public void ChangingThePasswordChecksTheConnectionFirstAndCancelLeadsBackToTheOptions()
	{
		MainForm form = Harness.NewMainForm();
		using (Dialogs dialogs = new Dialogs(DialogResult.Cancel))
		{
			Assert.IsType<UpdateCheckForm>(ClickAndGetScreen(form, Harness.Draw(form, Context.Options), "passwordButton"));
			Assert.True(Harness.WaitFor(() => Harness.Current(form) is OptionsForm));
			Assert.Equal(new[] { "No Internet!" }, dialogs.Titles);
		}
	}

	[Fact]
	public void SettingsAreWrittenAndTheLanguageAppliesToTheNextScreens()
	{
		MainForm form = Harness.NewMainForm();
		BaseForm setup = Harness.Draw(form, Context.Setup);
		Assert.Equal("en-GB", Harness.Get<ComboBox>(setup, "languageComboBox").SelectedItem);
		try
		{
			Harness.Get<ComboBox>(setup, "languageComboBox").SelectedItem = "fr-FR";
			Harness.Get<NumericUpDown>(setup, "timeoutUpDown").Value = 300;
			Harness.Get<CheckBox>(setup, "autoSaveCheckBox").Checked = false;
			Assert.IsType<StatusForm>(ClickAndGetScreen(form, setup, "okButton"));
			Assert.Equal("fr-FR", RegistrySettings.LoadAuthToken());
			Assert.Equal("fr-FR", MainForm.cultureInfo.Name);
			Assert.Equal(300, RegistrySettings.LoadTimeout());
			Assert.False(RegistrySettings.IsAutoSave());
			Assert.False(MainForm.autoSave);
		}
		finally
		{
			RegistrySettings.SaveAuthToken("en-GB");
			RegistrySettings.SaveTimeout(1200);
			RegistrySettings.SetAutoSave(true);
			MainForm.autoSave = true;
		}
	}
}
