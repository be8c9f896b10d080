using System.ComponentModel;
using System.Windows;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// The tab control of the designer's ribbon: a RibbonTabItem for each page of commands.
    /// </summary>
    [DesignTimeVisible(false)]
    public class RibbonTabControl : System.Windows.Controls.TabControl, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.RibbonTabControl;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Lays the groups of the selected page out again, so the ones that do not fit fold into
        /// their overflow buttons (after the width or the scale of the ribbon changed).
        /// </summary>
        public void RefreshControlsOverflowSize()
        {
            (this.SelectedContent as UIElement)?.InvalidateMeasure();
            this.InvalidateMeasure();
        }
        #endregion

        public RibbonTabControl()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
    }
}
