using System;
using System.Windows.Forms;
using Xunit;

public class ScreenFrameworkTests
{
	[Fact]
	public void LoginRefusesShortFieldsAndCarriesTheEnteredOnesToTheNextScreen()
	{
		MainForm form = Harness.NewMainForm();
		BaseForm login = Harness.Draw(form, Context.Login);
		Harness.Get<TextBox>(login, "txtServer").Text = "123";
		Harness.Get<TextBox>(login, "txtDatabase").Text = "AB1";
		Harness.Get<TextBox>(login, "txtUserName").Text = "someone";
		using (Dialogs dialogs = new Dialogs())
		{
			Harness.Click(login, "btnOk");
			Assert.Equal(new[] { "1125045035" }, dialogs.Titles);
		}
		Assert.Same(login, Harness.Current(form));

		// The e-mail must hold both hidden separators, which are their ids' text here.
		Harness.Get<TextBox>(login, "txtServer").Text = "1234567";
		Harness.Get<TextBox>(login, "txtUserName").Text = "name1125050922host1125033602";
		Harness.Click(login, "btnOk");
		BaseForm next = Harness.Current(form);
		Assert.IsType<MessageForm>(next);
		Assert.Equal(Context.ConnectMessage, next.GetCurrentContext());
		Assert.Equal("1234567", Harness.Get<string>(form, "projectName"));
		Assert.Equal("AB1", Harness.Get<string>(form, "siteName"));
	}

	[Fact]
	public void LoginCancelGoesBackToTheContextItWasGiven()
	{
		MainForm form = Harness.NewMainForm();
		BaseForm login = Harness.Draw(form, Context.Login);
		Harness.Click(login, "btnCancel");
		Assert.IsType<StatusForm>(Harness.Current(form));
	}

	[Fact]
	public void CodeEntryAcceptsOnlyACodeWhoseLastCharacterIsItsCheckCharacter()
	{
		MainForm form = Harness.NewMainForm();
		BaseForm entry = Harness.Draw(form, Context.CodeEntry);
		Control ok = Harness.Get<Control>(entry, "okButton");
		using (Dialogs dialogs = new Dialogs())
		{
			Harness.Get<TextBox>(entry, "codeTextBox1").Text = "0000";
			Harness.Get<TextBox>(entry, "codeTextBox2").Text = "0000";
			Harness.Get<TextBox>(entry, "codeTextBox3").Text = "0000";
			Assert.False(ok.Enabled);
			Assert.Equal(new[] { "1125005178" }, dialogs.Titles);
			// Over eleven zeros the check stays 0, and the hidden alphabet's first character is '1'.
			Harness.Get<TextBox>(entry, "codeTextBox3").Text = "0001";
			Assert.True(ok.Enabled);
		}
		Harness.Click(entry, "okButton");
		Assert.IsType<MessageForm>(Harness.Current(form));
		Assert.Equal(Context.CodeMessage, Harness.Current(form).GetCurrentContext());
		Assert.Equal("000000000001", Harness.Get<string>(form, "screenName"));
	}

	[Fact]
	public void LocalizerFillsEveryPlaceholder()
	{
		Assert.Equal("serial 42, again 42", Localizer.Localize("serial {0}, again {0}", "{0}", "42"));
	}
}
