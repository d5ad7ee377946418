// Stand-in helper for the Office programs behind the interop assemblies: reads the parts of an
// Office Open XML file (.docx, .xlsx, .pptx are zip files of XML) and writes the HTML page that
// "Save as HTML" makes from them.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Office
{
    internal static class OpenXmlDocument
    {
        private static readonly XNamespace PackageRelationships = "http://schemas.openxmlformats.org/package/2006/relationships";
        private static readonly XNamespace OfficeRelationships = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

        /// <summary>
        /// The XML of one part; throws when the file is no zip or lacks the part, as Office
        /// refuses a file it cannot read.
        /// </summary>
        public static XDocument Part(ZipArchive zip, string name)
        {
            ZipArchiveEntry entry = zip.GetEntry(name);
            if (entry == null)
                throw new InvalidDataException("Not a document Office can read: " + name + " is missing");
            using (Stream stream = entry.Open())
            {
                return XDocument.Load(stream);
            }
        }

        /// <summary>
        /// The parts a part points at, in the order of ids: relationship id to part name.
        /// </summary>
        public static Dictionary<string, string> Relationships(ZipArchive zip, string partName)
        {
            string folder = partName.Substring(0, partName.LastIndexOf('/') + 1);
            string relsName = folder + "_rels/" + partName.Substring(folder.Length) + ".rels";
            return Part(zip, relsName).Root.Elements(PackageRelationships + "Relationship")
                .ToDictionary(r => (string)r.Attribute("Id"), r => Resolve(folder, (string)r.Attribute("Target")));
        }

        public static XName RelationshipId { get { return OfficeRelationships + "id"; } }

        private static string Resolve(string folder, string target)
        {
            if (target.StartsWith("/")) return target.Substring(1);
            List<string> parts = folder.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            foreach (string piece in target.Split('/'))
            {
                if (piece == "..") parts.RemoveAt(parts.Count - 1);
                else if (piece != ".") parts.Add(piece);
            }
            return string.Join("/", parts);
        }

        /// <summary>
        /// The text of each paragraph under element, its runs' text joined.
        /// </summary>
        public static IEnumerable<string> Paragraphs(XElement element, XNamespace ns)
        {
            return element.Descendants(ns + "p").Select(p => string.Concat(p.Descendants(ns + "t").Select(t => t.Value)));
        }

        public static ZipArchive OpenZip(string path)
        {
            return new ZipArchive(File.OpenRead(path), ZipArchiveMode.Read);
        }

        /// <summary>
        /// Writes an HTML page titled after the document, with body as its content.
        /// </summary>
        public static void WriteHtml(string path, string documentPath, string body)
        {
            string title = WebUtility.HtmlEncode(Path.GetFileName(documentPath));
            File.WriteAllText(path, "<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>" + title +
                "</title></head>\n<body>\n" + body + "</body></html>\n", new UTF8Encoding(false));
        }

        public static string Encode(string text)
        {
            return WebUtility.HtmlEncode(text);
        }
    }
}
