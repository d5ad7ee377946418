// Stand-in for Microsoft.Office.Core (office.dll): the tri-state the PowerPoint calls take.
namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoFalse = 0,
    }
}
