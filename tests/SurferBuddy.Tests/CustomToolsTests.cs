/*
 * Checks three custom controls by driving them directly rather than through a form: a VT100
 * emulator fed escape sequences, an oriented text label painted onto a bitmap, and the shell icon
 * lookup for a missing file. The emulator test reads its RichTextBox back by character offset, so
 * it depends on every screen row having a fixed width. The label test calls OnPaint with a
 * bitmap's Graphics and scans the pixels, so it needs no window on screen.
 */
using CustomControl.OrientAbleTextControls;
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using Orientation = CustomControl.OrientAbleTextControls.Orientation;

namespace SurferBuddy.Tests
{
    // The emulator pastes through the clipboard, so it runs apart from other window tests.
    [Collection("UI")]
    public class CustomToolsTests
    {
        [Fact]
        public void Vt100ScreenFollowsCursorColourAndClear()
        {
            // The emulator is disposed at the end of the block, and its RichTextBox is reached
            // through the public richTextBox1 field.
            using (Vt100Emulator.Vt100Emulator vt = new Vt100Emulator.Vt100Emulator())
            {
                RichTextBox box = vt.richTextBox1;
                vt.processInputString("\x1b[2;3H\x1b[0;31;1mRed\x1b[0;7mRev\x1b[4;1H\x1b[0;4mline4");
                string[] rows = box.Text.Split('\n');
                // Columns are 1-based, so column 3 leaves two spaces before "Red", and "Rev"
                // follows straight on.
                Assert.Equal("  RedRev", rows[1].TrimEnd());
                Assert.Equal("line4", rows[3].TrimEnd());
                // The expected position is the one last set by ESC[4;1H; the test expects writing
                // "line4" after it to leave these strings unchanged.
                Assert.Equal("4", vt.cursorLinePosition);
                Assert.Equal("1", vt.cursorColumnPosition);
                // Each row takes 81 characters of Text, so offset 81 + 2 is row 2, column 3, where
                // "Red" begins.
                box.Select(81 + 2, 3);
                Assert.Equal(Color.Red.ToArgb(), box.SelectionColor.ToArgb());
                Assert.True(box.SelectionFont.Bold);
                // "Rev" follows a 0 reset, so its colour is back to black and no longer red.
                box.Select(81 + 5, 3);
                Assert.Equal(Color.Black.ToArgb(), box.SelectionColor.ToArgb());
                // 3 * 81 is the first character of row 4, where the underlined "line4" starts.
                box.Select(3 * 81, 5);
                Assert.True(box.SelectionFont.Underline);

                vt.processInputString("\x1b[2J");
                Assert.Equal("", box.Text.Trim());
                // Lines has 26 entries after the clear, so the screen is refilled with its rows
                // rather than left as empty text.
                Assert.Equal(25, box.Lines.Length - 1);

                // A line or column of 0 is taken as 1.
                vt.processInputString("\x1b[0;0Htop\x1b[3;0Hrow3");
                rows = box.Text.Split('\n');
                Assert.Equal("top", rows[0].TrimEnd());
                Assert.Equal("row3", rows[2].TrimEnd());
            }
        }

        /// <summary>
        /// Paints the label in each orientation on white; returns whether any pixel came out dark.
        /// </summary>
        private static bool[] PaintsText(string text)
        {
            // One result per orientation, in this order, and the loop below fills the same index.
            Orientation[] orientations = { Orientation.Rotate, Orientation.Arc, Orientation.Circle };
            bool[] dark = new bool[orientations.Length];
            for (int i = 0; i < orientations.Length; i++)
                using (OrientedTextLabel0 label = new OrientedTextLabel0 { TextOrientation = orientations[i], Size = new Size(120, 120), ForeColor = Color.Black })
                using (Bitmap image = new Bitmap(120, 120))
                using (Graphics g = Graphics.FromImage(image))
                {
                    // When text is null, Text is never assigned, so the label paints with whatever
                    // it starts with.
                    if (text != null) label.Text = text;
                    g.Clear(Color.White);
                    // OnPaint is protected, so it is raised by name with the bitmap's Graphics,
                    // and the drawing lands in image.
                    ControlEvents.Raise(label, "OnPaint", new PaintEventArgs(g, label.ClientRectangle));
                    // The scan stops at the first pixel darker than 0.5 brightness. Against the
                    // white background, only the black ForeColor text can produce one.
                    for (int x = 0; x < 120 && !dark[i]; x++)
                        for (int y = 0; y < 120 && !dark[i]; y++)
                            dark[i] = image.GetPixel(x, y).GetBrightness() < 0.5f;
                }
            return dark;
        }

        [Fact]
        public void OrientedTextLabelDrawsItsTextInEachOrientationAndNothingBeforeItIsSet()
        {
            Assert.Equal(new[] { true, true, true }, PaintsText("Text round"));
            // A label whose Text was never set must leave the bitmap all white in every
            // orientation.
            Assert.Equal(new[] { false, false, false }, PaintsText(null));
        }

        [Fact]
        public void ShellIconOfMissingFileIsTheUnknownFileImage()
        {
            // The file is never created, so both the small and the large lookup take the path of a
            // file that does not exist.
            using (TempFolder temp = new TempFolder())
                foreach (Func<string, Icon> shellIcon in new Func<string, Icon>[] { ShellIcon.GetSmallIcon, ShellIcon.GetLargeIcon })
                    using (Icon icon = shellIcon(temp.Path("missing.txt")))
                    using (Bitmap image = icon.ToBitmap())
                    {
                        Assert.Equal(new Size(16, 16), icon.Size);
                        // An alpha of 0 at the centre means the middle of the returned image is
                        // fully transparent.
                        Assert.Equal(0, image.GetPixel(8, 8).A);
                    }
        }
    }
}
