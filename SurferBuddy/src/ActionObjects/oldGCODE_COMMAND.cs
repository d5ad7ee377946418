namespace SurferBuddy.ActionObjects
{
    /// <summary>
    /// Command codes held in GCodeShort.compressedCommand. The values are the ones its parser
    /// stores for G words (G0 is stored as 50 and has no member here); the commands the parser
    /// never produces get codes of their own above 100, so no two members share a value.
    /// </summary>
    public enum oldGCODE_COMMAND
    {
        LINE = 1,               // G1
        CWARC = 2,              // G2
        CCWARC = 3,             // G3
        SET_ZERO = 8,           // G92
        xCW_HELIX = 12,         // G12
        xCCW_HELIX = 13,        // G13
        HELICAL_RISE = 22,      // G81 to G83
        HELIX_FALL = 23,        // G84
        SET_ZERO_ALT = 53,      // G53
        SET_PART_ORIGIN_54 = 54,
        SET_PART_ORIGIN_55 = 55,
        SET_PART_ORIGIN_56 = 56,
        SET_PART_ORIGIN_57 = 57,
        SET_PART_ORIGIN_58 = 58,
        SET_PART_ORIGIN_59 = 59,
        PAUSE = 101,
        SUCK_INK,
        SET_ESTOP,
        VALVE_OPEN,
        VALVE_CLOSE,
        CONVEYOR_OFF,
        CONVEYOR_ON,
        PUMP_BACKWARD,
        PUMP_STOP,
        PUMP_FORWARD,
        TURN_OFF_HOTPLATE,
        TURN_ON_HOTPLATE,
        SETALARM,
        WAIT_FOR_CONT,
        INVERTALARM,
        NEW_LAYER,
        DISPLAY_MESSAGE,
        DISPLAY_MESSAGE_ALT,
        B_MOVEMENT_MODE,
        WAIT_TO_START_B,
    }
}
