using System;
using System.IO;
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
}
