/*
 * A ProgressBar subclass that only applies the control theme on construction and reports the
 * StiProgressBar id through GetV3ID.
 */
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisibleAttribute(false)]
    public class StiProgressBar : ProgressBar, IStiWpfV3Control
    {
        #region Constructors
        public StiProgressBar()
        {            
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
        
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiProgressBar;
        }
    }
}
