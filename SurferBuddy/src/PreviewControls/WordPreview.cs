using System;
using System.Windows.Forms;
using System.Security.Permissions;
using SurferBuddy.Interfaces;

namespace SurferBuddy.PreviewControls
{
    /// <summary>
    /// Shows a Word document by converting it to HTML through Word automation and browsing the
    /// resulting file.
    /// </summary>
    public class WordPreview : WebBrowser , IPreview
    {
        public WordPreview()
            : base()
        {
        }

        #region IPreview Members

        /// <summary>
        /// This method previews a word document.  It first converts the word document
        /// to an html document, saves it into a temporary location, and loads it up on a browser
        /// </summary>
        /// <param name="path">The full path of the Word Document</param>
        public void Preview(string path)
        {
            // A new GUID names the HTML file, so each preview writes its own file instead of
            // overwriting an earlier one.
            Guid guid = Guid.NewGuid();

            ConvertDocument(guid, path);

            //Go to the path where the html document is saved
            //and preview it using the web browser control
            this.Url = new Uri(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Environment.GetFolderPath(Environment.SpecialFolder.InternetCache) + guid.ToString() + ".html"));
        }

        #endregion

        /// <summary>
        /// This method converts the word document to an html document.  The html document
        /// is temporarily stored into the internet cache directory and can be viewed on the 
        /// web browser control
        /// </summary>
        /// <param name="g">A unique ID used to reference the html document</param>
        /// <param name="fileName">the name of the file to be converted (the path)</param>
        private void ConvertDocument(Guid g, String fileName)
        {
            object optionalValue = System.Reflection.Missing.Value;
            // Holds the file path. Word's Open takes every argument by ref, so each value needs an
            // object variable.
            object fileNameObject = fileName;
            // False is passed third to Open, its ReadOnly argument, and first to Quit, its
            // SaveChanges argument.
            object readOnly = false;
            Microsoft.Office.Interop.Word.Application oWord = null;

            try
            {
                oWord = new Microsoft.Office.Interop.Word.ApplicationClass();

                // Missing.Value makes Word use its default for every optional argument left out.
                Microsoft.Office.Interop.Word.Document document = oWord.Documents.Open(ref fileNameObject,
                    ref optionalValue, ref readOnly, ref optionalValue, ref optionalValue,
                    ref optionalValue, ref optionalValue, ref optionalValue, ref optionalValue,
                    ref optionalValue, ref optionalValue, ref optionalValue, ref optionalValue,
                    ref optionalValue, ref optionalValue, ref optionalValue);
                //Save the document as HTML
                object saveAsFileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Environment.GetFolderPath(Environment.SpecialFolder.InternetCache) + g.ToString() + ".html");
                object saveFormat = Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatHTML;

                document.SaveAs(ref saveAsFileName, ref saveFormat,
                    ref optionalValue, ref optionalValue, ref optionalValue, ref optionalValue,
                    ref optionalValue, ref optionalValue, ref optionalValue, ref optionalValue,
                    ref optionalValue, ref optionalValue, ref optionalValue, ref optionalValue,
                    ref optionalValue, ref optionalValue);
            }
            finally
            {
                // Word is asked to quit without saving even when Open or SaveAs throws, and the
                // exception still reaches Preview.
                if (oWord != null)
                {
                    oWord.Quit(ref readOnly, ref optionalValue, ref optionalValue);
                }
            }
        }
    }
}
