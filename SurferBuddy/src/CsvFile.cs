/*
 * Reads and writes a text file as rows of fields split on one delimiter character, with no
 * quoting, so a field containing the delimiter splits in two. Load returns each line as an array
 * of fields, Save rewrites the whole file from rows, and Append adds one row at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace SurferBuddy
{
    public class CsvFile
    {
        public string filepath { get; set; }
        public char delimiter { get; set; } = ',';
        public CsvFile(string filepath, char delimiter = ',')
        {
            this.filepath = filepath;
            this.delimiter = delimiter;
        }               
        public bool IsExist()
        {
            return File.Exists(filepath);
        }
        /// <summary>
        /// Without headers this only ensures the file exists, leaving any contents; with headers it
        /// appends them as a row using the delimiter property.
        /// </summary>
        public void Create(string[] headers = null)
        {
            if (headers == null)
            {
                File.AppendText(filepath).Dispose();
                return;
            }
            Append(headers, delimiter);
        }
        /// <summary>
        /// A missing file shows a message and returns null, unless forceCreate, which creates an
        /// empty file and returns an empty list.
        /// </summary>
        public List<string[]> Load(bool forceCreate = false)
        {
            if (!IsExist())
            {
                MessageBox.Show(string.Format("{0} doesn't exist", filepath));
                if (forceCreate)
                {
                    Create();
                }
                else
                {
                    return null;
                }
            }
            string[] lines = File.ReadAllLines(filepath);
            List<string[]> elements = new List<string[]>();
            foreach(var line in lines)
            {
                string[] words = line.Split(delimiter);
                elements.Add(words);
            }
            return elements;
        }
        /// <summary>
        /// Replaces the file. It joins with its own delimiter argument, which defaults to a comma
        /// whatever the delimiter property holds.
        /// </summary>
        public void Save(List<string[]> elements, char delimiter = ',')
        {
            using (StreamWriter outputFile = File.CreateText(filepath))
            {
                foreach (var element in elements)
                {
                    outputFile.WriteLine(string.Join(delimiter.ToString(), element));
                }
            }
        }
        /// <summary>
        /// Joins the fields and writes one line at the end: ["a", "b"] with ',' gives "a,b", and an
        /// empty array writes an empty line.
        /// </summary>
        public void Append(string[] elements, char delimiter = ',')
        {
            using (StreamWriter outputFile = File.AppendText(filepath))
            {
                StringBuilder sb = new StringBuilder();
                bool firstTime = true;
                foreach (var element in elements)
                {
                    if (firstTime)
                        sb.Append(element);
                    else
                        sb.Append(string.Format("{0}{1}", delimiter, element));
                    firstTime = false;
                }
                outputFile.WriteLine(sb.ToString());
            }
        }
    }
}
