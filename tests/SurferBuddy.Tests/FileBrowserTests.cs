/*
 * Drives the file browser form over throwaway folder trees to check its listing, navigation,
 * context-menu actions and file previews. Start, Entry, Menu, DoubleClick, RunFromMenu and
 * PreviewFile come from the statically imported driver. DialogAnswers stands in for the dialogs
 * while it lives: it answers the folder dialog with the folder it was given (null means Cancel)
 * and collects every message that would have been shown. Most assertions compare those messages
 * with the files left on disk, so a failing action appears both as a message and as an unchanged
 * tree.
 */
using SurferBuddy.Enums;
using SurferBuddy.PreviewControls;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static SurferBuddy.Tests.FileBrowserDriver;

namespace SurferBuddy.Tests
{
    [Collection("UI")]
    public class FileBrowserTests
    {
        [Fact]
        public void ListsGroupsOpensFoldersAndOffersTheActionsOfEachGroup()
        {
            using (TempFolder temp = new TempFolder())
            {
                Directory.CreateDirectory(temp.Path("sub"));
                File.WriteAllText(temp.Path("sub/inner.txt"), "x");
                File.WriteAllText(temp.Path("a.txt"), "x");
                using (frmMain form = Start(temp.Root))
                {
                    // "/" is listed as a drive entry, checked through its file type's group rather
                    // than the ListView group.
                    Assert.Equal(GroupTypes.Drive, Entry(form, "/").FileType.Group.GroupType);
                    Assert.Same(form.lvFiles.Groups["FolderUp"], Entry(form, "..").Group);
                    Assert.Same(form.lvFiles.Groups["Folder"], Entry(form, "sub").Group);
                    Assert.Same(form.lvFiles.Groups["File"], Entry(form, "a.txt").Group);
                    // Files get Preview on top of the actions that folders get. The next line
                    // expects the same list without it for a folder.
                    Assert.Equal(new[] { "Copy", "Delete", "Move", "Open", "Preview" }, Menu(form, "a.txt"));
                    Assert.Equal(new[] { "Copy", "Delete", "Move", "Open" }, Menu(form, "sub"));

                    // Opening a folder replaces the listing, so inner.txt is only found after the
                    // double-click.
                    DoubleClick(form, "sub");
                    Assert.Equal(temp.Path("sub"), form.CurrentFolder);
                    Assert.NotNull(Entry(form, "inner.txt"));
                    DoubleClick(form, "..");
                    Assert.Equal(temp.Root, form.CurrentFolder);
                }
            }
        }

        /// <summary>
        /// A folder "tree" holding tree/deep/leaf.txt and a file "f.txt" in root/src; the menu
        /// action runs on both, answering the folder dialog with root/dest.
        /// </summary>
        private static List<string> RunOnFileAndTree(TempFolder temp, string action)
        {
            // Creating src/tree/deep also creates src and src/tree.
            Directory.CreateDirectory(temp.Path("src/tree/deep"));
            Directory.CreateDirectory(temp.Path("dest"));
            File.WriteAllText(temp.Path("src/tree/deep/leaf.txt"), "leaf");
            File.WriteAllText(temp.Path("src/f.txt"), "file");
            // The file is handled before the tree, and both run on the same form, so the messages
            // from both actions end up in one list.
            return RunOn(temp.Path("src"), temp.Path("dest"), action, "f.txt", "tree");
        }

        [Fact]
        public void CopyCopiesAFileAndAFolderTree()
        {
            using (TempFolder temp = new TempFolder())
            {
                // An empty list means neither action showed a message.
                Assert.Empty(RunOnFileAndTree(temp, "Copy"));
                Assert.Equal("file", File.ReadAllText(temp.Path("dest/f.txt")));
                Assert.Equal("leaf", File.ReadAllText(temp.Path("dest/tree/deep/leaf.txt")));
                // Copy leaves both sources in place. Move, in the next test, is the one that
                // removes them.
                Assert.True(File.Exists(temp.Path("src/f.txt")));
                Assert.True(File.Exists(temp.Path("src/tree/deep/leaf.txt")));

                // Into the folder that holds it, the copy would be the folder itself: refused, kept.
                Assert.Equal(new[] { "An error occured while copying" }, RunOn(temp.Path("src"), temp.Path("src"), "Copy", "tree"));
                // The refused copy must not have overwritten or removed the source tree.
                Assert.Equal("leaf", File.ReadAllText(temp.Path("src/tree/deep/leaf.txt")));

                // The copy's size limit (which the menu's Copy does not set) asks about leaf.txt in
                // tree/deep; declining there stops the whole copy and says so.
                using (DialogAnswers answers = new DialogAnswers())
                {
                    // leaf.txt holds the four characters "leaf", over the limit of 3, so the copy
                    // asks about it. The test expects a return of 2 and exactly one message.
                    Assert.Equal(2, Utils.FileUtil.CopyDirectory(temp.Path("src/tree"), temp.Path("limited"), false, 3));
                    Assert.Single(answers.Messages);
                }
            }
        }

        /// <summary>
        /// Runs the menu action on entries of folder in turn, answering the folder dialog with
        /// destFolder (null: Cancel); returns the messages shown.
        /// </summary>
        private static List<string> RunOn(string folder, string destFolder, string action, params string[] entries)
        {
            // The form is opened on folder, and the answers last for every entry, so each action's
            // dialog gets destFolder.
            using (frmMain form = Start(folder))
            using (DialogAnswers answers = new DialogAnswers(destFolder))
            {
                // Entries run in the order given, each through its own context menu.
                foreach (string entry in entries) RunFromMenu(form, entry, action);
                return answers.Messages;
            }
        }

        [Fact]
        public void MoveMovesAFileAndAFolderTreeAndACancelledMoveSaysSo()
        {
            using (TempFolder temp = new TempFolder())
            {
                Assert.Empty(RunOnFileAndTree(temp, "Move"));
                Assert.Equal("file", File.ReadAllText(temp.Path("dest/f.txt")));
                Assert.Equal("leaf", File.ReadAllText(temp.Path("dest/tree/deep/leaf.txt")));
                // After a move, the source file and the whole source tree are gone.
                Assert.False(File.Exists(temp.Path("src/f.txt")));
                Assert.False(Directory.Exists(temp.Path("src/tree")));

                File.WriteAllText(temp.Path("src/g.txt"), "g");
                // A null destination cancels the folder dialog. Move then reports the missing
                // choice and leaves g.txt where it was.
                Assert.Equal(new[] { "Please select a destination folder." }, RunOn(temp.Path("src"), null, "Move", "g.txt"));
                Assert.True(File.Exists(temp.Path("src/g.txt")));

                // Into one of its own folders the copy would never end: refused, the tree kept.
                Assert.Equal(new[] { "An error occured while moving" }, RunOn(temp.Path("dest"), temp.Path("dest/tree/deep"), "Move", "tree"));
                // deep still holds only leaf.txt, so nothing from the refused move was written
                // inside it.
                Assert.Equal(new[] { "leaf.txt" }, Array.ConvertAll(Directory.GetFileSystemEntries(temp.Path("dest/tree/deep")), Path.GetFileName));
            }
        }

        [Fact]
        public void DeleteDeletesAFileAndAFolderTree()
        {
            using (TempFolder temp = new TempFolder())
            {
                Assert.Empty(RunOnFileAndTree(temp, "Delete"));
                // Deleting the file and the tree leaves src with no entries at all.
                Assert.Equal(new string[0], Directory.GetFileSystemEntries(temp.Path("src")));
            }
        }

        [Fact]
        public void OpenHandsTheFileToTheProgramTiedToItsType()
        {
            using (TempFolder temp = new TempFolder())
            {
                // A desktop program for text files that copies the file it is given.
                Directory.CreateDirectory(temp.Path("data/applications"));
                Directory.CreateDirectory(temp.Path("config"));
                File.WriteAllText(temp.Path("data/applications/sbtest.desktop"),
                    "[Desktop Entry]\nType=Application\nName=sbtest\nExec=cp %f " + temp.Path("opened.txt") + "\nMimeType=text/plain;\n");
                File.WriteAllText(temp.Path("config/mimeapps.list"), "[Default Applications]\ntext/plain=sbtest.desktop\n");
                File.WriteAllText(temp.Path("note.txt"), "open me");
                string[] names = { "XDG_DATA_HOME", "XDG_CONFIG_HOME" };
                // The old values (null when unset) are kept so the finally block can put them
                // back, even when an assertion fails.
                string[] before = Array.ConvertAll(names, Environment.GetEnvironmentVariable);
                try
                {
                    // XDG_DATA_HOME and XDG_CONFIG_HOME point the lookup at the temporary data and
                    // config folders.
                    Environment.SetEnvironmentVariable(names[0], temp.Path("data"));
                    Environment.SetEnvironmentVariable(names[1], temp.Path("config"));
                    using (frmMain form = Start(temp.Root))
                    using (DialogAnswers answers = new DialogAnswers())
                    {
                        RunFromMenu(form, "note.txt", "Open");
                        // Open must hand the file over without showing any message.
                        Assert.Empty(answers.Messages);
                    }
                    // The program starts outside the test, so its copy is polled every 100 ms for
                    // up to 15 seconds before the content is checked.
                    Stopwatch waited = Stopwatch.StartNew();
                    while (!File.Exists(temp.Path("opened.txt")) && waited.Elapsed.TotalSeconds < 15) Thread.Sleep(100);
                    Assert.Equal("open me", File.ReadAllText(temp.Path("opened.txt")));
                }
                finally
                {
                    // Setting a variable back to null removes it, which restores a variable that
                    // was unset before.
                    for (int i = 0; i < names.Length; i++) Environment.SetEnvironmentVariable(names[i], before[i]);
                }
            }
        }

        private static void AssertLetGo(string path)
        {
            // Opens the file for read-write with FileShare.None and closes it at once. The test
            // fails with the exception if that exclusive open is refused, for example while the
            // preview still holds the file.
            File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        [Fact]
        public void TextPreviewShowsTheTextAndLetsTheFileGo()
        {
            using (TempFolder temp = new TempFolder())
            {
                // The first lambda writes the file at the given path; the second receives the
                // preview control and the messages shown.
                PreviewFile(temp, "note.txt", p => File.WriteAllText(p, "hello\nworld"), (preview, messages) =>
                {
                    Assert.Empty(messages);
                    Assert.IsType<TextPreview>(preview);
                    // The text is shown exactly as written, line break included.
                    Assert.Equal("hello\nworld", preview.Text);
                    AssertLetGo(temp.Path("note.txt"));
                });
            }
        }

        [Fact]
        public void ImagePreviewShowsTheImage()
        {
            using (TempFolder temp = new TempFolder())
            {
                PreviewFile(temp, "pic.png", p => { using (Bitmap b = new Bitmap(4, 3)) b.Save(p, ImageFormat.Png); }, (preview, messages) =>
                {
                    Assert.Empty(messages);
                    // The 4 by 3 size shows that the bitmap written to disk was the image loaded.
                    Assert.Equal(new Size(4, 3), ((ImagePreview)preview).Image.Size);
                });
            }
        }

        [Fact]
        public void CncPreviewColoursTheWordsAndLetsTheFileGo()
        {
            using (TempFolder temp = new TempFolder())
            {
                PreviewFile(temp, "part.nc", p => File.WriteAllText(p, "%\nN10 G1 X-5 F300\n"), (preview, messages) =>
                {
                    Assert.Empty(messages);
                    CNCPreview cnc = (CNCPreview)preview;
                    // The leading "%" is not shown; only the line break after it stays.
                    Assert.Equal("\nN10 G1 X-5 F300\n", cnc.Text);
                    // Each pair is a word's first occurrence and its expected colour. For "-5",
                    // only the minus sign is selected, because the selection is one character
                    // long.
                    foreach (var word in new[] { Tuple.Create("N", Color.Red), Tuple.Create("G", Color.HotPink), Tuple.Create("X", Color.Lime), Tuple.Create("-5", Color.Fuchsia), Tuple.Create("F", Color.Lime) })
                    {
                        cnc.Select(cnc.Text.IndexOf(word.Item1), 1);
                        Assert.Equal(word.Item2.ToArgb(), cnc.SelectionColor.ToArgb());
                    }
                    AssertLetGo(temp.Path("part.nc"));
                });
            }
        }

        /// <summary>
        /// The first two cases drop only the leading "%" and keep an unfinished comment "(" or a
        /// trailing "G". The third case has no "%" and is shown unchanged.
        /// </summary>
        [Theory]
        [InlineData("%\nN10 G0 X1 (", "\nN10 G0 X1 (")]
        [InlineData("%\nN10 X1 G", "\nN10 X1 G")]
        [InlineData("N10 G0 X1\nN20 G1 X5", "N10 G0 X1\nN20 G1 X5")]
        public void CncPreviewTakesTextStartingWithAnNLineOrEndingInAParenthesisOrAG(string gcode, string shown)
        {
            using (TempFolder temp = new TempFolder())
            {
                PreviewFile(temp, "end.nc", p => File.WriteAllText(p, gcode), (preview, messages) =>
                {
                    Assert.Empty(messages);
                    Assert.Equal(shown, preview.Text);
                });
            }
        }

        [Fact]
        public void HtmlPreviewTakesThePage()
        {
            using (TempFolder temp = new TempFolder())
            {
                PreviewFile(temp, "page.html", p => File.WriteAllText(p, "<p>hi</p>"), (preview, messages) =>
                {
                    Assert.Empty(messages);
                    // Only the control type is checked; the page content is not read back.
                    Assert.IsType<HtmlPreview>(preview);
                });
            }
        }

        [Fact]
        public void ATypeWithNoPreviewSaysSo()
        {
            using (TempFolder temp = new TempFolder())
            {
                PreviewFile(temp, "thing.xyz", p => File.WriteAllText(p, "?"), (preview, messages) =>
                {
                    // With no preview for the type, the callback gets null and a single message.
                    Assert.Null(preview);
                    Assert.Equal(new[] { "Preview not available" }, messages);
                });
            }
        }
    }
}
