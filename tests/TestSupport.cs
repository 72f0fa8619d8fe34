using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The screens share MainForm's statics and the one UI thread, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the program's classes as MainForm joins them: from the output folder (the file-based
/// resources are read relative to it), with a display language stored as an installer would, and
/// with a simulated device in a folder of the test's own.
/// </summary>
internal static class Harness
{
	static Harness()
	{
		Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
		RegistrySettings.SaveAuthToken("en-GB");
	}

	/// <summary>
	/// The main window as Main builds it. It is not shown, so its Load handler does not run, but it
	/// and its screens get their window handles as on the shown window: without one, Mono runs a
	/// worker's Invoke on the worker itself.
	/// </summary>
	public static MainForm NewMainForm()
	{
		MainForm form = new MainForm();
		Assert.NotEqual(IntPtr.Zero, form.Handle);
		form.ControlAdded += (sender, e) => Assert.NotEqual(IntPtr.Zero, e.Control.Handle);
		return form;
	}

	/// <summary>
	/// Draws the screen for the context the way MainForm does, and returns it.
	/// </summary>
	public static BaseForm Draw(MainForm form, Context context)
	{
		Call(form, "DrawControl", Context.Home, context);
		return Current(form);
	}

	/// <summary>
	/// The screen the main window shows. Until the first navigation MainForm's CurrentControl is
	/// the blank screen it adds behind the first one, so this looks at what is placed.
	/// </summary>
	public static BaseForm Current(MainForm form)
	{
		return form.Controls.OfType<BaseForm>().First(screen => screen.GetType() != typeof(BaseForm));
	}

	public static T Get<T>(object target, string field)
	{
		return (T)Field(target, field).GetValue(target);
	}

	public static void Set(object target, string field, object value)
	{
		Field(target, field).SetValue(target, value);
	}

	public static object Call(object target, string method, params object[] args)
	{
		MethodInfo info = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
			.First(m => m.Name == method && m.GetParameters().Length == args.Length);
		return info.Invoke(target, args);
	}

	/// <summary>
	/// Clicks the screen's control through its Click event, so the designer's wiring is tested too.
	/// </summary>
	public static void Click(object screen, string control)
	{
		Call(Get<Control>(screen, control), "OnClick", EventArgs.Empty);
	}

	/// <summary>
	/// A simulated device, present, in a fresh folder: device.ini holds the given key=value lines.
	/// </summary>
	public static string NewDevice(params string[] settings)
	{
		string folder = Path.Combine(Path.GetTempPath(), "device-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(folder, "storage"));
		File.WriteAllLines(Path.Combine(folder, "device.ini"), settings);
		Environment.SetEnvironmentVariable("SPICOMMS_DEVICE_DIR", folder);
		return folder;
	}

	/// <summary>
	/// Runs the UI's messages until the condition holds; false when the time runs out first.
	/// </summary>
	public static bool WaitFor(Func<bool> condition, int milliseconds = 15000)
	{
		DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
		while (!condition())
		{
			if (DateTime.Now > end)
			{
				return false;
			}
			Application.DoEvents();
			System.Threading.Thread.Sleep(20);
		}
		return true;
	}

	private static FieldInfo Field(object target, string name)
	{
		for (Type type = target.GetType(); type != null; type = type.BaseType)
		{
			FieldInfo info = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
			if (info != null)
			{
				return info;
			}
		}
		throw new MissingFieldException(target.GetType().Name, name);
	}
}

/// <summary>
/// Answers the program's modal dialogs while it lives, and keeps their title and message.
/// </summary>
internal sealed class Dialogs : IDisposable
{
	public readonly List<string> Titles = new List<string>();

	public readonly List<string> Messages = new List<string>();

	private readonly Timer timer = new Timer();

	public Dialogs(DialogResult answer = DialogResult.OK)
	{
		timer.Interval = 50;
		timer.Tick += delegate
		{
			foreach (MessageDialog dialog in Application.OpenForms.OfType<MessageDialog>().Where(d => d.Visible).ToList())
			{
				Titles.Add(dialog.Text);
				Messages.Add(dialog.Controls.OfType<Label>().First().Text);
				Button button = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.DialogResult == answer);
				dialog.DialogResult = button != null ? answer : ((Button)dialog.AcceptButton).DialogResult;
			}
		};
		timer.Start();
	}

	public void Dispose()
	{
		timer.Stop();
		timer.Dispose();
	}
}
