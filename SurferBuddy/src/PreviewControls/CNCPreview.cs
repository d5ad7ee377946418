/*
 * Read-only rich text box that shows a G-code file and colours it in place using the control's own
 * selection. Preview loads the file, drops anything before the first line starting with N, sets
 * Text, then runs colorizeLineNumbers and colorizeXYZParameters in that order. Both colour passes
 * scan Text one character at a time, move SelectionStart and SelectionLength over a word and set
 * SelectionColor, so they only work after Text is set. The numberOfLines field is zeroed by the
 * colour passes and filled by getNumberOfLines, which counts line breaks.
 */
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using SurferBuddy.Interfaces;

namespace SurferBuddy.PreviewControls
{
    public class CNCPreview : RichTextBox, IPreview
    {
        /// <summary>
        /// Holds the last line-break count from getNumberOfLines; both colour passes set it back to
        /// zero.
        /// </summary>
        private int numberOfLines;

        public CNCPreview()
            : base()
        {
            Multiline = true;
            ReadOnly = true;
            BackColor = Color.Black;
            ForeColor = Color.Cyan;
            Font = new Font("Courier New", 16, FontStyle.Bold);
        }

        #region IPreview Members

        public void Preview(string path)
        {
            // The same look as in the constructor is applied again before each load.
            Multiline = true;
            ReadOnly = true;
            BackColor = Color.Black;
            ForeColor = Color.Cyan;
            Font = new Font("Courier New", 16, FontStyle.Bold);
            StreamReader freader = new StreamReader(path);
            string Atext = freader.ReadToEnd();
            freader.Close();
            // Text before the first line that starts with N is dropped; a file that starts with an
            // N line is kept whole.
            var nIndex = Atext.StartsWith("N") ? 0 : Atext.IndexOf("\nN", 0);
            if (nIndex < 0)
            {
                // With no line led by N, this message replaces the text and neither colour pass
                // runs.
                Text = "No Valid G-CODE FOUND";
                return;
            }
            // IndexOf points at the line break before the N, so that break is kept: for "%\nN10
            // X1" nIndex is 1 and Text becomes "\nN10 X1".
            Atext = Atext.Substring(nIndex, Atext.Length - nIndex);
            Text = Atext;
            colorizeLineNumbers();
            colorizeXYZParameters();
        }

        /// <summary>
        /// Marks each line's number word red. Only the first character of a line is tested, because
        /// any other line is skipped up to its line break and the for loop then steps past that
        /// break.
        /// </summary>
        public void colorizeLineNumbers()
        {
            if (this.Text.Length < 1)
                return;

            string Atext = this.Text;
            if (Atext.Length < 1)
                return;

            numberOfLines = 0;
            int charIndex;
            for (charIndex = 0; charIndex < Atext.Length; charIndex++)
            {
                SelectionStart = charIndex;
                if (Atext[charIndex] == 'N')
                {
                    SelectionStart = charIndex;
                    charIndex++;
                    // Takes up to eight characters that are digits, ':', space or '.', and stops
                    // at the first other one because a miss no longer moves charIndex. For "N10
                    // G01" this covers "N10 " (start 0, length 4) and leaves G for the other pass.
                    for (var i = 0; i < 8; i++)
                    {
                        if (charIndex >= Atext.Length)
                            break;

                        if (((Atext[charIndex] > '/') & (Atext[charIndex] < ';')) ||
                            (Atext[charIndex] == ' ') ||
                            (Atext[charIndex] == '.'))
                            charIndex++;
                    }
                    SelectionLength = charIndex - SelectionStart;
                    SelectionColor = Color.Red;
                }
                while (charIndex < Atext.Length && Atext[charIndex] != '\n')
                {
                    charIndex++;
                }
            }
        }

        /// <summary>
        /// Colours words by their leading letter anywhere in the text: ( or ) starts a cyan run to
        /// the line break, X Y Z I J give a lime letter and a fuchsia value, G is hot pink, M S T
        /// turquoise and F lime. Any other character is passed one at a time.
        /// </summary>
        public void colorizeXYZParameters()
        {
            int L = this.Text.Length;
            int charIndex = 0;
            int i = 0;
            string Atext = this.Text;
            if (Atext.Length < 1)
                return;

            numberOfLines = 0;
            for (charIndex = 0; ;)
            {
                SelectionStart = charIndex;
                if (charIndex >= L) break;
                // The run stops before the line break, so letters after a parenthesis on that line
                // are not coloured again.
                if (Atext[charIndex] == ')' || Atext[charIndex] == '(')
                {
                    charIndex++;
                    while (charIndex < Atext.Length && Atext[charIndex] != '\n')
                    {
                        charIndex++;
                        if (charIndex > Atext.Length - 1)
                            break;
                    }
                    SelectionLength = charIndex - SelectionStart;
                    SelectionColor = Color.Cyan;
                    continue;
                }
                else if (Atext[charIndex] == 'X' ||
                    Atext[charIndex] == 'Y' ||
                    Atext[charIndex] == 'Z' ||
                    Atext[charIndex] == 'I' ||
                    Atext[charIndex] == 'J')
                {
                    SelectionStart = charIndex; SelectionLength = 1; SelectionColor = Color.Lime;
                    charIndex++;
                    if (charIndex == Atext.Length) return;
                    SelectionStart = charIndex;
                    // The value takes up to eight digits, ':', space, '.' or '-', so "X-1.5 Y2"
                    // colours "-1.5 " (start 1, length 5). Only this branch admits '-'.
                    for (i = 0; i < 8; i++)
                    {
                        if (((Atext[charIndex] > '/') & (Atext[charIndex] < ';')) ||
                            (Atext[charIndex] == ' ') ||
                            (Atext[charIndex] == '.') ||
                            (Atext[charIndex] == '-'))
                            charIndex++;
                        // Reaching the end of the text inside a value ends the whole pass at once,
                        // before that value is coloured.
                        if (charIndex == Atext.Length) return;
                    }
                    SelectionLength = charIndex - SelectionStart;
                    SelectionColor = Color.Fuchsia;
                    continue;
                }
                else if (Atext[charIndex] == 'G')
                {
                    SelectionStart = charIndex;
                    charIndex++;
                    if (charIndex == Atext.Length) return;
                    // G, M, S, T and F words take up to five more such characters without '-', and
                    // their colour covers the letter too.
                    for (i = 0; i < 5; i++)
                    {
                        if (((Atext[charIndex] > '/') & (Atext[charIndex] < ';')) ||
                            (Atext[charIndex] == ' ') ||
                            (Atext[charIndex] == '.'))
                            charIndex++;
                        if (charIndex == Atext.Length) return;
                    }
                    SelectionLength = charIndex - SelectionStart;
                    SelectionColor = Color.HotPink;
                    continue;
                }
                else if (Atext[charIndex] == 'M' ||
                    Atext[charIndex] == 'S' ||
                    Atext[charIndex] == 'T')
                {
                    SelectionStart = charIndex;
                    charIndex++;
                    if (charIndex == Atext.Length) return;

                    for (i = 0; i < 5; i++)
                    {
                        if (((Atext[charIndex] > '/') & (Atext[charIndex] < ';')) ||
                            (Atext[charIndex] == ' ') ||
                            (Atext[charIndex] == '.'))
                            charIndex++;
                        if (charIndex == Atext.Length) return;
                    }
                    SelectionLength = charIndex - SelectionStart;
                    SelectionColor = Color.Turquoise;
                    continue;
                }
                else if (Atext[charIndex] == 'F')
                {
                    SelectionStart = charIndex;
                    charIndex++;
                    if (charIndex == Atext.Length) return;
                    for (i = 0; i < 5; i++)
                    {
                        if (((Atext[charIndex] > '/') & (Atext[charIndex] < ';')) ||
                            (Atext[charIndex] == ' ') ||
                            (Atext[charIndex] == '.'))
                            charIndex++;
                        if (charIndex == Atext.Length) return;
                    }
                    SelectionLength = charIndex - SelectionStart;
                    SelectionColor = Color.Lime;
                    continue;
                }
                charIndex++;
                if (charIndex >= Atext.Length) break;
            }
        }

        /// <summary>
        /// Counts line breaks in this control's own text.
        /// </summary>
        public int getNumberOfLines()
        {
            return getNumberOfLines(this);
        }

        public int getNumberOfLines(RichTextBox WorkBox)
        {
            int charIndex;
            string Atext = WorkBox.Text;
            if (Atext.Length < 1)
                return 0;
            numberOfLines = 0;
            // Only '\n' characters are counted, so "a\nb" gives 1 and a last line without a break
            // is not counted. Empty text gives 0.
            for (charIndex = 0; charIndex < Atext.Length; charIndex++)
            {
                if (Atext[charIndex] == '\n') numberOfLines++;
            }
            return numberOfLines;
        }

        #endregion
    }
}
