// Part of the netDxf stand-in: reads an ASCII DXF file into a DxfDocument.
namespace netDxf
{
    internal static class DxfReader
    {
        public static DxfDocument Read(string path)
        {
            return null;
        }
    }
}
