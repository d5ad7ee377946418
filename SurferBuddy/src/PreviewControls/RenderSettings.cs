/*
 * Two render options: border view is off and edge level is 1 by default.
 */
namespace SurferBuddy.PreviewControls
{
    public class RenderSettings
    {
        public bool BorderView;
        public int EdgeLevel = 1;

        public RenderSettings()
        {
            BorderView = false;
            EdgeLevel = 1;
        }
    }
}
