using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace SurferBuddy.Tests
{
    // The emulator pastes through the clipboard, so it runs apart from other window tests.
    [Collection("UI")]
    public class CustomToolsTests
    {
        [Fact]
        public void Vt100ScreenFollowsCursorColourAndClear()
        {
            using (Vt100Emulator.Vt100Emulator vt = new Vt100Emulator.Vt100Emulator())
            {
                RichTextBox box = vt.richTextBox1;
                vt.processInputString("\x1b[2;3H\x1b[0;31;1mRed\x1b[0;7mRev\x1b[4;1H\x1b[0;4mline4");
                string[] rows = box.Text.Split('\n');
                Assert.Equal("  RedRev", rows[1].TrimEnd());
                Assert.Equal("line4", rows[3].TrimEnd());
                Assert.Equal("4", vt.cursorLinePosition);
                Assert.Equal("1", vt.cursorRowPosition);
                box.Select(81 + 2, 3);
                Assert.Equal(Color.Red.ToArgb(), box.SelectionColor.ToArgb());
                Assert.True(box.SelectionFont.Bold);
                box.Select(81 + 5, 3);
                Assert.Equal(Color.Black.ToArgb(), box.SelectionColor.ToArgb());
                box.Select(3 * 81, 5);
                Assert.True(box.SelectionFont.Underline);

                vt.processInputString("\x1b[2J");
                Assert.Equal("", box.Text.Trim());
                Assert.Equal(25, box.Lines.Length - 1);
            }
        }

        [Fact]
        public void ShellIconOfMissingFileIsTheUnknownFileImage()
        {
            using (TempFolder temp = new TempFolder())
            using (Icon icon = ShellIcon.GetSmallIcon(temp.Path("missing.txt")))
            using (Bitmap image = icon.ToBitmap())
            {
                Assert.Equal(new Size(16, 16), icon.Size);
                Assert.Equal(0, image.GetPixel(8, 8).A);
            }
        }
    }
}
