using System;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Threading;
using System.Globalization;
using SurferBuddy.Interfaces;

namespace SurferBuddy.PreviewControls
{
    /// <summary>
    /// Shows a PowerPoint presentation by converting it to HTML through PowerPoint automation and
    /// browsing the resulting file.
    /// </summary>
    public class PowerPointPreview : WebBrowser, IPreview
    {
        public PowerPointPreview()
            : base()
        {
        }

        #region IPreview Members

        /// <summary>
        /// This method previews a power point document.  It first converts the power point document
        /// to an html document, saves it into a temporary location, and loads it up on a browser
        /// </summary>
        /// <param name="path">The full path of the PowerPoint Document</param>
        public void Preview(string path)
        {
            // A new GUID names the HTML file, so each preview writes its own file instead of
            // overwriting an earlier one.
            Guid guid = Guid.NewGuid();

            ConvertDocument(guid, path);

            //Go to the path where the html document is saved
            //and preview it using the web browser control
            Url = new Uri(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Environment.GetFolderPath(Environment.SpecialFolder.InternetCache) + guid.ToString() + ".html"));
        }

        #endregion
        /// <summary>
        /// This method converts the PowerPoint document to an html document.  The html document
        /// is temporarily stored into the internet cache directory and can be viewed on the 
        /// web browser control
        /// </summary>
        /// <param name="g">A unique ID used to reference the html document</param>
        /// <param name="fileName">the name of the file to be converted (the path)</param>
        private void ConvertDocument(Guid g, String fileName)
        {
            object optionalValue = System.Reflection.Missing.Value;
            Microsoft.Office.Interop.PowerPoint.Application oPowerPoint = null;
            // The caller's culture is saved here so the finally block can restore it.
            CultureInfo oldCI = System.Threading.Thread.CurrentThread.CurrentCulture;

            try
            {
                // PowerPoint is driven under en-US, and the culture is switched before the
                // application is created.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                oPowerPoint = new Microsoft.Office.Interop.PowerPoint.ApplicationClass();

                // The three msoFalse arguments open the file as not read-only, not untitled and
                // without a window.
                Microsoft.Office.Interop.PowerPoint.Presentation presentation = oPowerPoint.Presentations.Open(fileName,
                    Microsoft.Office.Core.MsoTriState.msoFalse,
                    Microsoft.Office.Core.MsoTriState.msoFalse,
                    Microsoft.Office.Core.MsoTriState.msoFalse);

                //Save the document as HTML
                string saveAsFileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Environment.GetFolderPath(Environment.SpecialFolder.InternetCache) + g.ToString() + ".html");

                presentation.SaveAs(saveAsFileName,
                    Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsHTML,
                    Microsoft.Office.Core.MsoTriState.msoFalse);
            }
            finally
            {
                // PowerPoint is asked to quit even when Open or SaveAs throws, and the exception
                // still reaches Preview, so no page is loaded.
                if (oPowerPoint != null)
                {
                    oPowerPoint.Quit();
                }

                Thread.CurrentThread.CurrentCulture = oldCI;
            }
        }
    }
}
