/*
 * Runs the installer's Install and Commit steps against a temporary target folder, then checks
 * that Commit started the SurferBuddy.exe found there. That executable is compiled at test time
 * from C# source with CodeDom and only writes started.txt beside itself, so the file's appearance
 * proves it ran from the target folder. A timer closes the single modal box that Install and
 * Commit show, so the test is not left waiting on it.
 */
using System.CodeDom.Compiler;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.CSharp;
using Xunit;

namespace SurferBuddy.Tests
{
    [Collection("UI")]
    public class LaunchAfterInstallTests
    {
        [Fact]
        public void CommitStartsTheProgramInTheTargetFolder()
        {
            using (TempFolder temp = new TempFolder())
            {
                // The target folder's SurferBuddy.exe is a small program that leaves a file beside itself.
                CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(
                    new CompilerParameters { GenerateExecutable = true, OutputAssembly = temp.Path("SurferBuddy.exe") },
                    "class P { static void Main() { System.IO.File.WriteAllText(System.IO.Path.Combine(" +
                    "System.AppDomain.CurrentDomain.BaseDirectory, \"started.txt\"), \"\"); } }");
                // An empty Errors collection means the compile produced the executable.
                Assert.Empty(built.Errors);

                LaunchAfterInstall installer = new LaunchAfterInstall();
                // InstallContext turns "targetdir=..." into a Parameters entry. The value ends
                // with a directory separator.
                installer.Context = new InstallContext(null, new[] { "targetdir=" + temp.Root + Path.DirectorySeparatorChar });
                int closed = 0;
                using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    // Answers the install location message box.
                    timer.Tick += (sender, e) =>
                    {
                        foreach (Form form in Application.OpenForms)
                            if (form.Modal) { form.Close(); closed++; break; }
                    };
                    timer.Start();
                    IDictionary state = new Hashtable();
                    installer.Install(state);
                    installer.Commit(state);
                }
                // Proves that exactly one modal box came up across both steps.
                Assert.Equal(1, closed);

                string started = temp.Path("started.txt");
                // The started process runs on its own, so the test polls up to 150 × 100 ms = 15 s
                // for its file.
                for (int i = 0; i < 150 && !File.Exists(started); i++) Thread.Sleep(100);
                Assert.True(File.Exists(started));
            }
        }
    }
}
