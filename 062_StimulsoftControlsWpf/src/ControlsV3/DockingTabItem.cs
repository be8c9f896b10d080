using System.ComponentModel;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A panel page of DockingTabControl (the designer's dictionary, properties and report tree panels).
    /// </summary>
    [DesignTimeVisible(false)]
    public class DockingTabItem : TabItem, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DockingTabItem;
        }
        #endregion

        #region Constructors
        public DockingTabItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
