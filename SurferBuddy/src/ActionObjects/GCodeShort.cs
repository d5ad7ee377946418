/*
 * Parses single G-code text lines into per-letter numeric values, a compressed command code, a
 * tool slot and a feature type, and can re-emit a line with scaled coordinates. GCodeShort keeps
 * the raw ASCII bytes in text; the Text setter or parse(PARSE_MODE) decodes them and feeds parse,
 * which splits the line into letter words and hands each finished word to ProcessLastArgument.
 * Absent values carry the sentinel -99999, which the has* properties test. GetString builds its
 * search strings from the parsed fields, so the stored text must have been parsed before scaling.
 * The remaining classes are plain data records for points, travels and lines, plus a list of lines
 * tied to GL buffer names.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace SurferBuddy.ActionObjects
{
    /// <summary>
    /// Plain data record with no behaviour in this file; its fields stay at zero until a caller
    /// assigns them.
    /// </summary>
    public class GCodePoint
    {
        public float e;
        public float dist;
        public double d;
        public double f;

        public Vector3 p;

        public int fline;
        public int layer;
        public int element;
    }


    /// <summary>
    /// Plain data record for a segment from p1 to p2; nothing in this file fills or reads it.
    /// </summary>
    public class GCodeTravel
    {
        public Vector3 p1;
        public Vector3 p2;

        public double dist;
        public int fline;
        public int layer;
    }

    /// <summary>
    /// Plain data record for a segment from p1 to p2 with its own velocity and e values; no logic
    /// here reads it.
    /// </summary>
    public class GCodeLine
    {
        public Vector3 p1;
        public Vector3 p2;
        public float velocity;
        public double dist;
        public float e;
        public int fline;
        public int layer;
    }

    /// <summary>
    /// Pairs a list of GCodeLine records with GL buffer names held in buf; hasBuf tells Dispose
    /// whether those names must be released.
    /// </summary>
    public class GcodeSegLine
    {
        public int[] buf = new int[3];
        public bool hasBuf;

        public List<GCodeLine> lineLists = new List<GCodeLine>();
        public int LinesBuffered;

        /// <summary>
        /// GL.DeleteBuffers needs a current OpenGL context on the calling thread, so call this
        /// where the buffers were created; the list is cleared in either case.
        /// </summary>
        public void Dispose()
        {
            lineLists.Clear();
            if (hasBuf)
                GL.DeleteBuffers(2, buf);
        }
    }

    public class GCodeShort : IDisposable
    {
        /// <summary>
        /// One field per G-code letter, narrowed from double to float as each word is parsed. The
        /// string constructor and each parse call set them to -99999, the value the has* properties
        /// treat as absent.
        /// </summary>
        public float a, b, c, d, x, y, z, e, t, f, i, j, k, h, s, p, executeTime;
        public bool NewLayer;
        public bool hasHeadNumber;
        public int layer;
        public int LineNumber;
        /// <summary>
        /// Set only by G and M words in ProcessLastArgument and never reset by parse, so a line
        /// with no mapped G or M word keeps the previous line's value.
        /// </summary>
        public int compressedCommand;
        public int tool;
        private int flags = 0x0;
        public byte[] text;
        /// <summary>
        /// The setter stores the bytes before parsing, which matters because a T word checks
        /// text[0]. Characters outside ASCII are encoded as '?', so the getter may not return the
        /// string that was set.
        /// </summary>
        public string Text
        {
            get { return Encoding.ASCII.GetString(text); }
            set { text = Encoding.ASCII.GetBytes(value); parse(value); }
        }

        public GcodeShortType Type = GcodeShortType.None;
        public int HeadIndex = -99999;

        /// <summary>
        /// Leaves every letter field at 0, so each has* property reports true until the string
        /// constructor or a parse call sets the sentinel.
        /// </summary>
        public GCodeShort() { }
        /// <summary>
        /// Stores the line without parsing it; call parse() afterwards to fill the values.
        /// HeadIndex keeps its -99999 default.
        /// </summary>
        public GCodeShort(string cmd)
        {
            text = Encoding.ASCII.GetBytes(cmd);
            a = b = c = d = x = y = z = e = f = i = j = k = h = s = p = t = -99999;
        }
        public void Dispose() { }
        public int HEADINDEX
        {
            // HeadIndex already holds the converted slot (-99999 when absent).
            get { return HeadIndex; }
            set { HeadIndex = value; }
        }
        public bool hasA
        {
            get { return a != -99999; }
        }
        public bool hasB
        {
            get { return b != -99999; }
        }
        public bool hasC
        {
            get { return c != -99999; }
        }
        public bool hasD
        {
            get { return d != -99999; }
        }
        public bool hasX
        {
            get { return x != -99999; }
        }
        public bool hasY
        {
            get { return y != -99999; }
        }
        public bool hasZ
        {
            get { return z != -99999; }
        }
        public bool hasE
        {
            get { return e != -99999; }
        }
        public bool hasF
        {
            get { return f != -99999; }
        }
        public bool hasH
        {
            get { return h != -99999; }
        }
        public bool hasI
        {
            get { return i != -99999; }
        }
        public bool hasJ
        {
            get { return j != -99999; }
        }
        public bool hask
        {
            get { return k != -99999; }
        }
        public bool hasS
        {
            get { return s != -99999; }
        }
        public bool hasP
        {
            get { return p != -99999; }
        }
        /// <summary>
        /// Follows HeadIndex, which parse resets, whereas the hasHeadNumber field is set by a T
        /// word but never cleared, so the two can disagree after a reparse.
        /// </summary>
        public bool hasheadnumber
        {
            get { return HeadIndex != -99999; }
        }

        /// <summary>
        /// Applies one finished word, letter plus collected number text, to the fields. Returns
        /// true only for G and M words, which lets parse decide whether a trailing comment is
        /// classified; every other letter, and the ' ' placeholder, returns false.
        /// </summary>
        public bool ProcessLastArgument(char CmdChar, string val)
        {
            if (CmdChar == ' ')
                return false;

            double myVal;
            // On failure TryParse leaves myVal at 0, so a bare letter counts as zero: "G" alone
            // becomes G0 and "X" alone sets x to 0.
            double.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat, out myVal);

            switch (CmdChar)
            {
                case 'G':
                    // The cast truncates, so G1.5 acts as G1. Several codes share a value, for
                    // example G28 and G161 both give 4 and G81 to G83 all give 22; any G number
                    // not listed leaves compressedCommand unchanged.
                    switch ((int)myVal)
                    {
                        case 0: compressedCommand = 50; break;
                        case 1: compressedCommand = 1; break;
                        case 2: compressedCommand = 2; break;
                        case 3: compressedCommand = 3; break;
                        case 12: compressedCommand = 12; break;
                        case 13: compressedCommand = 13; break;
                        case 28: compressedCommand = 4; break;
                        case 161: compressedCommand = 4; break;
                        case 162: compressedCommand = 5; break;
                        case 53: compressedCommand = 53; break;
                        case 54: compressedCommand = 54; break;
                        case 55: compressedCommand = 55; break;
                        case 56: compressedCommand = 56; break;
                        case 57: compressedCommand = 57; break;
                        case 58: compressedCommand = 58; break;
                        case 59: compressedCommand = 59; break;
                        case 81: compressedCommand = 22; break;
                        case 82: compressedCommand = 22; break;
                        case 83: compressedCommand = 22; break;
                        case 84: compressedCommand = 23; break;
                        case 90: compressedCommand = 6; break;
                        case 91: compressedCommand = 7; break;
                        case 92: compressedCommand = 8; break;
                    }
                    // Returns true even for an unlisted G number.
                    return true;
                case 'M':
                    int value = (int)myVal;
                    if (value == 82)
                        compressedCommand = 9;

                    if (value == 83)
                        compressedCommand = 10;

                    if (value == 790)
                        NewLayer = true;
                    return true;
                case 'T':
                    // Reads the stored byte array, not the string being parsed, so a T word counts
                    // only when text holds the same line and it begins with 'T'; "G1 T2" leaves
                    // tool untouched.
                    if (text[0] == 'T')
                    {
                        tool = (int)myVal;
                        HeadIndex = convertToHeadIndex(tool);
                        hasHeadNumber = true;
                    }
                    break;
                case 'X': x = (float)myVal; break;
                case 'Y': y = (float)myVal; break;
                case 'Z': z = (float)myVal; break;
                case 'A': a = (float)myVal; break;
                case 'B': b = (float)myVal; break;
                case 'C': c = (float)myVal; break;
                case 'D': d = (float)myVal; break;
                case 'I': i = (float)myVal; break;
                case 'J': j = (float)myVal; break;
                case 'K': k = (float)myVal; break;
                case 'E': e = (float)myVal; break;
                case 'F': f = (float)myVal; break;
                case 'H': h = (float)myVal; break;
                case 'S': s = (float)myVal; break;
                case 'P': p = (float)myVal; break;
            }

            return false;
        }

        /// <summary>
        /// The argument starts at the semicolon itself, so a match needs exactly one space and a
        /// lowercase prefix: "; infill" gives Infill, while ";infill" or "; Infill" give None.
        /// </summary>
        private void parseCommentIntotype(string comment)
        {
            if (comment.StartsWith("; inf"))
            {
                Type = GcodeShortType.Infill;
                return;
            }
            if (comment.StartsWith("; per"))
            {
                Type = GcodeShortType.Perimeter;
                return;
            }
            if (comment.StartsWith("; bri"))
            {
                Type = GcodeShortType.Brim;
                return;
            }
            if (comment.StartsWith("; ski"))
            {
                Type = GcodeShortType.Skirt;
                return;
            }
            Type = GcodeShortType.None;
        }


        /// <summary>
        /// Maps a tool number to a slot, truncating any fraction. Two inputs often share a slot,
        /// such as 2 and 13 both giving 2, and 5 and 16 giving 10. Any number not listed, for
        /// example 50, returns 0, the same as tool 0.
        /// </summary>
        public int convertToHeadIndex(float headnumber)
        {
            int ret = 0;
            switch ((int)headnumber)
            {
                case 0:     // EXTRUDER 1
                case 11:
                    ret = 0;
                    break;
                case 1:     // EXTRUDER 2
                case 12:
                    ret = 1;
                    break;
                case 2:     // EXTRUDER 3
                case 13: // header 1
                    ret = 2;
                    break;
                case 3:     // EXTRUDER 4
                case 14: // header 2
                    ret = 3;
                    break;
                case 4:     // EXTRUDER 5
                case 15: // header 3
                    ret = 4;
                    break;
                case 5:     // EXTRUDER 6
                case 16: // Heated Bed
                    ret = 10;
                    break;
                case 6:     // EXTRUDER 7
                case 21: // SPINDLE
                    ret = 5;
                    break;
                case 7:     // EXTRUDER 8
                case 22: // LASER
                    ret = 6;
                    break;
                case 8:     // EXTRUDER 9
                case 23:    // COOLANT
                    ret = 7;
                    break;
                case 9:     // EXTRUDER 10
                case 24:  // AXIS A
                    ret = 8;
                    break;
                case 25:  // AXIS B
                    ret = 9;
                    break;
                case 26:
                    ret = 12;
                    break;
                case 41:    // PROBE
                    ret = 11;
                    break;
                case 91:    // Heated Bed 1
                    ret = 13;
                    break;
                case 92:    // Heated Bed 2
                    ret = 14;
                    break;
            }
            return ret;
        }
        /// <summary>
        /// Decodes the stored bytes and dispatches on mode; a mode other than GCODE or POINTCLOUD
        /// does nothing, and text must already be set.
        /// </summary>
        public void parse(PARSE_MODE Mode = PARSE_MODE.GCODE)
        {
            if (Mode == PARSE_MODE.GCODE)
            {
                parse(Encoding.ASCII.GetString(text));
                return;
            }
            if (Mode == PARSE_MODE.POINTCLOUD)
            {
                parsePointCloud(Encoding.ASCII.GetString(text));
            }

        }


        /// <summary>
        /// Uses float.Parse with the invariant culture (dot decimals), so a malformed number
        /// throws. A line that is empty or does not start with 'X' leaves every value absent.
        /// </summary>
        public void parsePointCloud(string line)
        {
            flags = 0xFFFFF;

            a = b = c = d = x = y = z = e = f = i = j = k = h = s = p = -99999;
            string[] cmds = line.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (cmds.Length == 0)
            {
                return;
            }
            // The test is on the raw line, not the first token, so a line with a leading space is
            // ignored even though Split would drop that space.
            if (line[0] != 'X') return;

            // Example: "X1.5,Y2 Z3 G7" yields x=1.5, y=2, z=3 and i=7; tokens of one character and
            // letters outside the switch are skipped.
            foreach (string ii in cmds)
            {
                if (ii.Length >= 2)
                {
                    char tag = ii[0];
                    string val = ii.Substring(1);
                    switch (tag)
                    {
                        case 'X': x = float.Parse(val, CultureInfo.InvariantCulture); break;
                        case 'Y': y = float.Parse(val, CultureInfo.InvariantCulture); break;
                        case 'Z': z = float.Parse(val, CultureInfo.InvariantCulture); break;
                        case 'E': e = float.Parse(val, CultureInfo.InvariantCulture); break;
                        case 'F': f = float.Parse(val, CultureInfo.InvariantCulture); break;
                        // A G value is stored in i, not in a field of its own.
                        case 'G': i = float.Parse(val, CultureInfo.InvariantCulture); break;

                    }
                }
            }
            return;
        }
        /// <summary>
        /// Parses one line in a single pass: a recognised letter closes the previous word, digits,
        /// signs and '.' build its number, and space or comma close it. Example: "G1 X10.5 E-2"
        /// sets compressedCommand=1, x=10.5 and e=-2. compressedCommand, NewLayer, tool and Type
        /// are not reset here.
        /// </summary>
        public void parse(string GcodeLine)
        {
            flags = 0xFFFFF;

            a = b = c = d = x = y = z = e = f = i = j = k = h = s = p = -99999;
            // The hasHeadNumber field is not reset alongside HeadIndex.
            HeadIndex = -99999;

            if (GcodeLine == null)
                return;

            // A whole-line comment leaves every value absent and Type unchanged.
            if (GcodeLine.Length == 0 || GcodeLine[0] == ';')
                return;

            int index = 0;
            int length = GcodeLine.Length;
            char CmdChar = ' ';
            string LastArgument = "";
            // Becomes true once any G or M word has been processed before a semicolon.
            bool ret = false;
            // Each recognised letter closes the previous word and opens a new one. Characters with
            // no case (lowercase letters, tabs) are skipped without closing the word, so their
            // digits join the current number.
            foreach (char ch in GcodeLine)
            {
                switch (ch)
                {
                    case 'A':
                        ret |= ProcessLastArgument(CmdChar, LastArgument);
                        CmdChar = 'A';
                        LastArgument = "";
                        break;
                    case 'B':
                        ret |= ProcessLastArgument(CmdChar, LastArgument);
                        CmdChar = 'B';
                        LastArgument = "";
                        break;
                    case 'C':
                        ret |= ProcessLastArgument(CmdChar, LastArgument);
                        CmdChar = 'C';
                        LastArgument = "";
                        break;
                    case 'X':
                        ret |= ProcessLastArgument(CmdChar, LastArgument);
                        CmdChar = 'X';
                        LastArgument = "";
                        break;
                    case 'Y':
                        ret |= ProcessLastArgument(CmdChar, LastArgument);
                        CmdChar = 'Y';
                        LastArgument = "";
                        break;
                    case 'Z':
                        ret |= ProcessLastArgument(CmdChar, LastArgument);
                        CmdChar = 'Z';
                        LastArgument = "";
                        break;
                    case 'E':
                        ret |= ProcessLastArgument(CmdChar, LastArgument);
                        CmdChar = 'E';
                        LastArgument = "";
                        break;
                    case 'F':
                        ret |= ProcessLastArgument(CmdChar, LastArgument);
                        CmdChar = 'F';
                        LastArgument = "";
                        break;
                    case 'I':
                        ret |= ProcessLastArgument(CmdChar, LastArgument);
                        CmdChar = 'I';
                        LastArgument = "";
                        break;
                    case 'J':
                        ret |= ProcessLastArgument(CmdChar, LastArgument);
                        CmdChar = 'J';
                        LastArgument = "";
                        break;
                    case 'K':
                        ret |= ProcessLastArgument(CmdChar, LastArgument);
                        CmdChar = 'K';
                        LastArgument = "";
                        break;
                    case 'G':
                        ret |= ProcessLastArgument(CmdChar, LastArgument);
                        CmdChar = 'G';
                        LastArgument = "";
                        break;
                    case 'H':
                        ret |= ProcessLastArgument(CmdChar, LastArgument);
                        CmdChar = 'H';
                        LastArgument = "";
                        break;
                    case 'M':
                        ret |= ProcessLastArgument(CmdChar, LastArgument);
                        CmdChar = 'M';
                        LastArgument = "";
                        break;
                    case 'S':
                        ret |= ProcessLastArgument(CmdChar, LastArgument);
                        CmdChar = 'S';
                        LastArgument = "";
                        break;
                    case 'D':
                        ret |= ProcessLastArgument(CmdChar, LastArgument);
                        CmdChar = 'D';
                        LastArgument = "";
                        break;
                    case 'P':
                        ret |= ProcessLastArgument(CmdChar, LastArgument);
                        CmdChar = 'P';
                        LastArgument = "";
                        break;
                    case 'T':
                        ret |= ProcessLastArgument(CmdChar, LastArgument);
                        CmdChar = 'T';
                        LastArgument = "";
                        break;

                    case '.':
                    case '-':
                    case '+':
                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                        LastArgument += ch.ToString();
                        break;

                    case ' ':
                    case ',':
                        // After a separator CmdChar is ' ', so stray digits that follow are
                        // collected but dropped by ProcessLastArgument.
                        ret |= ProcessLastArgument(CmdChar, LastArgument);
                        CmdChar = ' ';
                        LastArgument = "";
                        break;

                    case ';':
                        ret |= ProcessLastArgument(CmdChar, LastArgument);
                        CmdChar = ' ';
                        LastArgument = "";
                        // A comment is classified only after a G or M word, so "X10 ; inf" keeps
                        // the previous Type.
                        if (ret)
                        {
                            // index has not yet been advanced past the semicolon, so the substring
                            // starts with ';', which parseCommentIntotype expects.
                            LastArgument = GcodeLine.Substring(index, length - index);
                            parseCommentIntotype(LastArgument);
                        }
                        return;
                }
                index++;
            }
            // A line ending in a letter with no digits, such as "M104 S", skips the last word,
            // whereas the same word followed by a space would be processed as zero.
            if (LastArgument == "")
                return;

            ProcessLastArgument(CmdChar, LastArgument);


        }

        /// <summary>
        /// Finds the first occurrence of oldsz, widens it to the next space or the end of the
        /// string, and replaces every occurrence of that widened word. Example: in "G1 X10.50 Y2" a
        /// search for "X10.5" widens to "X10.50", so no stray "0" remains.
        /// </summary>
        private string ReplaceFT(string sz, string oldsz, string newsz)
        {
            int idx = sz.IndexOf(oldsz);
            if (idx == -1)
                return sz;
            int idx1 = sz.IndexOf(' ', idx);
            if (idx1 == -1)
                idx1 = sz.Length;
            oldsz = sz.Substring(idx, idx1 - idx);
            return sz.Replace(oldsz, newsz);
        }

        /// <summary>
        /// Returns the stored text unchanged when all scales are 1, when it is shorter than two
        /// bytes, or when it does not start with 'G'. Otherwise X, Y and Z are scaled by their own
        /// factors; E and F are left as written. Example: "G1 X10 Y5" with scaleX 2 becomes "G1 X20
        /// Y5".
        /// </summary>
        public string GetString(float scaleX = 1, float scaleY = 1, float scaleZ = 1)
        {
            if (scaleX == 1 && scaleY == 1 && scaleZ == 1)
                return Encoding.ASCII.GetString(text);

            if (text.Length < 2)
                return Encoding.ASCII.GetString(text);

            if (text[0] != 'G')
                return Encoding.ASCII.GetString(text);

            string cmd = Encoding.ASCII.GetString(text);

            string oldcmd;
            string newcmd;

            if (hasX)
            {
                // Both strings use invariant float formatting, as parse reads the text. If the
                // text spells the number differently (for example "X010"), the search misses and
                // that word stays unscaled.
                oldcmd = "X" + x.ToString(CultureInfo.InvariantCulture);
                newcmd = "X" + (x * scaleX).ToString(CultureInfo.InvariantCulture);
                cmd = ReplaceFT(cmd, oldcmd, newcmd);
            }
            if (hasY)
            {
                oldcmd = "Y" + y.ToString(CultureInfo.InvariantCulture);
                newcmd = "Y" + (y * scaleY).ToString(CultureInfo.InvariantCulture);
                cmd = ReplaceFT(cmd, oldcmd, newcmd);
            }

            if (hasZ)
            {
                oldcmd = "Z" + z.ToString(CultureInfo.InvariantCulture);
                newcmd = "Z" + (z * scaleZ).ToString(CultureInfo.InvariantCulture);
                cmd = ReplaceFT(cmd, oldcmd, newcmd);
            }

            if (hasI)
            {
                oldcmd = "I" + i.ToString(CultureInfo.InvariantCulture);
                newcmd = "I" + (i * scaleX).ToString(CultureInfo.InvariantCulture);
                cmd = ReplaceFT(cmd, oldcmd, newcmd);
            }
            if (hasJ)
            {
                oldcmd = "J" + j.ToString(CultureInfo.InvariantCulture);
                newcmd = "J" + (j * scaleY).ToString(CultureInfo.InvariantCulture);
                cmd = ReplaceFT(cmd, oldcmd, newcmd);
            }
            // Only the returned string carries the scaled values; text and the fields stay as
            // parsed.
            return cmd;
        }

    }
}
