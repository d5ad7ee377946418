using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Reflection;

namespace InstallerHost
{
    /// <summary>
    /// The installer's part for an installer custom action (Mono's installutil sets no Context):
    /// InstallerHost.exe target-folder [LaunchAfterInstall.dll]
    /// Loads the assembly (by default the one beside this program), makes each
    /// [RunInstaller(true)] Installer in it, gives it targetdir= the target folder with its
    /// trailing separator, and calls Install then Commit.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: InstallerHost.exe target-folder [LaunchAfterInstall.dll]");
                return 1;
            }
            string targetDir = Path.GetFullPath(args[0]).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string assemblyPath = args.Length > 1 ? args[1]
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LaunchAfterInstall.dll");

            foreach (Type type in Assembly.LoadFrom(assemblyPath).GetTypes())
            {
                RunInstallerAttribute run = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
                if (run == null || !run.RunInstaller || !typeof(Installer).IsAssignableFrom(type)) continue;

                Installer installer = (Installer)Activator.CreateInstance(type);
                installer.Context = new InstallContext(null, new[] { "targetdir=" + targetDir });
                // Mono's InstallContext lower-cases the values it parses; paths here are case-sensitive.
                installer.Context.Parameters["targetdir"] = targetDir;
                IDictionary state = new Hashtable();
                installer.Install(state);
                installer.Commit(state);
            }
            return 0;
        }
    }
}
