/*
 * Action that moves a file or folder by copying it into a folder picked in a dialog and then
 * deleting the source.
 */
using SurferBuddy.AbstractClasses;
using Action = SurferBuddy.AbstractClasses.Action;
using SurferBuddy.Attributes;
using SurferBuddy.Enums;
using System;
using System.Windows.Forms;

namespace SurferBuddy.Actions
{
    [ActionAttributes(ActionName = "Move", IsDefaultAction = false, ActionsGroupTypes = new GroupTypes[] { GroupTypes.File, GroupTypes.Folder })]
    public class Move : Action
    {
        public override void DoAction(string path, FileType parFileType, ContainerControl frm)
        {
            try
            {
                using FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
                folderBrowserDialog.ShowDialog();
                // An empty selected path, as when nothing was chosen, shows a prompt and changes
                // nothing.
                if (!string.IsNullOrEmpty(folderBrowserDialog.SelectedPath))
                {
                    if (parFileType.Group.GroupType == GroupTypes.File)
                    {
                        // The delete runs only after the copy call returns without throwing. If
                        // the copy fails, the exception skips the delete and the source stays in
                        // place. The folder branch follows the same order.
                        Copy copy = new Copy();
                        copy.CopyFile(path, folderBrowserDialog.SelectedPath);
                        Delete del = new Delete();
                        del.DeleteFile(path);
                    }
                    else if (parFileType.Group.GroupType == GroupTypes.Folder)
                    {
                        Copy copy = new Copy();
                        copy.CopyDirectory(path, folderBrowserDialog.SelectedPath);
                        Delete del = new Delete();
                        del.DeleteDirectory(path);
                    }
                }
                else
                {
                    ShowError("Please select a destination folder.");
                }
            }
            catch (Exception)
            {
                ShowError("An error occured while moving");
            }
        }
    }
}
