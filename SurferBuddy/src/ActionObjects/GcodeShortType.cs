/*
 * Enumerates G-code feature kinds (perimeter, skirt, brim, infill) plus None, numbered 0 to 4.
 */
using System;

namespace SurferBuddy.ActionObjects
{
    [Serializable]
    public enum GcodeShortType
    {
        Perimeter = 0,
        Skirt,
        Brim,
        Infill,
        None
    }

}
