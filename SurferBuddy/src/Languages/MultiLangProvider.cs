using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace Languages
{
    //This is the key class, which does all the work.
    class MultiLangProvider
    {
        private string TEXT_OLD_LANG = "English";
        private string TEXT_LANG = "English";
        private string TOOLTIP_OLD_LANG = "English";
        private string TOOLTIP_LANG = "English";
        private int Target;
        private string OLD_LANG = "English";
        private string LANG = "English";
        //Dictionary of Dictionaries - The main storage pool of text found in all languages
        //First key in this dictionary is the Language
        //Second key is the string in English (or the original programming language) whose translation is desired.
        //Value is the translated string.
        private Dictionary<string, Dictionary<string, string>> MultiDictionary;                 

        //Optionally store English (or the original programming language) strings in a file so it is easier to translate.
        //AllOriginalText have strings that are not in AdditionalText.
        //AdditionalText stores string that would not be placed into all original text due to bugs in the code.
        private List<string> AllOriginalText;
        private List<string> AdditionalText;

        //The main pool storing the the Forms's objects.
        //If GuiControls is made static it will get very confusing if 2 languages are goinng at once.
        private List<Object> AllObjects;
        private List<Type> AllTypes;
        private List<ToolTip> AllTooltips;

        public string LangFolder = "";
        public string BaseFileName = "";

        //Pass in the forms used by the application.  Also pass the Folder to the language files.
        public MultiLangProvider(List<Form> forms, string langFolder)
        {
            AllForms = forms;

            // The folder is always relative to the executable's folder and is created if missing.
            LangFolder = Application.StartupPath + @"\" + langFolder;
            if (!Directory.Exists(LangFolder))
                Directory.CreateDirectory(LangFolder);

            AllOriginalText = new List<string>();
            AdditionalText = new List<string>();
            MultiDictionary = new Dictionary<string, Dictionary<string, string>>();

            //Load in the translations from the files
            LoadTranslateDataFromFiles();

            AllObjects = new List<object>();
            AllTypes = new List<Type>();
            AllTooltips = new List<ToolTip>();
            foreach (var form in AllForms)
            {
                GetObjectList(form);
            }
        }

        //Recusrive function to get all objects and all types used (not so sure about the All types)
        private void GetObjectList(Object obj)
        {
            AllObjects.Add(obj);
            if (!AllTypes.Contains(obj.GetType()))
                AllTypes.Add(obj.GetType());

            // ToolBar buttons, ToolStrip items and drop-down items are not in Controls, so each is
            // walked through its own collection. ComboBox and ListBox children are not walked.
            if (obj is ToolBar)
            {
                foreach (var btn in ((ToolBar)obj).Buttons)
                {
                    GetObjectList(btn);
                }
            }
            else if (obj is ToolStrip)
            {
                foreach (var item in ((ToolStrip)obj).Items)
                {
                    GetObjectList(item);
                }
            }
            else if (obj is ToolStripDropDownItem)
            {
                foreach (var item in ((ToolStripDropDownItem)obj).DropDownItems)
                {
                    GetObjectList(item);
                }
            }
            else if (obj is ComboBox || obj is ListBox) { } //Do nothing to these objects
            else if (obj is Control)
            {
                foreach (var ctrl in ((Control)obj).Controls)
                {
                    GetObjectList(ctrl);
                }
            }

            //Additional code to bet all ToolTip objects from the objects if they exist
            if (obj is Form)
            {
                ToolTip tooltip = GetToolTip((Form)obj);
                if (tooltip != null)
                {
                    AllTooltips.Add(tooltip);
                }
            }
            else if (obj is UserControl)
            {
                ToolTip tooltip = GetToolTip((UserControl)obj);
                if (tooltip != null)
                {
                    AllTooltips.Add(tooltip);
                }
            }

            
        }

        //Creates a list of strings in English for use to file, we can't save the original language because sometimes the code has debugging and failure prone issues and will not run. 
        //The code could be cleaned up a bit, but this Function is really just a utility to generate language Files for the application.
        //You don't need this part of the code to run the app.
        private void MakeBaseTextFromObjectList()
        {
            // Forces LANG to English so Translate maps every displayed string back to its English
            // key, then restores both fields at the end.
            var OLD_LANG_SAV = OLD_LANG;
            OLD_LANG = LANG;
            LANG = "English";
            AllOriginalText.Clear();

            foreach (var obj in AllObjects)
            {
                string str = "";

                //ToolTip in Form Loop
                var prop1 = obj.GetType().GetProperty(@"ToolTipText");
                if (prop1 != null)
                {
                    str = prop1.GetValue(obj, null)?.ToString();
                    if (str != null && str != "")
                    {
                        //Translate is buggy when more than 2 languages are used (and maybe others?), so the code to detect the original text was editted.
                        //Instead of doing a reverse translation, it uses OLD_LANG and LANG instance variables to filter out text that has not been added on AllOriginalText
                        str = Translate(str);
                        if (str != "" && !(AllOriginalText).Contains(str))
                            AllOriginalText.Add(str);
                    }
                }
                //Text in Form Loop
                str = "";
                prop1 = obj.GetType().GetProperty(@"Text");
                // TextBox and ComboBox Text holds user data, not labels, so it is skipped.
                if (prop1 != null && !(obj is TextBox || obj is ComboBox))
                {
                    str = prop1.GetValue(obj, null)?.ToString();
                    if (str != null && str != "")
                    {
                        // Mnemonic ampersands are stripped so "&File" and "File" give the same
                        // key.
                        str = str.Replace(@"&", @"");
                        str = Translate(str);
                        if (str != "" && !(AllOriginalText).Contains(str))
                            AllOriginalText.Add(str);
                    }
                }

                //ToolTip in form Loop #2 - relatively the same as the first one in a different spot?
                Control ctrl = obj as Control;
                if (ctrl != null)
                {
                    //ToolTip
                    foreach (var tooltip in AllTooltips)
                    {
                        str = tooltip.GetToolTip(ctrl);
                        if (str != null && str != "")
                        {
                            str = Translate(str);
                            if (!(AllOriginalText).Contains(str))
                                AllOriginalText.Add(str);
                        }
                    }
                }
            }
            LANG = OLD_LANG;
            OLD_LANG = OLD_LANG_SAV;
        }

        //Goes through the list of GUI objects and renames them for the given language
        private void TranslateAllObjectsInList(string lang)
        {
            AllOriginalText.Clear();
            foreach (var obj in AllObjects)
            {
                string str = "";

                var prop1 = obj.GetType().GetProperty(@"ToolTipText");
                if (prop1 != null && (Target & 1) == 1)
                {
                    //ToolTip
                    str = prop1.GetValue(obj, null)?.ToString();
                    if (str != null && str != "")
                    {
                        prop1.SetValue(obj, Translate(str), null);
                    }
                }

                str = "";
                prop1 = obj.GetType().GetProperty(@"Text");
                // Text is rewritten without its & mnemonic markers, so access keys are lost after
                // a language change.
                if (prop1 != null && (Target & 2) == 2 && !(obj is TextBox || obj is ComboBox))
                {
                    //Text
                    str = prop1.GetValue(obj, null)?.ToString();
                    if (str != null && str != "")
                    {
                        str = str.Replace(@"&", @"");
                        prop1.SetValue(obj, Translate(str), null);
                    }
                }

                Control ctrl = obj as Control;
                if (ctrl != null && (Target & 1) == 1)
                {
                    //ToolTip
                    foreach (var tooltip in AllTooltips)
                    {
                        str = tooltip.GetToolTip(ctrl);
                        if (str != null && str != "")
                        {
                            tooltip.SetToolTip(ctrl, Translate(str));
                        }
                    }
                }
            }
        }

        //Saves the language strings out to file.  You don't need to run this function when running the app.
        public void SaveAllOriginalTextToFile(string filename = @"Language/English.txt")
        {
            MakeBaseTextFromObjectList();
            // Points LangFolder at the folder of the saved file, so a later load reads from there.
            LangFolder = new FileInfo(filename).DirectoryName;
            BaseFileName = new FileInfo(filename).FullName;
            // The file is emptied first, then each string is appended as a msgid/msgstr pair
            // followed by a blank line, matching what LoadTranslateDataFromFiles reads.
            Utils.FileUtil.FileWriteAllText(filename, "");
            using (StreamWriter sw = File.AppendText(filename))
            {
                foreach (var str in AllOriginalText)
                {
                    sw.WriteLine("msgid:\t" + str.Trim());
                    sw.WriteLine("msgstr:\t");
                    sw.WriteLine("");
                }
                foreach (var str in AdditionalText)
                {
                    if (str != "" && !(AllOriginalText).Contains(str))
                    {
                        sw.WriteLine("msgid:\t" + str.Trim());
                        sw.WriteLine("msgstr:\t");
                        sw.WriteLine("");
                    }
                }
            }
        }

        //Returns the languages currently loaded into this class
        public string[] Languages
        {
            get
            {
                // Order follows the dictionary, which is the order files were read from the
                // folder.
                string[] lang = new string[MultiDictionary.Count];
                for (var i = 0; i < MultiDictionary.Count; i++)
                {
                    lang[i] = MultiDictionary.ElementAt(i).Key;
                }
                return lang;
            }
        }

        /// <summary>
        /// Get or set the language of the form dynamically.
        /// </summary>
        public string TextLanguage
        {
            get { return TEXT_LANG; }
            set
            {
                if (TEXT_LANG != value)
                {
                    // Target is a bit mask read by TranslateAllObjectsInList: 1 is tooltips, 2 is
                    // Text. Text and tooltip languages are tracked apart, so each setter loads its
                    // own old/current pair before the shared change and stores it back after.
                    Target = 2;
                    OLD_LANG = TEXT_OLD_LANG;
                    LANG = TEXT_LANG;
                    ChangeFormLanguage(value);
                    TEXT_OLD_LANG = OLD_LANG;
                    TEXT_LANG = LANG;
                }
            }
        }

        public string ToolTipLanguage
        {
            get { return TOOLTIP_LANG; }
            set
            {
                if (TOOLTIP_LANG != value)
                {
                    // Tooltip-only pass, which keeps the Text language pair untouched.
                    Target = 1;
                    OLD_LANG = TOOLTIP_OLD_LANG;
                    LANG = TOOLTIP_LANG;
                    ChangeFormLanguage(value);
                    TOOLTIP_OLD_LANG = OLD_LANG;
                    TOOLTIP_LANG = LANG;
                }
            }
        }

        //Scans the language folder and loads all the languages into MultiDictionary and and splits the langauges.
        //This function could be cleaned up a bit.  If you pass in additional languages you must wait for the application to restart.
        //Changing languages immediatly works with any language.
        private void LoadTranslateDataFromFiles()
        {
            MultiDictionary.Clear();
            if (!Directory.Exists(LangFolder))
                Directory.CreateDirectory(LangFolder);

            foreach (var file in (Directory.GetFiles(LangFolder)))
            {
                var lang = Path.GetFileNameWithoutExtension(file);

                // English.txt is the base file of untranslated strings and is never loaded as a
                // language.
                if (lang != "English")
                {
                    var multiDict = new Dictionary<string, string>();
                    var filedata = File.ReadAllLines(file);
                    for (int linenumber = 0; linenumber < filedata.Length; linenumber++)
                    {
                        // A msgid line starts an entry; the key runs on over following lines,
                        // joined with CRLF, until a line beginning with msgstr: is found.
                        if (filedata[linenumber] != "" && filedata[linenumber].Substring(0, Math.Min(filedata[linenumber].Length, 6)) == "msgid:")
                        {
                            var key = filedata[linenumber].Substring(6).Trim();
                            linenumber++;
                            for (; linenumber < filedata.Length; linenumber++)
                            {
                                if (filedata[linenumber].Substring(0, Math.Min(filedata[linenumber].Length, 7)) == "msgstr:")
                                {
                                    break;
                                }
                                key = key + "\r\n" + filedata[linenumber];
                            }

                            // A msgid with no msgstr after it ends reading this file, so any
                            // entries after it are dropped.
                            if (linenumber == filedata.Length) break;
                            
                            var value = filedata[linenumber].Substring(7).Trim();
                            linenumber++;
                            for (; linenumber < filedata.Length; linenumber++)
                            {
                                // The translation runs on until a blank line or the next msgid.
                                if (filedata[linenumber] == "" || filedata[linenumber].Substring(0, Math.Min(filedata[linenumber].Length, 6)) == "msgid:")
                                {
                                    break;
                                }
                                value = value + "\r\n" + filedata[linenumber];
                            }
                            // Back onto the line that ended it, so a msgid there starts the next entry.
                            linenumber--;
                            multiDict[key] = value;

                            // Keys starting with & map to themselves without the &, overriding
                            // whatever msgstr gave.
                            if (key.Length > 0 && key[0]=='&')
                            {
                                multiDict[key] = key.Substring(1);
                            }
                        }

                    }

                    MultiDictionary.Add(lang, multiDict);
                }
            }

        }

        //This function is buggy when more than 2 languages are being translated.  It compares the
        //English two dictionaries to find out what to translate.  
        //As a work around the App can be started in the native language and everything will work.
        //Occassionaly this may fail due to the .NET framework not translating everything on the form.
        private string Translate(string text)
        {
            var OldDict = GetDict(OLD_LANG);
            var TranslateDict = GetDict(LANG);
            var origText = text;
            if (OldDict != null)
            {
                // Looks up the original string by reverse search on the old language's values.
                // When two keys share the same translation the first match wins, which can pick
                // the wrong original.
                origText = OldDict.FirstOrDefault(x => x.Value == text).Key;
                if (string.IsNullOrEmpty(origText))
                {
                    origText = text;
                }
            }
            var newText = origText;
            if (TranslateDict != null && TranslateDict.ContainsKey(origText))
            {
                newText = TranslateDict[origText];
            }

            // "Original" mode collects original strings into AllOriginalText and returns the text
            // unchanged rather than translating.
            if (LANG == "Original")
            {
                if (origText != null && origText!="" && !(AllOriginalText).Contains(origText))
                    AllOriginalText.Add(origText);
                newText = text;
            }

            return newText;
        }

        //Gets the subdictionary for a given language
        private Dictionary<string, string> GetDict(string lang)
        {
            if (MultiDictionary.ContainsKey(lang))
            {
                return MultiDictionary[lang];
            }
            return null;
        }

        //Main function to change the langauge.  This is a recursive function which scans the objects and renames the text
        public void ChangeFormLanguage(string lang)
        {
            // OLD_LANG must hold the language now shown, because Translate reverse-maps the
            // displayed text through it before looking up the new one.
            OLD_LANG = LANG;
            LANG = lang;
            // Setting the same language again is a no-op, so nothing is suspended or rescanned.
            if (OLD_LANG == LANG) return;
            foreach (var form in AllForms)
            {
                form.SuspendLayout();
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            
            TranslateAllObjectsInList(lang);

            foreach (var form in AllForms)
            {
                form.ResumeLayout();
            }
        }

        //Gets the Tooltip object from a control
        private ToolTip GetToolTip(Control control)
        {
            // Returns the first ToolTip field only; a second ToolTip on the same form is not
            // found.
            foreach (var field in control.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
            {
                var obj = field.GetValue(control);
                if (obj is System.Windows.Forms.ToolTip)
                    return (ToolTip)obj;
            }

            return null;
        }

        //Function to call first when using this library.
        //Gets GUI objects, saves out the main object for the find original text function so there are less objects to work with.
        //The create a master list of original text by calling MakeBaseTextFromObjectList.  
        //Then it loads in the Additonal translations and sets the current language.  This will find everything when the app loads.
        //The app should default to English when started.


        private List<Form> AllForms;
       
        public void TranslateForm(Form form)
        {
            // Scans a form opened later on its own, adds its strings to AdditionalText, then swaps
            // AllObjects and AllTooltips back. Setting the language to English and back forces the new controls
            // into the current language.
            var OldAllObjects = AllObjects;
            AllObjects = new List<object>();
            var OldAllTooltips = AllTooltips;
            AllTooltips = new List<ToolTip>(OldAllTooltips);
            GetObjectList(form);
            MakeBaseTextFromObjectList();
            foreach (var str in AllOriginalText)
            {
                if (str != "" && !(AdditionalText).Contains(str))
                    AdditionalText.Add(str);
            }

            // Going to English first matters: the setter ignores a value equal to the current one.
            var TextLangSav = TextLanguage;
            TextLanguage = "English";
            TextLanguage = TextLangSav;

            var ToolTipLangSav = ToolTipLanguage;
            ToolTipLanguage = "English";
            ToolTipLanguage = ToolTipLangSav;

            AllObjects.Clear();
            AllObjects = OldAllObjects;
            AllTooltips = OldAllTooltips;

        }
    }
}
