/*
 * Two placement states for a tab: docked or floating.
 */
namespace SurferBuddy
{
    public enum TabMode
    {
        Dock,
        Float,
    }
}
