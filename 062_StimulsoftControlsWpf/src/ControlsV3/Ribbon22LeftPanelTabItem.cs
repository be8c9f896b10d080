/*
 * A tab item that reports its control ID through GetV3ID and passes each new instance to the
 * shared theme loader. Unlike its sibling classes it is not sealed.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class Ribbon22LeftPanelTabItem : TabItem, IStiWpfV3Control
    {
        #region Methods
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.Ribbon22LeftPanelTabItem;
        }
        #endregion

        #region Constructors
        public Ribbon22LeftPanelTabItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
        #endregion
    }
}
