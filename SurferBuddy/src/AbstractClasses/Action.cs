using System.IO;
using System.Windows.Forms;

namespace SurferBuddy.AbstractClasses
{
    /// <summary>
    /// An action the file browser offers on an entry. Subclasses carry an ActionAttributes that
    /// names them and lists the groups they apply to.
    /// </summary>
    public abstract class Action
    {
        public abstract void DoAction(string path, FileType parFileType, ContainerControl frm);

        public void ShowError(string message)
        {
            MessageBox.Show(message, "SurferBuddy", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// True when the file is there; otherwise the user is told and false is returned.
        /// </summary>
        public bool FileExists(string path)
        {
            if (File.Exists(path)) return true;
            ShowError("File not found: " + path);
            return false;
        }

        /// <summary>
        /// True when the folder is there; otherwise the user is told and false is returned.
        /// </summary>
        public bool DirectoryExists(string path)
        {
            if (Directory.Exists(path)) return true;
            ShowError("Folder not found: " + path);
            return false;
        }
    }
}
