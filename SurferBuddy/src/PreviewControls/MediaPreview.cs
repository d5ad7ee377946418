/*
 * Windows Media Player control that previews a file by clearing the current playlist, adding only
 * that file and starting playback at once.
 */
using AxWMPLib;
using SurferBuddy.Interfaces;

namespace SurferBuddy.PreviewControls
{
    public class MediaPreview : AxWindowsMediaPlayer, IPreview
    {
        public MediaPreview()
            : base()
        {
        }

        #region IPreview Members

        public void Preview(string path)
        {
            var media = newMedia(path);
            currentPlaylist.clear();
            currentPlaylist.appendItem(media);
            Ctlcontrols.play();
        }

        #endregion
    }
}
