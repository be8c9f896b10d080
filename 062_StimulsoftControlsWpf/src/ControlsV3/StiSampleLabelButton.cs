/*
 * Builds a Button that hands itself to StiWpfV3ThemeHelper.LoadControlTheme when constructed and
 * reports StiSampleLabelButton as its V3 control ID.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class StiSampleLabelButton : System.Windows.Controls.Button, IStiWpfV3Control
    {
        #region Methods
        public StiSampleLabelButton()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion

        /// <summary>
        /// Returns the same fixed ID for every instance.
        /// </summary>
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiSampleLabelButton;
        }
    }
}
