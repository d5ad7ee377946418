using SurferBuddy.AbstractClasses;
using Action = SurferBuddy.AbstractClasses.Action;
using SurferBuddy.Attributes;
using SurferBuddy.Components;
using SurferBuddy.Dialogs;
using SurferBuddy.Enums;
using System;
using System.IO;
using System.Windows.Forms;

namespace SurferBuddy.Actions
{
    /// <summary>
    /// Also offered for drives and the folder-up entry, which take the non-file branch.
    /// </summary>
    [ActionAttributes(ActionName = "Open", IsDefaultAction = false, ActionsGroupTypes = new GroupTypes[] { GroupTypes.File, GroupTypes.Drive, GroupTypes.Folder, GroupTypes.FolderUp })]
    public class Open : Action
    {
        public override void DoAction(string path, FileType parFileType, ContainerControl frm)
        {
            try
            {
                if (parFileType.Group.GroupType == GroupTypes.File)
                {
                    if (FileExists(path))
                    {
                        // Hands the path to the shell, which opens it with the program tied to its
                        // type. Mono's shell start never reaches xdg-open, so there it is called.
                        if (Type.GetType("Mono.Runtime") != null) System.Diagnostics.Process.Start("xdg-open", "\"" + path + "\"");
                        else System.Diagnostics.Process.Start(path);
                    }
                }
                else
                {
                    // Non-file entries only go through DirectoryExists; nothing is started for
                    // them.
                    DirectoryExists(path);
                }
            }
            catch (Exception)
            {
                ShowError("An error occured while opening file");
            }
        }
    }
}
