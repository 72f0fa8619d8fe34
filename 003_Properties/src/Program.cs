using System;
using System.Windows.Forms;

internal static class Program
{
	/// <summary>
	/// The splash window shows while the main window is built, which reads the settings and opens
	/// the device library.
	/// </summary>
	[STAThread]
	private static void Main()
	{
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);
		SplashForm splash = new SplashForm();
		splash.Show();
		splash.Refresh();
		MainForm mainForm = new MainForm();
		splash.Close();
		Application.Run(mainForm);
	}
}
