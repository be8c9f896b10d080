using System.ComponentModel;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// The designer's ribbon: a tab control of ribbon tab items, which shows the groups of the selected tab.
    /// </summary>
    [DesignTimeVisible(false)]
    public class RibbonTabControl : TabControl, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.RibbonTabControl;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Passes the refresh to the selected tab only, when it is a ribbon tab item.
        /// </summary>
        public void RefreshControlsOverflowSize()
        {
            (SelectedItem as StiRibbonTabItem)?.RefreshControlsOverflowSize();
        }
        #endregion

        #region Constructors
        public RibbonTabControl()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
