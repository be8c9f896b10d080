using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A tree view that loads its V3 theme; its items are StiTreeViewItem.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiTreeView : TreeView, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiTreeView;
        }
        #endregion

        #region Methods.override
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new StiTreeViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is StiTreeViewItem;
        }
        #endregion

        public StiTreeView()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
    }
}
