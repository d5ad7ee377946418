/*
 * Lists the object kinds: four file formats and a point cloud.
 */
namespace SurferBuddy.ActionObjects
{
    public enum OBJECT_TYPE
    {
        /// <summary>
        /// Members number from 0, so GCODE is the default value.
        /// </summary>
        GCODE,
        DXF,
        SVG,
        STL,
        POINTCLOUD
    }
}
