/*
 * Entry point: enables visual styles, then runs a LauncherForm over the raw arguments on an STA
 * thread until the form calls Application.Exit.
 */
using System;
using System.Windows.Forms;

internal static class Program {
    [System.STAThread]
    private static void Main(string[] args) {
        System.Windows.Forms.Application.EnableVisualStyles();
        System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
        System.Windows.Forms.Application.Run(new LauncherForm(args));
    }
}
