/*
 * Identifiers for six icon kinds, one for each document or photo type.
 */
namespace SurferBuddy.PreviewControls
{
    public enum ICON_IDS{
        EXCEL,
        HTML,
        PDF,
        PHOTO,
        POWERPOINT,
        WORD
    }

}
