// Stand-in for Microsoft.Office.Interop.Word, the COM wrapper of Word: only what WordPreview
// calls. Open reads a .docx (its paragraphs); SaveAs in HTML writes a page of those paragraphs.
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat
    {
        wdFormatHTML,
    }

    public class Application
    {
        public Documents Documents { get; } = new Documents();

        /// <summary>
        /// Ends the session: the open documents are let go.
        /// </summary>
        public void Quit(ref object saveChanges, ref object option2, ref object option3)
        {
            Documents.Clear();
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Documents : List<Document>
    {
        /// <summary>
        /// Reads the document at fileName (the first argument; the rest are options left at their
        /// defaults). Throws when it is not a document it can read.
        /// </summary>
        public Document Open(ref object fileName, ref object option2, ref object readOnly, ref object option4,
            ref object option5, ref object option6, ref object option7, ref object option8, ref object option9,
            ref object option10, ref object option11, ref object option12, ref object option13, ref object option14,
            ref object option15, ref object option16)
        {
            XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
            string path = (string)fileName;
            Document document;
            using (ZipArchive zip = OpenXmlDocument.OpenZip(path))
            {
                XElement body = OpenXmlDocument.Part(zip, "word/document.xml").Root.Element(w + "body");
                document = new Document(path, body == null ? new List<string>() : OpenXmlDocument.Paragraphs(body, w).ToList());
            }
            Add(document);
            return document;
        }
    }

    public class Document
    {
        private readonly string path;
        private readonly List<string> paragraphs;

        internal Document(string path, List<string> paragraphs)
        {
            this.path = path;
            this.paragraphs = paragraphs;
        }

        /// <summary>
        /// Saves the document as fileName in fileFormat (HTML: one paragraph of the page per
        /// paragraph of the document).
        /// </summary>
        public void SaveAs(ref object fileName, ref object fileFormat, ref object option3, ref object option4,
            ref object option5, ref object option6, ref object option7, ref object option8, ref object option9,
            ref object option10, ref object option11, ref object option12, ref object option13, ref object option14,
            ref object option15, ref object option16)
        {
            if (!(fileFormat is WdSaveFormat) || (WdSaveFormat)fileFormat != WdSaveFormat.wdFormatHTML)
                throw new System.NotSupportedException("Only HTML is written");
            StringBuilder body = new StringBuilder();
            foreach (string paragraph in paragraphs.Where(p => p.Length > 0))
            {
                body.Append("<p>").Append(OpenXmlDocument.Encode(paragraph)).Append("</p>\n");
            }
            OpenXmlDocument.WriteHtml((string)fileName, path, body.ToString());
        }
    }
}
