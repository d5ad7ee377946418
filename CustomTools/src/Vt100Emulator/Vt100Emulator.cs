using System;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;

namespace Vt100Emulator
{
    /// <summary>
    /// User control that shows VT100 output in richTextBox1. The screen is 25 rows of blank text,
    /// and the cursor is a flat character offset (insertIndex) into that text, so every write
    /// overwrites characters instead of inserting them.
    /// </summary>
    public class Vt100Emulator : System.Windows.Forms.UserControl
    {
        /// Public fields
        public string cursorLinePosition = "";
        public string cursorColumnPosition = "";
        public RichTextBox richTextBox1;           
        Font CurrentFont = null;
        float CurrentFontSize;
        private RichTextBox richTextBoxDummy;
        /// TEST STRINGS
        string teststring = "\x1b[0m\x1b[1;1H86635\x1b[1;59H\x1b[0;0;0;0mSYS  2/12/10 15:11:52" +
        "\x1b[7;43H\x1b[0;0;0;4m1941\x1b[7;52H\x1b[0;0;0;0mFD30 HFRCA\x1b[6;43H\x1b[0;0;0;4m";
        string Yellowstring = "\x1b[2;1H\x1b[0;0;33;4mI am supposed to be a yellow message on line 2";         
            /// ESC[m    Turn off character attributes from SGR.
            ///ESC[a;...;Am    Set several attributes at once. For example, ESC[1;7m means display reverse video bold facing characters. Attributes can be any of the SGR attribute settings.
        string Redstring = "\x1b[3;1H\x1b[0;0;31;4mI am supposed to be a Red message on line 3 \x1b[7m This should be in reverse"; 

        /// <summary>
        /// Each row holds the blank line written by ClearTerminalScreen plus its '\n', so this must
        /// equal that line's length plus one. Changing either one alone misplaces every cursor
        /// move.
        /// </summary>
        private int NumberOfCharactersPerLine = 81;
        /// <summary>
        /// Zero-based offset into richTextBox1.Text where the next pasted piece starts. It is set
        /// by cursor moves and advanced by pasteText.
        /// </summary>
        private int insertIndex=0;


        // CONTROL CONTAINER
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// resetDisplayDefaults restores these same values, so a new default colour has to be
        /// changed in both places.
        /// </summary>
        public Color CurrentForeColor = Color.Cyan;
        public Color CurrentBackColor = Color.Black;
        private FontStyle CurrentFontStyle = FontStyle.Regular;

        public Vt100Emulator()
        {
            InitializeComponent();
            /// SET RICHTEXTBOX FONT NAME AND SIZE
            /// HAD TO DO THIS BECAUSE OF THE COMMANDS IN VT100 TO CHANGE FONT
            CurrentFont = richTextBox1.Font;
            CurrentFontSize = richTextBox1.Font.Size;
            ClearTerminalScreen();
        }

        /// <summary>
        /// Fills the box with 25 blank rows so cursor offsets land on existing characters.
        /// insertIndex is left unchanged, so the next write goes to the old offset.
        /// </summary>
        public void ClearTerminalScreen()
        {
            richTextBox1.Clear();
            for (int u = 0; u < 25; u++)
            {
                richTextBox1.AppendText("                                                                                " + '\n');
            }
        }
        /// <summary>
        /// Splits the input on ESC. Each piece is either plain text or a '[' control sequence
        /// followed by the text to show after it. Pieces of one character or less are dropped, so a
        /// single visible character between two escapes is never shown.
        /// </summary>
        public void processInputString(string InputString)
        {
            /// FIRST SPLIT STRING INPUT UP ON ESCAPE CODES  \x1b[2J
            string[] arrayOfInputStrings = InputString.Split(new char[] { (char)0x1b });
            string slocal = "";
            string escape_PART_param = "";
            int length = 0;
            char Command = (char)0x01;
            // The first piece is the text before the first ESC. It is empty when the input starts
            // with ESC.
            foreach (string st in arrayOfInputStrings)
            {
                slocal = st;

                if (st.Length <= 1) continue;

                ///ESCAPE SEQUENCE LENGTH IS GREATER THAN 1 ie ESCAPE CODE + ANOTHER CHARACTER
                if (st[0] == '[')
                {
                    ////
                    /// got escape start command
                    length = 1;
                    // The final byte is the first character above '@' (0x40). Everything between
                    // '[' and it is the parameter string. For example, "[1;59HSYS" gives Command
                    // 'H', parameters "1;59", and then "SYS" is pasted. '?' (0x3F) stays in the
                    // parameters, which is why the 'r' case tests for it.
                    while (length < st.Length)
                    {
                        //// CHECK FOR END OF COMMAND

                        if (st[length] > 0x40) //// END SEQUENCE is greater than @ (0x40)
                        {
                            Command = st[length];
                            escape_PART_param = st.Substring(1, length - 1);
                            //// PROCESS COMMAND AND STRING
                            ProcessCommandString(Command, escape_PART_param);
                            //// PASTE REMAINING CHARACTERS
                            if (st.Length > length)
                            {
                                // When the final byte is the last character, this is an empty
                                // string and pastes nothing.
                                slocal = st.Substring(length + 1);
                                pasteText(slocal);
                            }
                            break;
                        }
                        length++;
                        // A sequence with no final byte is discarded, and no text from it is
                        // shown.
                        if (length == st.Length) break;
                    }
                }

                ////// ELSE JUST DISPLAY THE SEQUENCE 
                else
                {
                    // A piece after ESC that does not start with '[' is shown whole, including
                    // that first character.
                    pasteText(st);
                }
            }
        }
        /// <summary>
        /// Formats S in the hidden box, copies it as rich text and pastes it over richTextBox1 at
        /// insertIndex. This replaces whatever the system clipboard held, and Clipboard calls need
        /// an STA thread. Nothing is written once insertIndex is past the end of the text.
        /// </summary>
        public void pasteText(string S)
        {
            if (insertIndex > richTextBox1.Text.Length) return;
            Clipboard.Clear();
            Clipboard.SetDataObject(S);
            richTextBoxDummy.Clear();
            // A new Font is built on each call so that SGR style and size changes apply to this
            // piece.
            richTextBoxDummy.Font = ChangeFont(CurrentFont, CurrentFontSize, CurrentFontStyle);
            richTextBoxDummy.Paste();
            richTextBoxDummy.SelectAll();
            // Reverse video swaps the current colours rather than changing the stored ones, so the
            // next reset restores normal order.
            if (ReverseVideo)
            {
                richTextBoxDummy.SelectionColor = CurrentBackColor;
                richTextBoxDummy.SelectionBackColor = CurrentForeColor;
            }
            else {
                richTextBoxDummy.SelectionColor = CurrentForeColor;
                richTextBoxDummy.SelectionBackColor = CurrentBackColor;
            }
            // Copying from the formatted box puts the coloured rich text on the clipboard, so the
            // following Paste keeps the formatting.
            richTextBoxDummy.Copy();
            richTextBox1.SelectionStart = insertIndex;
            // Selecting S.Length characters turns the paste into an overwrite. Text running past
            // column 80 replaces the row's '\n', and the rows below shift.
            richTextBox1.SelectionLength = S.Length;
            richTextBox1.Paste();
            /// UPDATE OFFSET FOR THE NEXT STRING POSITON
            insertIndex += S.Length;
        }
        /// <summary>
        /// Returns true only for 'r' with a '?' parameter. Every other path returns false, and
        /// processInputString does not read the result.
        /// </summary>
        public bool ProcessCommandString(char Command, string parameters)
        {
            switch (Command)
            {
                case 'c':
                    ProcessDeviceAttributes(parameters);
                    break;
                case 'm': // SET GRAPHICS MODE TO THIS STRING ie
                    ProcessSGR(parameters);
                    break;
                // 'h' falls through to 'l'. Both return without changing any mode.
                case 'h':
                    // set modes parameters
                    // https://vt100.net/docs/vt100-ug/chapter3.html#SM
                    // Ansi mode 4 sets insert mode IRM ignored.
                case 'l':
                    return false;
                case 'r':
                    // The length test comes first so an empty parameter string is not indexed.
                    if (parameters.Length > 0 && parameters[0] == '?') return ProcessRestoreDECSET(parameters, Command);
                    ProcessSetScrollingRegion(parameters);
                    break;
                case 's':
                    //// Save DECSET
                    return false;
                case 'n':
                    ProcessDeviceStatusReport(parameters);
                    break;
                // The relative moves A to F share the absolute handler. That handler needs exactly
                // two parameters, so a form such as "5A" has no effect.
                case 'A':
                case 'B':
                case 'C':
                case 'D':
                case 'E':
                case 'F':
                    ProcessCursorMove(parameters);
                    break;
                case 'H':
                    ProcessCursorMove(parameters);
                    break;
                case 'f':
                    ProcessCursorMove(parameters);
                    break;
                case 'J':
                    ProcessEraseInDisplay(parameters);
                    break;
                case 'K':
                    ProcessEraseInLine(parameters);
                    break;
                case 'L':
                    ProcessInsertLines(parameters);
                    break;
                case 'M':
                    ProcessDeleteLines(parameters);
                    break;
                default:
                    return false; 
            }
            return false;
        }

        /// <summary>
        /// Returns null when font is null. Otherwise it returns a new Font with the given size and
        /// style, keeping the unit, charset and vertical flag of the original.
        /// </summary>
        public static Font ChangeFont(Font font, float fontSize, FontStyle Style)
        {
            if (font != null)
            {
                // Create a new font.
                font = new Font(font.Name, fontSize, Style,
                    font.Unit, font.GdiCharSet, 
                    font.GdiVerticalFont);
            }
            return font;
        }

        /// <summary>
        /// Toggled, not set. Two SGR 7 codes in a row cancel out.
        /// </summary>
        bool ReverseVideo = false;  // TEST REVERSE VIDEO
        private void reverseTextColor()
        {
            ReverseVideo = !ReverseVideo;
        }
        ///// RESET TERMINAL TO DEFAULT RETURN TO PREVIOUS
        private void resetDisplayDefaults()
        {
            // The font size is not reset here. Only SGR 50 to 56 change it.
            ReverseVideo = false;
            CurrentFontStyle = FontStyle.Regular;
            CurrentForeColor = Color.Cyan;
            CurrentBackColor = Color.Black;
        }

        /// <summary>
        /// Parameters are applied from left to right, so later ones override earlier ones. An empty
        /// parameter counts as 0, so "ESC[m" resets. A non-numeric part such as "?" makes
        /// Convert.ToInt32 throw FormatException. Unlisted codes are ignored.
        /// </summary>
        protected void ProcessSGR(string param)
        {
            int k = 0;
            string[] substrings = param.Split(new char[1] { ';' });
            foreach (string substring in substrings)
            {
                // For example, "0;0;33;4" resets, resets again, sets yellow text, then sets
                // underline.
                k = substring.Length == 0 ? 0 : Convert.ToInt32(substring);

                switch (k)
                {
                    case 0:                           // 0 all attributes off
                        {
                            resetDisplayDefaults();
                        }
                        break;
                    case 1:                           // 1 High intensity
                        // The style is replaced, not combined. "1;4" ends up underline only.
                        CurrentFontStyle = FontStyle.Bold;
                        break;
                    // Codes 2, 24 and 28 clear every attribute, the same as 0.
                    case 2:                           // 2 Reset off
                        {
                            resetDisplayDefaults();
                        }   
                        break;
                    case 4:                           // 4 Underlined
                        CurrentFontStyle = FontStyle.Underline;
                        break;
                    case 7:                           // 7 Reverse video
                        reverseTextColor();
                        break;
                    case 24:
                        {
                            resetDisplayDefaults();
                        }
                        break;
                    case 28:
                        {
                            resetDisplayDefaults();
                            break;
                        }
                    case 30:
                        CurrentForeColor = Color.Black;
                        break;
                    case 31:
                        CurrentForeColor = Color.Red;

                        break;
                    case 32:
                        CurrentForeColor = Color.Lime;

                        break;
                    case 33:
                        CurrentForeColor = Color.Yellow;

                        break;
                    case 34:
                        CurrentForeColor = Color.Blue;

                        break;
                    case 35:
                        CurrentForeColor = Color.Magenta;

                        break;
                    case 36:
                        CurrentForeColor = Color.Cyan;

                        break;
                    case 37:
                        CurrentForeColor = Color.White;

                        break;
                    case 40:
                        CurrentBackColor = Color.Black;

                        break;
                    case 41:
                        CurrentBackColor = Color.Red;

                        break;
                    case 42:
                        CurrentBackColor = Color.Lime;

                        break;
                    case 43:
                        CurrentBackColor = Color.Yellow;

                        break;
                    case 44:
                        CurrentBackColor = Color.Blue;

                        break;
                    case 45:
                        CurrentBackColor = Color.Magenta;

                        break;
                    case 46:
                        CurrentBackColor = Color.Cyan;

                        break;
                    case 47:
                        CurrentBackColor = Color.White;

                        break;
                    // Codes 50 to 56 choose the point size of later text. The size stays in force
                    // through resets.
                    case 50: CurrentFontSize = 12f; break;
                    case 51: CurrentFontSize = 14f; break;
                    case 52: CurrentFontSize = 16f; break;
                    case 53: CurrentFontSize = 18f; break;
                    case 54: CurrentFontSize = 20f; break;
                    case 55: CurrentFontSize = 24f; break;
                    case 56: CurrentFontSize = 28f; break;
                    /// 
                    /// THESE CAN BE USED TO SWAP CHARACTER SET AS,  C,  R,  ASC,  LCS 
                    case 10:  //// ASC
                        break;
                    case 11:  //// LCS
                        break;
                    case 12:  /////R  
                        break;
                }
            }
        } /// ESC[Ps;...;Psm SET GRAPHIC RENDITION
        /// 
        /// SHOULD BE OVERWRITTEN BY INHERITING CLASS TO IO SYSTEM CAN IDENTIFY THE STRING AND COMMAND CONSTANTS
        protected virtual void ProcessDeviceAttributes(string param)
        {
        }

        /// SHOULD BE OVERWRITTEN BY INHERITING CLASS TO IO SYSTEM CAN IDENTIFY THE STRING AND COMMAND CONSTANTS
        protected virtual void ProcessDeviceStatusReport(string param)
        {
        }

        /*The lines are numbered from top to bottom, columns are numbered from left to right, and the upper left corner of the screen is position 1, 1.
        CUP	Cursor Position, Moves the cursor to the specified location
        CUP	<ESC> [ 3 ; 2 H  ---- moves to position line 3 and column 2
        */
        /// SWITCH 
        /// A  CUU	Cursor Up, 
        /// B  CUD	Cursor Down, 
        /// C  CUF	Cursor Forward, 
        /// D  CUB  Cursor Backward, 
        /// E  CNL	Cursor Next Line, Moves cursor to next line
        /// F  CPL	Cursor Previous Line, Moves cursor to previous line
        /// H  CUP	Cursor Position, Moves the cursor to the specified position (coordinates)
        /// f  Direct cursor addressing
        /// 
        /// 

        protected void ProcessCursorMove(string parameters)
        {
            // Needs exactly "line;column". An empty parameter string, as in "ESC[H", splits into
            // one element and is ignored. An empty part, as in ";5", makes Convert.ToInt32 throw
            // FormatException.
            string[] parms = parameters.Split(new char[] { ';' });
	
            if (parms.Length != 2) return;

            // A VT100 takes a line or column of 0 as 1.
            int line = Math.Max(1, Convert.ToInt32(parms[0]));
            int column = Math.Max(1, Convert.ToInt32(parms[1]));
            // insertIndex is based on conversion of escape code to 
            // character input of 81 characters per line remains in effect.
            // in practice it will always overwrite  single characaters are used.
            
            insertIndex = (line - 1) * NumberOfCharactersPerLine + column - 1;
            // These are kept as the raw parameter strings.
            cursorLinePosition = parms[0];
            cursorColumnPosition = parms[1];
        } 



        /// J ... display 
        /// 
        protected void ProcessEraseInDisplay(string param)
        {
            // Any 'J' parameter clears the whole screen, and the cursor offset is kept.
            ClearTerminalScreen();
        }
        /// K ... Line 
        /// 
        void ProcessEraseInLine(string param)
        { 
        }

        protected void SaveCursor()
        {
        }
        protected void RestoreCursor()
        {
        }

        protected void Index()
        {
        }
        protected void ReverseIndex()
        {
        }

        protected void ProcessSetScrollingRegion(string param)
        {
        }

        protected void ProcessNextLine()
        {
        }


        private bool ProcessDECSETMulti(string param, char code)
        {
            return true;
        }
        /// DECSET Commands: Format (ESC [ ? P d)
        /// There are four commands:
        /// DECSET Device Control Set
        /// DECRST Device Control Reset
        /// DECSTR Device Control Save
        /// DECRTR Device Control Restore
        /// Device control commands select terminal operating features. Such commands (DECSET) have Format (ESC [ ? P [ ; ? P ] d); where up to 16 numeric parameters(P) can be selected for the command. Each parameter must be separated by a semi-colon (ESC[?11;1d).
        /// 
        /// Device control commands reset terminal operating features to the power-up default state. Such commands (DECRST) have Format (ESC [ ? P [ ; P ] d) up to 16 parameters are allowed.
        /// 
        /// Device control commands save the currently selected mode (set or reset) of selected terminal features. Such commands (DECSTR) have Format (ESC [ ? P [ ; P ] d) up to 16 parameters are allowed.
        /// 
        /// Device control commands restore the previously saved mode (set or reset) of selected terminal features. Such commands (DECRTR) have Format (ESC [ ? P [ ; P ] d) up to 16 parameters are allowed.
        public bool ProcessDECSET(string param, char code)
        {
            // Accepts "25" and "1" as handled without changing any state.
            if (param == "25")
            {
                return true;
            }
            else if (param == "1")
            {   // Should DECCKM be ignored completely? It is fairly low-level, so maybe...
                return true;
            }

            return false;
        }
        /// The ANSI write commands are: H and l(lower case L). The letter H indicates SET MODES, the commands look like this:
        /// SET MODES ESC[Ps;...;Psh
        /// Ansi modes ANSI (INSERT /REPLACE MODE)
        /// IRM INSERT / REPLACE MODE The default is replace mode, which replaces a single character as a new one is typed in. However, if it is in insert mode (set by the IRM command), characters will be inserted into a line at the cursor.
        /// Ansi modes ANSI LINEFEED / NEWLINE MODE
        /// LNM LINEFEED / NEWLINE MODE (transmit mode) When the LNM command(linefeed/ newline) is set in the ON state, a received LINEFEED(LF) command is treated as a NEWLINE(new line) command.This command forces the cursor to the first column of the next line. If the LNM is set in the OFF state, the received LINEFEED(LF) signal moves the cursor to the next line, in the same column that it was in before the command was executed.This means that if you do not have LNM set and you test anything at the command level, you will see what is on one line appear on the next line below,but in a different column.
        public bool ProcessSetMode(string param, char code)
        {
            // Modes 4 and 20 are reported as handled, but insert and newline behaviour stay
            // unchanged.
            if (param == "4") 
            { 
                return true; /// SET insert /replace mode (IRM I don't think we need this)
            }

            else if (param == "20") 
            {
                return true; /// Set linefeed/newline mode LNM (LF => CR+ LF) IGNORED
            }

            return false;
        }

        public bool ProcessSaveDECSET(string param, char code)
        {
            /// Simulating DECSET commands; obviously with no memory, so use with caution!
            return true;
        }

        public bool ProcessRestoreDECSET(string param, char code)
        {
            return true;
        }
       

        protected void ProcessInsertLines(string param)
        {
        }
        protected void ProcessDeleteLines(string param)
        {
        }
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            processInputString(teststring);
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            processInputString(Yellowstring);
        }
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            processInputString(Redstring);
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            // Reaches ProcessEraseInDisplay through the 'J' case.
            processInputString("\x1b[2J");
        }
        #region Component Designer generated code


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Designer generated
        private void InitializeComponent()
        {
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.richTextBoxDummy = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox1.Font = new System.Drawing.Font("Courier New", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBox1.ForeColor = System.Drawing.Color.Cyan;
            this.richTextBox1.Location = new System.Drawing.Point(0, 0);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(1162, 612);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            // 
            // richTextBoxDummy
            // 
            this.richTextBoxDummy.BackColor = System.Drawing.Color.Black;
            this.richTextBoxDummy.Font = new System.Drawing.Font("Courier New", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBoxDummy.ForeColor = System.Drawing.Color.Cyan;
            this.richTextBoxDummy.Location = new System.Drawing.Point(454, 294);
            this.richTextBoxDummy.Name = "richTextBoxDummy";
            this.richTextBoxDummy.Size = new System.Drawing.Size(233, 53);
            this.richTextBoxDummy.TabIndex = 2;
            this.richTextBoxDummy.Text = "";
            // 
            // Vt100Emulator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.richTextBoxDummy);
            this.Name = "Vt100Emulator";
            this.Size = new System.Drawing.Size(1162, 612);
            this.ResumeLayout(false);

        }
        #endregion
        // CHARACTER MAPS FOR FUNCTION KEYS
        static string[] FUNCTIONKEY_MAP = { "11", "12", "13", "14", "15", "17", "18", "19", "20", "21", "23", "24", "25", "26", "28", "29", "31", "32", "33", "34", "23", "24" };
    }
} //// end namesapce
