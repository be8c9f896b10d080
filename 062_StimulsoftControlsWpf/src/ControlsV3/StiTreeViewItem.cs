using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// An item of StiTreeView that loads its V3 theme; its child items are StiTreeViewItem too.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiTreeViewItem : TreeViewItem, IStiWpfV3Control
    {
        #region IStiWpfV3Control
        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiTreeViewItem;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets what the item stands for beside its Tag: the kind of a group node of the data trees ("DataSources",
        /// "BusinessObjects", "Variables"…).
        /// </summary>
        public object InternalTag { get; set; }

        /// <summary>
        /// Gets or sets a second object that the data trees keep with the item (the helper of the node's path).
        /// </summary>
        public object InternalTag1 { get; set; }

        /// <summary>
        /// Gets or sets how far the item's content is moved right (the dictionary's drop marks add it).
        /// </summary>
        public double Offset { get; set; }

        /// <summary>Hides the item's expander (trees whose items have no children: the cross-tab window's fields, the style designer's tree).</summary>
        public bool HideColumnExpander { get; set; }
        #endregion

        private Image imageInfo;

        /// <summary>Shows an image after the item's header (the data trees mark a column that a variable of the same name stands for).</summary>
        public void SetImageInfo(Image image)
        {
            if (this.Header is Panel panel)
            {
                if (this.imageInfo != null) panel.Children.Remove(this.imageInfo);
                if (image != null) panel.Children.Add(image);
            }
            this.imageInfo = image;
        }

        #region Methods.override
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (HideColumnExpander && GetTemplateChild("Expander") is UIElement expander)
                expander.Visibility = Visibility.Collapsed;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new StiTreeViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is StiTreeViewItem;
        }
        #endregion

        public StiTreeViewItem()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }
    }
}
