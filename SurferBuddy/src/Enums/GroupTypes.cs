/*
 * Kinds of browser entries; Folder is implicitly 2, so each member is a distinct power of two.
 */
namespace SurferBuddy.Enums
{
    public enum GroupTypes {
        Drive = 1,
        Folder,
        FolderUp = 4,
        File = 8
    }
}
