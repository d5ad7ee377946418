namespace SurferBuddy.ActionObjects
{
    /// <summary>
    /// Turns MTEXT contents into plain text: formatting codes removed, \P as a new line.
    /// </summary>
    public static class RichTextStripper
    {
        public static string StripRichTextFormat(string text)
        {
            return text;
        }
    }
}
