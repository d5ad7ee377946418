/*
 * Checks the preview controls for Word, Excel, PowerPoint and media files through
 * FileBrowserDriver.PreviewFile. That helper is given a temp folder, a file name, a writer for the
 * file's content, and a callback that receives the preview control and the messages shown. The
 * Office tests build minimal Open XML packages with Zip, then read back the HTML page the preview
 * writes to the temp path and look for the expected tags.
 */
using SurferBuddy.PreviewControls;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static SurferBuddy.Tests.FileBrowserDriver;

namespace SurferBuddy.Tests
{
    [Collection("UI")]
    public class OfficeMediaPreviewTests
    {
        /// <summary>
        /// The root tag of a package relationship part, with its namespace; closed by each test.
        /// </summary>
        private const string Rels = "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">";
        /// <summary>
        /// Declares the r: prefix that r:id attributes in workbook and presentation parts need.
        /// </summary>
        private const string R = "xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"";

        /// <summary>
        /// Arguments alternate entry name and XML text, so Zip("a.xml", "&lt;x/&gt;") makes one
        /// entry. An odd count would index past the end on its last pair.
        /// </summary>
        private static Action<string> Zip(params string[] nameAndXml)
        {
            return path =>
            {
                using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
                {
                    for (int i = 0; i < nameAndXml.Length; i += 2)
                    {
                        // Disposing the writer flushes each entry before the archive itself is
                        // disposed and written.
                        using (StreamWriter writer = new StreamWriter(zip.CreateEntry(nameAndXml[i]).Open()))
                        {
                            writer.Write(nameAndXml[i + 1]);
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Previews the document and returns the HTML page the Office stand-in wrote for it.
        /// </summary>
        private static string PreviewedPage(string name, Action<string> write, Type previewType)
        {
            // Existing pages are noted first, so only a page written by this preview is taken.
            string[] before = Directory.GetFiles(Path.GetTempPath(), "*.html");
            string page = null;
            using (TempFolder temp = new TempFolder())
            {
                PreviewFile(temp, name, write, (preview, messages) =>
                {
                    Assert.Empty(messages);
                    Assert.IsType(previewType, preview);
                    // Only new pages whose title contains the file name are taken. Single throws
                    // if there is none or more than one; the page is then deleted so the temp path
                    // does not fill up.
                    string file = Directory.GetFiles(Path.GetTempPath(), "*.html").Except(before).Single(f => File.ReadAllText(f).Contains("<title>" + name));
                    page = File.ReadAllText(file);
                    File.Delete(file);
                });
            }
            // Set only inside the callback, so it stays null if the callback never runs.
            return page;
        }

        [Fact]
        public void WordPreviewShowsTheParagraphs()
        {
            string page = PreviewedPage("report.docx", Zip("word/document.xml",
                "<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body>" +
                "<w:p><w:r><w:t>Bracket</w:t></w:r></w:p><w:p><w:r><w:t>PETG </w:t></w:r><w:r><w:t>&amp; sand</w:t></w:r></w:p></w:body></w:document>"),
                typeof(WordPreview));
            // The runs of one paragraph are joined into one p. The XML entity is decoded and
            // encoded again, so &amp; shows up in the page.
            Assert.Contains("<p>Bracket</p>", page);
            Assert.Contains("<p>PETG &amp; sand</p>", page);
        }

        [Fact]
        public void ExcelPreviewShowsTheCellsAsATable()
        {
            const string S = "xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"";
            string page = PreviewedPage("parts.xlsx", Zip(
                "xl/workbook.xml", "<workbook " + S + " " + R + "><sheets><sheet name=\"BOM\" r:id=\"rId1\"/></sheets></workbook>",
                "xl/_rels/workbook.xml.rels", Rels + "<Relationship Id=\"rId1\" Target=\"worksheets/sheet1.xml\"/></Relationships>",
                "xl/sharedStrings.xml", "<sst " + S + "><si><t>Part</t></si><si><t>M3 screw</t></si></sst>",
                "xl/worksheets/sheet1.xml", "<worksheet " + S + "><sheetData><row><c r=\"A1\" t=\"s\"><v>0</v></c></row>" +
                "<row><c r=\"A2\" t=\"s\"><v>1</v></c><c r=\"C2\"><v>12</v></c></row></sheetData></worksheet>"),
                typeof(ExcelPreview));
            // The sheet's name from workbook.xml becomes the heading. Its r:id rId1 is resolved
            // through the rels part to worksheets/sheet1.xml.
            Assert.Contains("<h2>BOM</h2>", page);
            Assert.Contains("<tr><td>Part</td></tr>", page);
            // Cells with t="s" are indexes into sharedStrings: 0 is Part and 1 is M3 screw. C2
            // following A2 leaves an empty cell for B, and row 1 keeps its single cell.
            Assert.Contains("<tr><td>M3 screw</td><td></td><td>12</td></tr>", page);
        }

        [Fact]
        public void PowerPointPreviewShowsTheSlidesInTheirOrder()
        {
            const string P = "xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\" xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\"";
            Func<string, string> slide = text => "<p:sld " + P + "><p:cSld><p:spTree><p:sp><p:txBody><a:p><a:r><a:t>" + text + "</a:t></a:r></a:p></p:txBody></p:sp></p:spTree></p:cSld></p:sld>";
            string page = PreviewedPage("talk.pptx", Zip(
                "ppt/presentation.xml", "<p:presentation " + P + " " + R + "><p:sldIdLst><p:sldId r:id=\"rId2\"/><p:sldId r:id=\"rId1\"/></p:sldIdLst></p:presentation>",
                "ppt/_rels/presentation.xml.rels", Rels + "<Relationship Id=\"rId1\" Target=\"slides/slide1.xml\"/><Relationship Id=\"rId2\" Target=\"slides/slide2.xml\"/></Relationships>",
                "ppt/slides/slide1.xml", slide("Second"),
                "ppt/slides/slide2.xml", slide("First")),
                typeof(PowerPointPreview));
            // Order comes from sldIdLst, which lists rId2 first. rId2 resolves to slide2.xml,
            // which holds First, so Slide 1 shows First even though the file names run the other
            // way.
            Assert.Contains("<h2>Slide 1</h2>\n<p>First</p>\n<h2>Slide 2</h2>\n<p>Second</p>", page);
        }

        [Fact]
        public void AnUnreadableDocumentEndsInThePreviewError()
        {
            using (TempFolder temp = new TempFolder())
            {
                // Plain text is not a zip archive, so loading fails and exactly one message is
                // shown.
                PreviewFile(temp, "broken.docx", p => File.WriteAllText(p, "not a document"), (preview, messages) =>
                    Assert.Equal(new[] { "An error occured while loading preview control" }, messages));
            }
        }

        [Fact]
        public void MediaPreviewPlaysTheFileAndNamesIt()
        {
            using (TempFolder temp = new TempFolder())
            {
                // Sixteen zero bytes are enough for the control to be created; its Text is the
                // file name.
                PreviewFile(temp, "song.mp3", p => File.WriteAllBytes(p, new byte[16]), (preview, messages) =>
                {
                    Assert.Empty(messages);
                    Assert.Equal("song.mp3", ((MediaPreview)preview).Text);
                });
            }
        }
    }
}
