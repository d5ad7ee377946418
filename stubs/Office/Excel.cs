// Stand-in for Microsoft.Office.Interop.Excel, the COM wrapper of Excel: only what ExcelPreview
// calls. Open reads an .xlsx (each sheet's cells); SaveAs in HTML writes a table per sheet.
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat
    {
        xlHtml,
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange,
    }

    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();

        /// <summary>
        /// Ends the session: the open workbooks are let go.
        /// </summary>
        public void Quit()
        {
            Workbooks.Clear();
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Workbooks : List<Workbook>
    {
        private static readonly XNamespace ns = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";

        /// <summary>
        /// Reads the workbook at fileName (the other arguments are options left at their
        /// defaults). Throws when it is not a workbook it can read.
        /// </summary>
        public Workbook Open(string fileName, object option2, object readOnly, object option4, object option5,
            object option6, object option7, object option8, object option9, object option10, object option11,
            object option12, object option13, object option14, object option15)
        {
            Workbook workbook = new Workbook(fileName);
            using (ZipArchive zip = OpenXmlDocument.OpenZip(fileName))
            {
                List<string> strings = new List<string>();
                if (zip.GetEntry("xl/sharedStrings.xml") != null)
                {
                    strings = OpenXmlDocument.Part(zip, "xl/sharedStrings.xml").Root.Elements(ns + "si")
                        .Select(si => string.Concat(si.Descendants(ns + "t").Select(t => t.Value))).ToList();
                }
                Dictionary<string, string> parts = OpenXmlDocument.Relationships(zip, "xl/workbook.xml");
                foreach (XElement sheet in OpenXmlDocument.Part(zip, "xl/workbook.xml").Root.Descendants(ns + "sheet"))
                {
                    XDocument sheetXml = OpenXmlDocument.Part(zip, parts[(string)sheet.Attribute(OpenXmlDocument.RelationshipId)]);
                    workbook.Sheets.Add(new KeyValuePair<string, List<List<string>>>((string)sheet.Attribute("name"), ReadRows(sheetXml, strings)));
                }
            }
            Add(workbook);
            return workbook;
        }

        /// <summary>
        /// The sheet's rows, each a list of cell texts placed in their columns (A is 0).
        /// </summary>
        private static List<List<string>> ReadRows(XDocument sheet, List<string> strings)
        {
            List<List<string>> rows = new List<List<string>>();
            foreach (XElement row in sheet.Root.Descendants(ns + "row"))
            {
                List<string> cells = new List<string>();
                foreach (XElement cell in row.Elements(ns + "c"))
                {
                    string reference = (string)cell.Attribute("r");
                    int column = reference == null ? cells.Count : Column(reference);
                    while (cells.Count < column) cells.Add("");
                    cells.Add(CellText(cell, strings));
                }
                rows.Add(cells);
            }
            return rows;
        }

        private static int Column(string reference)
        {
            int column = 0;
            foreach (char c in reference.TakeWhile(char.IsLetter))
            {
                column = column * 26 + (char.ToUpperInvariant(c) - 'A' + 1);
            }
            return column - 1;
        }

        private static string CellText(XElement cell, List<string> strings)
        {
            string value = (string)cell.Element(ns + "v") ?? "";
            switch ((string)cell.Attribute("t"))
            {
                case "s": return strings[int.Parse(value)];
                case "inlineStr": return string.Concat(cell.Descendants(ns + "t").Select(t => t.Value));
                case "b": return value == "1" ? "TRUE" : "FALSE";
                default: return value;
            }
        }
    }

    public class Workbook
    {
        private readonly string path;
        internal readonly List<KeyValuePair<string, List<List<string>>>> Sheets = new List<KeyValuePair<string, List<List<string>>>>();

        internal Workbook(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Saves the workbook as fileName in fileFormat (HTML: each sheet's name and a table of
        /// its cells).
        /// </summary>
        public void SaveAs(object fileName, object fileFormat, object option3, object option4, object option5,
            object option6, XlSaveAsAccessMode accessMode, object option8, object option9, object option10,
            object option11, object option12)
        {
            if (!(fileFormat is XlFileFormat) || (XlFileFormat)fileFormat != XlFileFormat.xlHtml)
                throw new System.NotSupportedException("Only HTML is written");
            StringBuilder body = new StringBuilder();
            foreach (KeyValuePair<string, List<List<string>>> sheet in Sheets)
            {
                body.Append("<h2>").Append(OpenXmlDocument.Encode(sheet.Key)).Append("</h2>\n<table border=\"1\">\n");
                foreach (List<string> row in sheet.Value)
                {
                    body.Append("<tr>");
                    foreach (string cell in row)
                    {
                        body.Append("<td>").Append(OpenXmlDocument.Encode(cell)).Append("</td>");
                    }
                    body.Append("</tr>\n");
                }
                body.Append("</table>\n");
            }
            OpenXmlDocument.WriteHtml((string)fileName, path, body.ToString());
        }
    }
}
