using System;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Globalization;
using System.Threading;
using SurferBuddy.Interfaces;

namespace SurferBuddy.PreviewControls
{
    /// <summary>
    /// Shows an Excel workbook by converting it to HTML through Excel automation and browsing the
    /// resulting file.
    /// </summary>
    public class ExcelPreview : WebBrowser, IPreview
    {
        public ExcelPreview()
            : base()
        {
        }

        #region IPreview Members

        
        /// <summary>
        /// This method previews an Excel document.  It first converts the excel document
        /// to an html document, saves it into a temporary location, and loads it up on a browser
        /// </summary>
        /// <param name="path">The full path of the Excel Document</param>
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
        /// This method converts the Excel document to an html document.  The html document
        /// is temporarily stored into the internet cache directory and can be viewed on the 
        /// web browser control
        /// </summary>
        /// <param name="g">A unique ID used to reference the html document</param>
        /// <param name="fileName">the name of the file to be converted (the path)</param>
        private void ConvertDocument(Guid g, String fileName)
        {
            // Missing.Value makes Excel use its default for each optional argument.
            object optionalValue = System.Reflection.Missing.Value;
            // Passed third to Open, which is its ReadOnly argument.
            object readOnly = false;
            Microsoft.Office.Interop.Excel.Application oExcel = null;
            // The caller's culture is saved here so the finally block can restore it.
            CultureInfo oldCI = System.Threading.Thread.CurrentThread.CurrentCulture;

            try
            {
                // Excel is driven under en-US, and the culture is switched before the Excel
                // application is created.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                oExcel = new Microsoft.Office.Interop.Excel.ApplicationClass();

                Microsoft.Office.Interop.Excel.Workbook workbook = oExcel.Workbooks.Open(fileName, 
                    optionalValue,readOnly,optionalValue,optionalValue,optionalValue,optionalValue,optionalValue,
                    optionalValue,optionalValue,optionalValue,optionalValue,optionalValue,optionalValue,optionalValue );

                //Save the document as HTML
                object saveAsFileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Environment.GetFolderPath(Environment.SpecialFolder.InternetCache) + g.ToString() + ".html");
                object saveFormat = Microsoft.Office.Interop.Excel.XlFileFormat.xlHtml;

                workbook.SaveAs(saveAsFileName, saveFormat, optionalValue, optionalValue, optionalValue, 
                    optionalValue, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange , optionalValue, 
                    optionalValue, optionalValue, optionalValue, optionalValue);
            }
            finally
            {
                // Excel is asked to quit even when Open or SaveAs throws, and the exception still
                // reaches Preview, so no page is loaded.
                if (oExcel != null)
                {
                    oExcel.Quit();
                }

                Thread.CurrentThread.CurrentCulture = oldCI;
            }
        }
    }
}
