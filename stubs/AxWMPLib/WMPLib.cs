// Stand-in for WMPLib, the COM types of Windows Media Player: only the ones AxWindowsMediaPlayer
// hands to MediaPreview (a media item, the playlist, the play controls).
using System.Collections.Generic;

namespace WMPLib
{
    public interface IWMPMedia
    {
    }

    public interface IWMPPlaylist
    {
        void clear();
        void appendItem(IWMPMedia item);
    }

    public interface IWMPControls
    {
        void play();
    }

    /// <summary>
    /// A media item: the file it stands for.
    /// </summary>
    internal class Media : IWMPMedia
    {
        public readonly string Path;

        public Media(string path)
        {
            Path = path;
        }

        public string Name { get { return System.IO.Path.GetFileName(Path); } }
    }

    internal class Playlist : IWMPPlaylist
    {
        public readonly List<Media> Items = new List<Media>();

        public void clear()
        {
            Items.Clear();
        }

        public void appendItem(IWMPMedia item)
        {
            Items.Add((Media)item);
        }
    }
}
