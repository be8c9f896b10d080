/*
 * A GridSplitter subclass that adds nothing except applying the control theme in its constructor
 * and reporting the StiGridSplitter id.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisibleAttribute(false)]
    public class StiGridSplitter : GridSplitter, IStiWpfV3Control
    {
        #region Constructors
        public StiGridSplitter()
        {            
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiGridSplitter;
        }
    }
}
