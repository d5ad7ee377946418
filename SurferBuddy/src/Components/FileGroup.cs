using SurferBuddy.Enums;

namespace SurferBuddy.Components
{
    /// <summary>
    /// The browser group an entry belongs to (drive, folder, folder up or file).
    /// </summary>
    public class FileGroup
    {
        public GroupTypes GroupType { get; set; }
    }
}
