// Stand-in for Microsoft.Office.Interop.PowerPoint, the COM wrapper of PowerPoint: only what
// PowerPointPreview calls. Open reads a .pptx (each slide's text, in the show's order); SaveAs in
// HTML writes a section per slide.
using Microsoft.Office.Core;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpSaveAsFileType
    {
        ppSaveAsHTML,
    }

    public class Application
    {
        public Presentations Presentations { get; } = new Presentations();

        /// <summary>
        /// Ends the session: the open presentations are let go.
        /// </summary>
        public void Quit()
        {
            Presentations.Clear();
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Presentations : List<Presentation>
    {
        /// <summary>
        /// Reads the presentation at fileName. Throws when it is not a presentation it can read.
        /// </summary>
        public Presentation Open(string fileName, MsoTriState readOnly, MsoTriState untitled, MsoTriState withWindow)
        {
            XNamespace p = "http://schemas.openxmlformats.org/presentationml/2006/main";
            XNamespace a = "http://schemas.openxmlformats.org/drawingml/2006/main";
            Presentation presentation = new Presentation(fileName);
            using (ZipArchive zip = OpenXmlDocument.OpenZip(fileName))
            {
                Dictionary<string, string> parts = OpenXmlDocument.Relationships(zip, "ppt/presentation.xml");
                foreach (XElement slide in OpenXmlDocument.Part(zip, "ppt/presentation.xml").Root.Descendants(p + "sldId"))
                {
                    XDocument slideXml = OpenXmlDocument.Part(zip, parts[(string)slide.Attribute(OpenXmlDocument.RelationshipId)]);
                    presentation.Slides.Add(OpenXmlDocument.Paragraphs(slideXml.Root, a).Where(t => t.Length > 0).ToList());
                }
            }
            Add(presentation);
            return presentation;
        }
    }

    public class Presentation
    {
        private readonly string path;
        internal readonly List<List<string>> Slides = new List<List<string>>();

        internal Presentation(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Saves the presentation as fileName in fileFormat (HTML: a heading and the text of each
        /// slide).
        /// </summary>
        public void SaveAs(string fileName, PpSaveAsFileType fileFormat, MsoTriState embedFonts)
        {
            if (fileFormat != PpSaveAsFileType.ppSaveAsHTML)
                throw new System.NotSupportedException("Only HTML is written");
            StringBuilder body = new StringBuilder();
            for (int i = 0; i < Slides.Count; i++)
            {
                body.Append("<h2>Slide ").Append(i + 1).Append("</h2>\n");
                foreach (string text in Slides[i])
                {
                    body.Append("<p>").Append(OpenXmlDocument.Encode(text)).Append("</p>\n");
                }
            }
            OpenXmlDocument.WriteHtml(fileName, path, body.ToString());
        }
    }
}
