/*
 * A trackbar that never draws focus cues and starts at a fixed 20-pixel height.
 */
using System.Windows.Forms;

namespace VideoScaler
{
    public class NoFocusTrackBar : TrackBar
    {
        public NoFocusTrackBar()
        {
            this.AutoSize = false;  // allow manual height
            this.Height = 20;
        }

        protected override bool ShowFocusCues => false;
    }
}
