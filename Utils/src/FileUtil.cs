/*
 * Writes text files after creating their missing parent folder, and recursively copies a folder
 * tree into a freshly emptied destination. The copy walks files first, then subfolders. It can
 * skip names listed in copyIgnoreFiles and files above a byte limit, and logs each step with a
 * timestamp to an optional writer. Its result is 0 on success, 1 when the source folder is
 * missing, and 2 when the user declines to go on past an oversized file. A nonzero result from a
 * subfolder ends the walk at once.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Utils
{
    /// <summary>
    /// Static file helpers; the lists in copyIgnoreFiles are the names skipped when CopyDirectory
    /// is called with ignore set.
    /// </summary>
    public class FileUtil{
        /// <summary>
        /// Entries are lowercase because names are lowercased before comparison, so matching is
        /// case-insensitive and exact, not by substring.
        /// </summary>
        public static string[] copyIgnoreFiles = {"archive.zip", "archive", "backup" };
        public static void FileWriteAllLines(string path, string[] lines)
        {
            string folder = Path.GetDirectoryName(path);
            // Creating the parent first lets the write succeed when the folder is absent;
            // CreateDirectory also builds any missing ancestors.
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            File.WriteAllLines(path, lines);
        }
        public static void FileWriteAllText(string path, string text)
        {
            string folder = Path.GetDirectoryName(path);
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            File.WriteAllText(path, text);
        }

        // copy folder
        public static int CopyDirectory(string sourceDir, string destDir, bool ignore = false, int maxFileSize = -1, StreamWriter swlog = null)
        {
            // Returns before the destination is deleted, so a missing source leaves destDir
            // untouched.
            if (!Directory.Exists(sourceDir)) return 1;

            // If the destination directory exists, recreate it empty.
            if (Directory.Exists(destDir)) Directory.Delete(destDir, true);

            // Integer division truncates, so a limit of 5,000,000 bytes shows as 4 MB; the text is
            // only used when maxFileSize is positive.
            string szmb = string.Format("{0} MB", maxFileSize / (1024*1024));
            Directory.CreateDirectory(destDir);

            // Get the files in the directory and copy them to the new location.
            string[] files = Directory.GetFiles(sourceDir);
            foreach (string file in files)
            {
                string filename = Path.GetFileName(file);
                if (ignore && copyIgnoreFiles.Where(x => filename.ToLower() == x).ToArray().Length > 0)
                {
                    swlog?.WriteLine(DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + " Ignore " + file);
                    continue;
                }
                string temppath = Path.Combine(destDir, filename);
                FileInfo fileInfo = new FileInfo(file);

                // Skip files over the size limit
                if(maxFileSize > 0 && fileInfo.Length > maxFileSize)
                {
                    // The dialog blocks until answered; any answer other than Yes aborts the copy
                    // and leaves files already copied in place.
                    if(MessageBox.Show(file + " is greater than " + szmb + ". continue without large files?   Y/N", "Question", MessageBoxButtons.YesNo) != DialogResult.Yes)
                    {
                        swlog?.WriteLine(DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + " Aborted copy files because " + file + " is greater than " + szmb + ".");
                        return 2;
                    }
                    swlog?.WriteLine(DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + " Skip copy files because " + file + " is greater than " + szmb + ".");
                    continue;
                }
                
                File.Copy(file, temppath, true);
                swlog?.WriteLine(DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + " copy file " + file + " to " + temppath);
            }

            foreach (string folder in Directory.GetDirectories(sourceDir))
            {
                string foldername = Path.GetFileName(folder);
                if (ignore && copyIgnoreFiles.Where(x => foldername.ToLower() == x).ToArray().Length > 0)
                {
                    swlog?.WriteLine(DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + " ingore " + folder + " ");
                    continue;
                }
                string temppath = Path.Combine(destDir, Path.GetFileName(folder));
                // A "No" answered inside a subfolder stops the whole copy too.
                int result = CopyDirectory(folder, temppath, ignore, maxFileSize, swlog);
                // The code is returned unchanged, so the top-level caller gets the same value from
                // any depth.
                if (result != 0) return result;
                swlog?.WriteLine(DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + " move folder " + folder + " to " + temppath + " ");
            }
            return 0;
        }
    }
}
