// Stand-in for the Windows Media Player control, which needs COM and Windows. It renders no
// picture: it paints its play state, URL and position, which advances a second a second in play.
using System;
using System.Windows.Forms;
using WMPLib;

namespace WMPLib
{
    public enum WMPPlayState
    {
        wmppsUndefined,
        wmppsPaused = 2,
        wmppsPlaying
    }
}

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control
    {
        private readonly Timer Clock = new Timer { Interval = 1000 };
        private string TheURL = "";

        public AxWindowsMediaPlayer()
        {
            Ctlcontrols = new PlayerControls(this);
            Clock.Tick += (sender, e) => Ctlcontrols.currentPosition += 1;
        }

        public PlayerControls Ctlcontrols { get; }

        public WMPPlayState playState { get; private set; }

        // Setting the URL starts the movie from the beginning, as autoStart does.
        public string URL
        {
            get { return TheURL; }
            set
            {
                TheURL = value;
                Ctlcontrols.currentPosition = 0;
                Ctlcontrols.play();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, playState + "  " + URL + "  " + Ctlcontrols.currentPosition + " s", Font, ClientRectangle, ForeColor);
        }

        public class PlayerControls
        {
            private readonly AxWindowsMediaPlayer Player;
            private double Position;

            internal PlayerControls(AxWindowsMediaPlayer Player)
            {
                this.Player = Player;
            }

            public double currentPosition
            {
                get { return Position; }
                set
                {
                    Position = Math.Max(0, value);
                    Player.Invalidate();
                }
            }

            public void play()
            {
                Player.playState = WMPPlayState.wmppsPlaying;
                Player.Clock.Start();
                Player.Invalidate();
            }

            public void pause()
            {
                Player.playState = WMPPlayState.wmppsPaused;
                Player.Clock.Stop();
                Player.Invalidate();
            }
        }
    }
}
