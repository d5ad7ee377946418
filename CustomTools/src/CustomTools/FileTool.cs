using System.IO;
using System.IO.Compression;

namespace CustomTools
{
    /// <summary>
    /// File operations for the controls: copy a file or folder tree, and pack files into a zip.
    /// </summary>
    public class FileTool
    {
        /// <summary>
        /// Copies a file, or a folder with everything in it, to destPath (the new full name),
        /// replacing what is there.
        /// </summary>
        public void ShellCopyAll(string source, string destPath)
        {
            if (Directory.Exists(source))
            {
                Directory.CreateDirectory(destPath);
                foreach (string file in Directory.GetFiles(source))
                    ShellCopyAll(file, Path.Combine(destPath, Path.GetFileName(file)));
                foreach (string dir in Directory.GetDirectories(source))
                    ShellCopyAll(dir, Path.Combine(destPath, Path.GetFileName(dir)));
            }
            else
            {
                File.Copy(source, destPath, true);
            }
        }

        /// <summary>
        /// Writes the files into a new zip archive at zipPath, each under its own name.
        /// </summary>
        public void ZipFiles(FileInfo[] files, string zipPath)
        {
            if (File.Exists(zipPath)) File.Delete(zipPath);
            using (ZipArchive zip = ZipFile.Open(zipPath, ZipArchiveMode.Create))
            {
                foreach (FileInfo file in files)
                    zip.CreateEntryFromFile(file.FullName, file.Name);
            }
        }
    }
}
