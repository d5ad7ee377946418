using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.Windows.Forms;

// Custom Setup Action (subclass of Installer)
// Launches application after install finishes
[RunInstaller(true)]
public class LaunchAfterInstall : Installer
{
    /// <summary>
    /// Runs only after every installer in the setup has committed; base.Commit first lets other
    /// installers finish before the program is started.
    /// </summary>
    public override void Commit(IDictionary savedState)
    {
        // Call base Commit
        base.Commit(savedState);

        // Get the full path of the executable
        String InstallLocation =
            Context.Parameters["targetdir"] + "SurferBuddy.exe";

        // Blocks until dismissed, so the launch waits on the user.
        MessageBox.Show(InstallLocation);

        // Launch Application
        Process.Start(InstallLocation);
    }
}
