/*
 * Names the interaction modes: none, move, scale, rotation or object.
 */
namespace SurferBuddy.PreviewControls
{
    public enum ACTION_MODE
    {
        NONE,
        MOVE,
        SCALE,
        ROTATION,
        OBJECT
    }
}
