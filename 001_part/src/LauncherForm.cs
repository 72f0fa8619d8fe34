/// <summary>
/// Runs one action chosen by the command line and then closes. The first argument picks the action
/// and the second picks which variant process name to use. On load it does one of four things:
/// shows an error when there are not exactly two arguments; kills running processes whose
/// lowercased name matches the main or chosen variant name; starts a fixed file from the assembly's
/// folder; or runs a compatibility step and then starts an architecture-specific program and waits
/// for it. Every compared or launched string comes from StringDecryptor.DecodeString, and every
/// path ends in Application.Exit.
/// </summary>
public sealed class LauncherForm : System.Windows.Forms.Form {
    /// <summary>
    /// Raw command-line arguments passed to the constructor; Load reads index 0 as the action key
    /// and index 1 as the variant key.
    /// </summary>
    private string[] arguments;
    private System.ComponentModel.IContainer components;

    [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint="IsWow64Process", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    public static extern bool IsWow64Process([System.Runtime.InteropServices.In] System.IntPtr processHandle, out bool isWow64);

    [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint="GetProcAddress", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    internal static extern System.IntPtr GetProcAddress([System.Runtime.InteropServices.In] System.IntPtr moduleHandle, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)] string procedureName);

    [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint="GetModuleHandle", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
    public static extern System.IntPtr GetModuleHandle(string moduleName);

    /// <summary>
    /// The five variant names are only candidates; Load copies one of them into variantProcessName
    /// when the second argument matches that variant's key.
    /// </summary>
    private string fifthVariantProcessName = StringDecryptor.DecodeString(-633412768);
    private string secondVariantProcessName = StringDecryptor.DecodeString(-633412738);
    private string firstVariantProcessName = StringDecryptor.DecodeString(-633412780);
    private string thirdVariantProcessName = StringDecryptor.DecodeString(-633412819);
    private string fourthVariantProcessName = StringDecryptor.DecodeString(-633412861);
    private string mainProcessName = StringDecryptor.DecodeString(-633412634);
    /// <summary>
    /// Starts from the same id as mainProcessName, so when no variant key matches, the kill pass
    /// compares against the main name twice.
    /// </summary>
    private string variantProcessName = StringDecryptor.DecodeString(-633412634);
    /// <summary>
    /// Started by the second action as a path relative to the working directory, which Load sets to
    /// the assembly's folder just before.
    /// </summary>
    private string launchFileName = StringDecryptor.DecodeString(-633412611);

    /// <summary>
    /// Stored after InitializeComponent, but still before the Load handler reads it, because Load
    /// only fires once Application.Run shows the form.
    /// </summary>
    public LauncherForm(string[] arguments) {
        this.InitializeComponent();
        this.arguments = arguments;
    }

    private void LauncherForm_Load(object sender, System.EventArgs e) {
        // With any other argument count, only the error box is shown and control falls through to
        // Application.Exit.
        if (this.arguments.Length != 2) {
            System.Windows.Forms.MessageBox.Show(StringDecryptor.DecodeString(-633412656), StringDecryptor.DecodeString(-633412675), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
        }
        else {
            System.Diagnostics.Process process;
            string variant = this.arguments[1];
            // Matching uses ordinal string equality in this order; if no key matches,
            // variantProcessName keeps its initial value.
            if (variant == StringDecryptor.DecodeString(-633412707))
            {
                variantProcessName = firstVariantProcessName;
            }
            else if (variant == StringDecryptor.DecodeString(-633413011))
            {
                variantProcessName = secondVariantProcessName;
            }
            else if (variant == StringDecryptor.DecodeString(-633413006))
            {
                variantProcessName = thirdVariantProcessName;
            }
            else if (variant == StringDecryptor.DecodeString(-633413044))
            {
                variantProcessName = fourthVariantProcessName;
            }
            else if (variant == StringDecryptor.DecodeString(-633413028))
            {
                variantProcessName = fifthVariantProcessName;
            }
            string appDirectory, setupDirectory;
            // The action key is tested against three decoded values; an unmatched key runs nothing
            // and simply exits.
            if (arguments[0] == StringDecryptor.DecodeString(-633413082)) {
                // A failure on one process, such as access being denied or a process already
                // gone, skips that process; the processes after it are still checked.
                try {
                    string processName;
                    // The outer try covers a failure of GetProcesses itself, in which case nothing
                    // is killed.
                    foreach (System.Diagnostics.Process runningProcess in System.Diagnostics.Process.GetProcesses())
                    {
                        try
                        {
                            processName = runningProcess.ProcessName;
                            // ToLowerInvariant lowers a capital I to i in every culture; CompareTo
                            // uses the current culture, so the stored names only match if they are
                            // already lower case.
                            processName = processName.ToLowerInvariant();
                            // CompareTo returns 0 only when the strings compare equal, so a match
                            // needs the full name, not a prefix.
                            if (processName.CompareTo(this.mainProcessName) == 0 || processName.CompareTo(this.variantProcessName) == 0)
                            {
                                // Kill is not waited on, so the launcher may exit before the
                                // target process has fully ended.
                                runningProcess.Kill();
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }
            else if (arguments[0] == StringDecryptor.DecodeString(-633413078))
            {
                // The previous working directory is saved so the catch can try to restore it; on
                // success the directory stays changed until exit.
                string previousDirectory = null;
                appDirectory = null;
                try
                {
                    previousDirectory = System.IO.Directory.GetCurrentDirectory();
                    // CodeBase is a URI-style string, so the directory derived from it can start
                    // with a scheme prefix. When it starts with the decoded prefix, the first six
                    // characters are cut so SetCurrentDirectory receives a plain path.
                    appDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
                    if (appDirectory.StartsWith(StringDecryptor.DecodeString(-633413115)))
                    {
                        appDirectory = appDirectory.Substring(6);
                    }
                    System.IO.Directory.SetCurrentDirectory(appDirectory);
                    process = new System.Diagnostics.Process {
                        StartInfo = { FileName = this.launchFileName, CreateNoWindow = false }
                    };
                    // The started process is not waited on; Load returns and the launcher exits
                    // while the child keeps running.
                    process.Start();
                }
                catch
                {
                    // If GetCurrentDirectory itself failed, previousDirectory is still null,
                    // SetCurrentDirectory throws, and the inner catch swallows it.
                    try
                    {
                        System.IO.Directory.SetCurrentDirectory(previousDirectory);
                    }
                    catch
                    {
                    }
                }
            }
            else if (arguments[0] == StringDecryptor.DecodeString(-633413110))
            {
                process = null;
                string previousDirectory = null;
                setupDirectory = null;
                string architecture = null;
                bool is64Bit = false;
                // Called outside the try, but it catches its own exceptions, so the compatibility
                // step is attempted before every architecture check.
                RunCompatibilitySetup();
                try
                {
                    previousDirectory = System.IO.Directory.GetCurrentDirectory();
                    setupDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
                    if (setupDirectory.StartsWith(StringDecryptor.DecodeString(-633413115)))
                    {
                        setupDirectory = setupDirectory.Substring(6);
                    }
                    System.IO.Directory.SetCurrentDirectory(setupDirectory);
                    process = new System.Diagnostics.Process();
                    // On an unknown architecture nothing is started; the message includes the raw
                    // environment value, which may be null.
                    if (TryGetArchitecture(out is64Bit, out architecture))
                    {
                        if (is64Bit)
                        {
                            // The 64-bit and 32-bit paths differ only in the file name; both get
                            // the same decoded argument string.
                            process.StartInfo.FileName = StringDecryptor.DecodeString(-633413089);
                        }
                        else
                        {
                            process.StartInfo.FileName = StringDecryptor.DecodeString(-633412885);
                        }
                        process.StartInfo.CreateNoWindow = false;
                        process.StartInfo.Arguments = StringDecryptor.DecodeString(-633412921);
                        process.Start();
                        // WaitForExit blocks the UI thread inside Load, so Application.Exit runs
                        // only after the child process ends.
                        process.WaitForExit();
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(StringDecryptor.DecodeString(-633412919) + architecture + StringDecryptor.DecodeString(-633412980), StringDecryptor.DecodeString(-633412972), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    }
                }
                catch
                {
                    try
                    {
                        System.IO.Directory.SetCurrentDirectory(previousDirectory);
                    }
                    catch
                    {
                    }
                }
            }
        }
        // Reached on every branch, including unknown actions and swallowed failures, so the form
        // never stays open.
        System.Windows.Forms.Application.Exit();
    }

    /// <summary>
    /// Runs only when the OS major version is 6 and the minor version is above 0. For example, 6.1
    /// and 6.3 run it, but 6.0 and 10.0 skip it.
    /// </summary>
    private static void RunCompatibilitySetup() {
        if (System.Environment.OSVersion.Version.Major == 6 && System.Environment.OSVersion.Version.Minor > 0) {
            string appDirectory = null;
            try
            {
                System.IO.Directory.GetCurrentDirectory();
                appDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
                if (appDirectory.StartsWith(StringDecryptor.DecodeString(-633413115)))
                {
                    appDirectory = appDirectory.Substring(6);
                }
                System.IO.Directory.SetCurrentDirectory(appDirectory);
                // Runs the decoded tool hidden and waits for it, so it finishes before Load
                // resolves its own directory and starts the setup program.
                System.Diagnostics.Process process = new System.Diagnostics.Process {
                    StartInfo = { FileName = StringDecryptor.DecodeString(-633413261), CreateNoWindow = true, Arguments = StringDecryptor.DecodeString(-633413298) }
                };
                process.Start();
                process.WaitForExit();
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Reads one environment variable. Two decoded values mean 64-bit and a third means 32-bit; any
    /// other value, null included, returns false with is64Bit false. architecture is returned in
    /// every case so the caller can show it.
    /// </summary>
    private static bool TryGetArchitecture(out bool is64Bit, out string architecture) {
        bool supported = false;
        is64Bit = false;
        architecture = System.Environment.GetEnvironmentVariable(StringDecryptor.DecodeString(-633413325));
        if (architecture == StringDecryptor.DecodeString(-633413360) || architecture == StringDecryptor.DecodeString(-633413148))
        {
            supported = true;
            is64Bit = true;
        }
        else if (architecture == StringDecryptor.DecodeString(-633413137))
        {
            supported = true;
            is64Bit = false;
        }
        else
        {
            supported = false;
        }
        return supported;
    }

    protected override void Dispose(bool disposing) {
        if (disposing && this.components != null) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds a small fixed tool window with no icon or taskbar entry. Subscribing
    /// LauncherForm_Load here is what makes showing the form run the launcher logic.
    /// </summary>
    private void InitializeComponent() {
        this.SuspendLayout();
        this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(292, 57);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        this.Name = StringDecryptor.DecodeString(-633413135);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.Text = StringDecryptor.DecodeString(-633413184);
        this.Load += new System.EventHandler(this.LauncherForm_Load);
        this.ResumeLayout(false);
    }
}
