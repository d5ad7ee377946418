/*
 * Action that deletes the selected file or folder. Other group types are ignored, and any
 * exception is shown as one generic error.
 */
using SurferBuddy.AbstractClasses;
using Action = SurferBuddy.AbstractClasses.Action;
using SurferBuddy.Attributes;
using SurferBuddy.Enums;
using System;
using System.IO;
using System.Windows.Forms;

namespace SurferBuddy.Actions
{
    [ActionAttributes(ActionName = "Delete", IsDefaultAction = false, ActionsGroupTypes = new GroupTypes[] { GroupTypes.File, GroupTypes.Folder })]
    public class Delete : Action
    {
        public override void DoAction(string path, FileType parFileType, ContainerControl frm)
        {
            try
            {
                if (parFileType.Group.GroupType == GroupTypes.File)
                {
                    DeleteFile(path);
                }
                else if (parFileType.Group.GroupType == GroupTypes.Folder)
                {
                    DeleteDirectory(path);
                }
            }
            catch (Exception)
            {
                ShowError("An error occured while deleting");
            }
        }

        // Recurses into subfolders and deletes files one by one before removing the folder itself.
        // Directory.Delete with recursive true would also remove any contents still left. Move
        // reuses this method and DeleteFile.
        public void DeleteDirectory(string source)
        {
            foreach (string directory in Directory.GetDirectories(source))
            {
                DeleteDirectory(directory);
            }
            foreach (string file in Directory.GetFiles(source))
            {
                DeleteFile(file);
            }
            Directory.Delete(source, true);
        }

        public void DeleteFile(string source)
        {
            File.Delete(source);
        }
    }
}
