/*
 * A Control that loads its V3 theme when it is constructed and reports the horizontal separator's
 * constant V3 control ID.
 */
using System.ComponentModel;
using System.Windows.Controls;

#pragma warning disable 1591

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiHorizontalSeparator : Control, IStiWpfV3Control
    {
        public StiHorizontalSeparator()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        /// <summary>
        /// Returns the same constant for every instance.
        /// </summary>
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiHorizontalSeparator;
        }
    }
}
