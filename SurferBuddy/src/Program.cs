using System;
using System.Windows.Forms;

namespace SurferBuddy
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // An error that reaches the message loop is shown and the program goes on, as the
            // .NET runtime does on Windows (Mono would close the window at once).
            Application.ThreadException += (sender, e) => MessageBox.Show(e.Exception.Message, "SurferBuddy", MessageBoxButtons.OK, MessageBoxIcon.Error);
            Application.Run(new frmMain());
        }
    }
}
