/*
 * Stores a pair of paths given to the constructor and exposes them read-only, so neither changes
 * after construction.
 */
namespace ShellBasics
{
    public class ShellNameMapping
    {
        private string destinationPath;
        private string renamedDestinationPath;

        // Constructor of the Shell Name Mapping
        public ShellNameMapping(string OldPath, string NewPath)
        {
            // OldPath is returned by DestinationPath and NewPath by RenamedDestinationPath; null
            // or empty paths are stored unchecked.
            destinationPath = OldPath;
            renamedDestinationPath = NewPath;
        }

        public string DestinationPath
        {
            get
            {
                return destinationPath;
            }
        }

        public string RenamedDestinationPath
        {
            get
            {
                return renamedDestinationPath;
            }
        }
    }
}
