using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Track bar in the colours of the current StiUX theme; it takes them again when the system
    /// colours change.
    /// </summary>
    [ToolboxItem(false)]
    public class StiTrackBar : TrackBar, IStiVisualThemeControl
    {
        #region Methods
        public void RefreshThemeColors()
        {
            BackColor = StiUX.Background;
            ForeColor = StiUX.Foreground;
        }

        protected override void OnSystemColorsChanged(EventArgs e)
        {
            base.OnSystemColorsChanged(e);
            RefreshThemeColors();
        }
        #endregion

        public StiTrackBar()
        {
            RefreshThemeColors();
        }
    }
}
