/*
 * A content control whose only behavior is reporting its V3 control ID and loading its theme when
 * constructed, so its look comes entirely from that theme.
 */
using System.Windows;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class PropertyGridV2ExpanderEx : System.Windows.Controls.ContentControl, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.PropertyGridV2ExpanderEx;
        }
        #endregion

        public PropertyGridV2ExpanderEx()
		{
			StiWpfV3ThemeHelper.LoadControlTheme(this);
		}

    }
}
