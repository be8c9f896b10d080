using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A tab page of the designer's ribbon (RibbonTabControl): a ribbon tab item with the look of its own ID.
    /// </summary>
    [DesignTimeVisible(false)]
    public class RibbonTabItem : StiRibbonTabItem
    {
        #region IStiWpfV3Control
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.RibbonTabItem;
        }
        #endregion
    }
}
