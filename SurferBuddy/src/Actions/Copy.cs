using SurferBuddy.AbstractClasses;
using Action = SurferBuddy.AbstractClasses.Action;
using SurferBuddy.Attributes;
using SurferBuddy.Enums;
using System;
using System.IO;
using System.Windows.Forms;

namespace SurferBuddy.Actions
{
    [ActionAttributes(ActionName = "Copy", IsDefaultAction = false, ActionsGroupTypes = new GroupTypes[] { GroupTypes.File, GroupTypes.Folder })]
    public class Copy : Action
    {
        public override void DoAction(string path, FileType parFileType, ContainerControl frm)
        {
            try
            {
                using FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                folderBrowserDialog.ShowDialog();
                if (!string.IsNullOrEmpty(folderBrowserDialog.SelectedPath))
                {
                    if (parFileType.Group.GroupType == GroupTypes.File)
                    {
                        CopyFile(path, folderBrowserDialog.SelectedPath);
                    }
                    else if (parFileType.Group.GroupType == GroupTypes.Folder)
                    {
                        CopyDirectory(path, folderBrowserDialog.SelectedPath);
                    }
                }
                else
                {
                    ShowError("Please select a destination folder.");
                }
            }
            catch (Exception)
            {
                ShowError("An error occured while copying");
            }
        }

        /// <summary>
        /// Copies the file into destFolder under its own name, replacing a file of that name.
        /// </summary>
        public void CopyFile(string source, string destFolder)
        {
            File.Copy(source, Path.Combine(destFolder, Path.GetFileName(source)), true);
        }

        /// <summary>
        /// Copies the folder tree into destFolder under its own name; throws when nothing was
        /// copied, so a move does not go on to delete the source, and when the copy would be the
        /// folder itself (FileUtil first deletes it) or lie inside it (a copy without end).
        /// </summary>
        public void CopyDirectory(string source, string destFolder)
        {
            string dest = Path.Combine(destFolder, Path.GetFileName(source.TrimEnd('/', '\\')));
            string Folder(string folder) => Path.GetFullPath(folder).TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
            if (Folder(dest).StartsWith(Folder(source), StringComparison.OrdinalIgnoreCase))
                throw new IOException("Cannot copy " + source + " into itself");
            if (Utils.FileUtil.CopyDirectory(source, dest) != 0)
                throw new IOException("Could not copy " + source);
        }
    }
}
