/*
 * Selects which of two inputs to parse: point clouds or G-code.
 */
namespace SurferBuddy.ActionObjects
{
    public enum PARSE_MODE
    {
        POINTCLOUD,
        GCODE
    }
    
}
