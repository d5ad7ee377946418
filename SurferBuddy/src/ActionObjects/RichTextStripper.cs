/*
 * Copies MTEXT content into a builder one character at a time. Grouping braces are dropped, \P and
 * \N become line feeds, \~ becomes a space, each formatting code is skipped through its closing
 * semicolon, stacked text is written as a fraction and \U+ escapes are decoded. For example
 * "{\fArial|b0;Hello\PWorld}" becomes "Hello" and "World" on two lines.
 */
using System.Globalization;
using System.Text;

namespace SurferBuddy.ActionObjects
{
    /// <summary>
    /// Turns MTEXT contents into plain text: formatting codes removed, \P as a new line.
    /// </summary>
    public static class RichTextStripper
    {
        public static string StripRichTextFormat(string text)
        {
            StringBuilder plain = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '{' || c == '}')
                    continue;
                // A backslash as the last character has no code after it, so it is copied as it
                // stands.
                if (c != '\\' || i + 1 >= text.Length)
                {
                    plain.Append(c);
                    continue;
                }
                // Moves i onto the code letter; each branch leaves i on the last character it
                // used, and the loop's i++ steps past it.
                char code = text[++i];
                switch (code)
                {
                    case 'P':
                    case 'N':
                        plain.Append('\n');
                        break;
                    case '~':
                        plain.Append(' ');
                        break;
                    case 'L': case 'l': case 'O': case 'o': case 'K': case 'k':
                        break;
                    // Codes with a value up to ';': font, height, colour, width, tracking, slant,
                    // alignment, paragraph.
                    case 'A': case 'C': case 'c': case 'F': case 'f': case 'H': case 'Q': case 'T': case 'W': case 'p':
                        {
                            // i lands on the ';' so reading resumes after it; with no ';' the rest
                            // of the text is skipped.
                            int end = text.IndexOf(';', i);
                            i = end < 0 ? text.Length : end;
                        }
                        break;
                    // Stacked text "\Sa^b;" (or a/b, a#b) becomes a/b.
                    case 'S':
                        {
                            int end = text.IndexOf(';', i);
                            // For "\S1^2;" i is on 'S' and end is on ';', so the substring is
                            // "1^2" and "1/2" is written.
                            string stack = text.Substring(i + 1, (end < 0 ? text.Length : end) - i - 1);
                            plain.Append(stack.Replace('^', '/').Replace('#', '/'));
                            i = end < 0 ? text.Length : end;
                        }
                        break;
                    // \U+XXXX: a Unicode character.
                    case 'U':
                        // Needs '+' and four hex digits, so i+5 must be in range: "\U+0041" writes
                        // 'A' and leaves i on the last digit.
                        if (i + 5 < text.Length && text[i + 1] == '+' &&
                            int.TryParse(text.Substring(i + 2, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int unicode))
                        {
                            plain.Append((char)unicode);
                            i += 5;
                        }
                        else
                            plain.Append(code);
                        break;
                    default:
                        // \\, \{ and \} stand for the character itself.
                        plain.Append(code);
                        break;
                }
            }
            return plain.ToString();
        }
    }
}
