using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SurferBuddy.Tests
{
    /// <summary>
    /// A fresh folder for one test, removed afterwards.
    /// </summary>
    public sealed class TempFolder : IDisposable
    {
        public string Root { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "sbtest-" + Guid.NewGuid().ToString("N"));

        public TempFolder()
        {
            Directory.CreateDirectory(Root);
        }

        public string Path(string name)
        {
            return System.IO.Path.Combine(Root, name);
        }

        public void Dispose()
        {
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Tests that make windows run one at a time: frmMain.main is one static.
    /// </summary>
    [CollectionDefinition("UI", DisableParallelization = true)]
    public class UICollection
    {
    }

    internal static class ControlEvents
    {
        /// <summary>
        /// Raises a control's event through its protected On... method, as the user's mouse or keys do.
        /// </summary>
        public static void Raise(Control control, string method, EventArgs args)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { args.GetType() }, null).Invoke(control, new object[] { args });
        }

        /// <summary>Pumps the UI thread until done, at most the given seconds.</summary>
        public static void WaitFor(Func<bool> done, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.True(done(), "not done within " + seconds + " s");
        }
    }
}
