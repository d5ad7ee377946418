// Stand-in for AxWMPLib.AxWindowsMediaPlayer, the Windows Forms wrapper of the Windows Media
// Player ActiveX control, which does not exist off Windows. A plain control with the playlist and
// play control MediaPreview uses: playing shows the name of the item it plays (no sound or
// picture is made); play on an empty playlist plays nothing.
using System.Drawing;
using System.Windows.Forms;
using WMPLib;

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control
    {
        private readonly Playlist playlist = new Playlist();
        private readonly PlayControls controls;

        public AxWindowsMediaPlayer()
        {
            controls = new PlayControls(this);
            BackColor = Color.Black;
            ForeColor = Color.White;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public IWMPMedia newMedia(string path)
        {
            return new Media(path);
        }

        public IWMPPlaylist currentPlaylist { get { return playlist; } }

        public IWMPControls Ctlcontrols { get { return controls; } }

        /// <summary>
        /// The first item of the playlist becomes the one playing; its name is the control's text.
        /// </summary>
        private void Play()
        {
            Text = playlist.Items.Count > 0 ? playlist.Items[0].Name : "";
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Text.Length > 0)
            {
                TextRenderer.DrawText(e.Graphics, "\u25B6 " + Text, Font, ClientRectangle, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            }
        }

        private class PlayControls : IWMPControls
        {
            private readonly AxWindowsMediaPlayer player;

            public PlayControls(AxWindowsMediaPlayer player)
            {
                this.player = player;
            }

            public void play()
            {
                player.Play();
            }
        }
    }
}
