using SurferBuddy.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace SurferBuddy.Tests
{
    /// <summary>
    /// Drives the main window's file browser as a user does: double-click and right-click menu on
    /// an entry of the list, and answers the modal dialogs the actions open.
    /// </summary>
    internal static class FileBrowserDriver
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public static frmMain Start(string folder)
        {
            frmMain form = new frmMain();
            form.Show();
            form.OpenFolder(folder);
            Application.DoEvents();
            return form;
        }

        public static DocExpListViewItem Entry(frmMain form, string text)
        {
            return form.lvFiles.Items.Cast<DocExpListViewItem>().Single(i => i.Text == text);
        }

        public static void DoubleClick(frmMain form, string text)
        {
            Entry(form, text).Selected = true;
            typeof(Control).GetMethod("OnDoubleClick", Private).Invoke(form.lvFiles, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Right-clicks the entry and returns the menu that opens.
        /// </summary>
        public static ContextMenuStrip RightClick(frmMain form, string text)
        {
            Rectangle bounds = Entry(form, text).Bounds;
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Right, 1, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, 0);
            typeof(Control).GetMethod("OnMouseUp", Private).Invoke(form.lvFiles, new object[] { click });
            return (ContextMenuStrip)typeof(frmMain).GetField("cmsActions", Private).GetValue(form);
        }

        public static List<string> Menu(frmMain form, string text)
        {
            ContextMenuStrip menu = RightClick(form, text);
            menu.Close();
            return menu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToList();
        }

        public static void RunFromMenu(frmMain form, string text, string action)
        {
            ContextMenuStrip menu = RightClick(form, text);
            ToolStripItem item = menu.Items.Cast<ToolStripItem>().Single(i => i.Text == action);
            menu.Close();
            item.PerformClick();
        }

        /// <summary>
        /// Writes the file, double-clicks it in the browser (Preview, the default action) with the
        /// last tab shown and checks the control shown in the preview pane, which must have come
        /// forward (null: none), and the messages shown.
        /// </summary>
        public static void PreviewFile(TempFolder temp, string name, Action<string> write, Action<Control, List<string>> check)
        {
            write(temp.Path(name));
            using (frmMain form = Start(temp.Root))
            using (DialogAnswers answers = new DialogAnswers())
            {
                TabControl tabs = (TabControl)form.pnlPreview.Parent.Parent;
                tabs.SelectedIndex = tabs.TabCount - 1;
                DoubleClick(form, name);
                check(form.pnlPreview.Controls.Count > 0 && tabs.SelectedTab == form.pnlPreview.Parent ? form.pnlPreview.Controls[0] : null, answers.Messages);
            }
        }
    }

    /// <summary>
    /// While it lives, answers each modal dialog: a folder dialog gets the folder and OK (or
    /// Cancel when the folder is null); a message box is closed and its text kept. After 20 s
    /// any other modal dialog is closed (its title kept).
    /// </summary>
    internal sealed class DialogAnswers : IDisposable
    {
        private readonly Timer timer = new Timer { Interval = 100 };
        public readonly List<string> Messages = new List<string>();

        public DialogAnswers(string folder = null)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            timer.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !(f is frmMain)).ToList())
                {
                    BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
                    if (dialog.GetType().GetField("owner", flags)?.GetValue(dialog) is FolderBrowserDialog folderDialog)
                    {
                        if (folder != null) folderDialog.SelectedPath = folder;
                        dialog.Controls.OfType<Button>().Single(b => b.Text == (folder != null ? "OK" : "Cancel")).PerformClick();
                    }
                    else if (dialog.GetType().GetField("msgbox_text", flags) is FieldInfo text)
                    {
                        Messages.Add((string)text.GetValue(dialog));
                        dialog.Close();
                    }
                    else if (dialog.Modal && DateTime.Now > end)
                    {
                        Messages.Add(dialog.Text);
                        dialog.Close();
                    }
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
