/*
 * Drives the main window through its Language and Git menus. It checks that a translation file
 * swaps menu texts and tooltips and that English swaps them back, and that the Git items clone,
 * commit, push and pull the component folder against a local bare repository. A menu item that
 * opens a modal InputBox blocks PerformClick until the box closes. The Answer helper therefore
 * fills boxes from a timer that ticks inside that modal loop. The Git test saves the registry's
 * component folder setting and restores it in finally, so later tests see it unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LibGit2Sharp;
using Xunit;

namespace SurferBuddy.Tests
{
    /// <summary>
    /// xUnit runs tests of one collection one after another, so these never overlap other UI tests
    /// that share Application.OpenForms and the main window.
    /// </summary>
    [Collection("UI")]
    public class LanguageGitTests
    {
        private static ToolStripMenuItem MenuItem(frmMain form, string menuName, string text)
        {
            // The cast throws if the named top item is not a ToolStripMenuItem, and First throws
            // InvalidOperationException when no drop-down item shows exactly that text.
            ToolStripMenuItem menu = (ToolStripMenuItem)form.MainMenuStrip.Items[menuName];
            return menu.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == text);
        }

        private static string Status(frmMain form)
        {
            // Single throws unless the form has exactly one StatusStrip. The text of its first
            // item is passed as the assert message, so a failed check shows the last status.
            return form.Controls.OfType<StatusStrip>().Single().Items[0].Text;
        }

        /// <summary>
        /// Answers the InputBoxes opened while it runs, one answer each; any further box is cancelled.
        /// </summary>
        private static Timer Answer(params string[] answers)
        {
            Queue<string> queue = new Queue<string>(answers);
            // A Windows Forms timer ticks on the UI thread, so it keeps firing inside the modal
            // box's message loop while PerformClick is still blocked; it looks every 50 ms.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // A box is a form with a direct child named textBox whose DialogResult is still
                // None. A box that was already answered but has not closed yet is skipped, so one
                // box never takes two answers.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.DialogResult == DialogResult.None && f.Controls.Find("textBox", false).Length > 0);
                if (box == null) return;
                if (queue.Count == 0)
                {
                    box.DialogResult = DialogResult.Cancel;
                    return;
                }
                box.Controls.Find("textBox", false)[0].Text = queue.Dequeue();
                // Setting DialogResult on a modal form closes it, which ends ShowDialog with OK.
                box.DialogResult = DialogResult.OK;
            };
            timer.Start();
            // Returned so the caller's using disposes it right after the click, and no later box
            // is answered.
            return timer;
        }

        [Fact]
        public void TranslationFileChangesTextsAndToolTipsAndEnglishChangesThemBack()
        {
            string folder = Path.Combine(Application.StartupPath, "Language");
            Directory.CreateDirectory(folder);
            string translation = Path.Combine(folder, "Testish.txt");
            string baseFile = Path.Combine(folder, "English.txt");
            // Entries are msgid/msgstr pairs, tab after the colon, with a blank line between them.
            // The second msgid is a tooltip text, not a menu text.
            File.WriteAllLines(translation, new[] { "msgid:\tGit", "msgstr:\tTgi", "", "msgid:\tSend the commits to the remote", "msgstr:\tSend them", "", "msgid:\tPush", "msgstr:\tShove" });
            // The file is written before frmMain is created, so the Language menu can offer
            // Testish by its file name.
            try
            {
                using (frmMain form = new frmMain())
                {
                    form.Show();
                    // Taken by name rather than by text, because its text changes with the
                    // language.
                    ToolStripItem git = form.MainMenuStrip.Items["gitToolStripMenuItem"];
                    // Found by its English text while English is still showing.
                    ToolStripMenuItem push = MenuItem(form, "gitToolStripMenuItem", "Push");

                    MenuItem(form, "languageToolStripMenuItem", "Testish").PerformClick();
                    Assert.Equal("Tgi", git.Text);
                    Assert.Equal("Shove", push.Text);
                    Assert.Equal("Send them", push.ToolTipText);

                    // English must restore both the texts and the tooltips, so the originals have
                    // to be kept after a translation is applied.
                    MenuItem(form, "languageToolStripMenuItem", "English").PerformClick();
                    Assert.Equal("Git", git.Text);
                    Assert.Equal("Push", push.Text);
                    Assert.Equal("Send the commits to the remote", push.ToolTipText);

                    // Writes English.txt into the same Language folder, with msgid lines for both
                    // menu texts and tooltips.
                    MenuItem(form, "languageToolStripMenuItem", "Write English base file").PerformClick();
                    string[] lines = File.ReadAllLines(baseFile);
                    Assert.Contains("msgid:\tSend the commits to the remote", lines);
                    Assert.Contains("msgid:\tPush", lines);
                }
            }
            finally
            {
                File.Delete(translation);
                // Both files are removed even when an assert fails, so the Language menu of later
                // runs is not changed by them.
                File.Delete(baseFile);
            }
        }

        [Fact]
        public void GitMenuClonesCommitsPushesAndPullsTheComponentFolder()
        {
            string before = RegSettings.SurferBuddy["ComponentFolder"];
            using (TempFolder temp = new TempFolder())
            {
                try
                {
                    // A bare repository with one commit on main, made from a seed repository.
                    string seed = temp.Path("seed"), bare = temp.Path("parts.git"), parts = temp.Path("parts");
                    // HEAD is rewritten before the first commit, so that commit lands on main
                    // whatever default branch the library would pick.
                    Repository.Init(seed);
                    File.WriteAllText(Path.Combine(seed, ".git", "HEAD"), "ref: refs/heads/main\n");
                    File.WriteAllText(Path.Combine(seed, "washer.txt"), "washer");
                    Assert.True(new GitManager(seed).Commit("Washer", "Bob", "bob@example.org", ""));
                    // The bare clone acts as the remote; it cannot be pushed into the seed's
                    // checked-out branch.
                    Repository.Clone(seed, bare, new CloneOptions { IsBare = true });
                    Directory.CreateDirectory(parts);
                    // The menu commands work on this setting, so the empty parts folder is where
                    // Clone... puts its working copy.
                    RegSettings.SurferBuddy["ComponentFolder"] = parts;

                    using (frmMain form = new frmMain())
                    {
                        // Clone... asks for the remote path in one InputBox.
                        using (Answer(bare)) MenuItem(form, "gitToolStripMenuItem", "Clone...").PerformClick();
                        // Status(form) is the failure message, so a failed clone shows what the
                        // window reported.
                        Assert.True(File.Exists(Path.Combine(parts, "washer.txt")), Status(form));

                        File.WriteAllText(Path.Combine(parts, "bolt.txt"), "bolt");
                        // Commit... asks four boxes in this order: message, author name, author
                        // email, and a fourth that is left empty. The new untracked bolt.txt is
                        // expected to be included.
                        using (Answer("Add bolt", "Jane", "jane@example.org", "")) MenuItem(form, "gitToolStripMenuItem", "Commit...").PerformClick();
                        MenuItem(form, "gitToolStripMenuItem", "Push").PerformClick();
                        using (Repository repo = new Repository(bare))
                        {
                            // Push needs no dialog, and its result is read straight from the bare
                            // repository's main tip.
                            Assert.Equal("Add bolt", repo.Branches["main"].Tip.MessageShort);
                        }

                        // A second working copy plays a second user. Its push moves main ahead, so
                        // the window's Pull has something to bring in.
                        GitManager elsewhere = new GitManager(temp.Path("elsewhere"));
                        Assert.True(elsewhere.Clone(bare));
                        File.WriteAllText(Path.Combine(elsewhere.repoPath, "nut.txt"), "nut");
                        Assert.True(elsewhere.Commit("Add nut", "Bob", "bob@example.org", ""));
                        Assert.True(elsewhere.Push());

                        MenuItem(form, "gitToolStripMenuItem", "Pull").PerformClick();
                        Assert.True(File.Exists(Path.Combine(parts, "nut.txt")), Status(form));

                        // Both sides change washer.txt: the pull stops on the conflict and says it failed.
                        File.WriteAllText(Path.Combine(elsewhere.repoPath, "washer.txt"), "their washer");
                        Assert.True(elsewhere.Commit("Their washer", "Bob", "bob@example.org", ""));
                        Assert.True(elsewhere.Push());
                        // The local commit changes the same line as the remote one, so the
                        // histories diverge and the merge cannot be done without a conflict.
                        File.WriteAllText(Path.Combine(parts, "washer.txt"), "my washer");
                        using (Answer("My washer", "Jane", "jane@example.org", "")) MenuItem(form, "gitToolStripMenuItem", "Commit...").PerformClick();
                        MenuItem(form, "gitToolStripMenuItem", "Pull").PerformClick();
                        Assert.StartsWith("Failed to pull", Status(form));
                    }
                }
                finally
                {
                    // Restored even on failure; the setting is stored outside the temp folder.
                    RegSettings.SurferBuddy["ComponentFolder"] = before;
                }
            }
        }
    }
}
