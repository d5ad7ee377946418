/*
 * Default action for files. It replaces the control in the form's preview panel with a new
 * instance of the file type's preview type and loads the file into it.
 */
using SurferBuddy.AbstractClasses;
using Action = SurferBuddy.AbstractClasses.Action;
using SurferBuddy.Attributes;
using SurferBuddy.Components;
using SurferBuddy.Dialogs;
using SurferBuddy.Enums;
using SurferBuddy.Interfaces;
using System;
using System.IO;
using System.Windows.Forms;

namespace SurferBuddy.Actions
{
    [ActionAttributes(ActionName = "Preview", IsDefaultAction = true, ActionsGroupTypes = new GroupTypes[] { GroupTypes.File })]
    public class Preview : Action
    {
        public override void DoAction(string path, FileType parFileType, ContainerControl frm)
        {
            try
            {
                if (FileExists(path))
                {
                    // With no preview type set, only an error is shown and the panel keeps its old
                    // content.
                    if (parFileType.PreviewType == null)
                    {
                        ShowError("Preview not available");
                    }
                    else
                    {
                        Type previewType = parFileType.PreviewType;
                        // Searches all nested controls by name. If none is found, indexing [0]
                        // throws and the catch shows the generic error.
                        Panel previewPanel = (Panel)frm.Controls.Find("pnlPreview", true)[0];
                        if (previewPanel.Controls.Count > 0)
                        {
                            // Only the first child is disposed before all children are removed
                            // from the panel.
                            previewPanel.Controls[0].Dispose();
                        }
                        previewPanel.Controls.Clear();
                        // PreviewType needs a parameterless constructor and must implement
                        // IPreview and derive from Control, or the casts throw. The control is
                        // added and docked before Preview is called with the path.
                        IPreview previewControl = (IPreview)Activator.CreateInstance(previewType);
                        previewPanel.Controls.Add((Control)previewControl);
                        ((Control)previewControl).Dock = DockStyle.Fill;
                        previewControl.Preview(path);
                    }
                }
            }
            catch (Exception)
            {
                ShowError("An error occured while loading preview control");
            }
        }
    }
}
