using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// An item of StiTreeView that loads its V2 theme.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiTreeViewItem : System.Windows.Controls.TreeViewItem, IStiWpfV2Control
    {
        public StiTreeViewItem()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, ThemeMode);
        }

        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiTreeViewItem;
        }

        public virtual StiWpfV2ThemeMode ThemeMode => StiWpfV2ThemeMode.Default;

        /// <summary>The object the item stands for in the designers' data trees (a column, a source, a variable…).</summary>
        public object InternalTag { get; set; }

        /// <summary>A second object of the item (the data trees keep their node helper here).</summary>
        public object InternalTag1 { get; set; }

        /// <summary>How far the item's content is moved right (the drop marks of the trees add it).</summary>
        public double Offset { get; set; }

        private System.Windows.Controls.Image imageInfo;

        /// <summary>Hides the item's expander (the style and cross-tab trees, whose items have no children).</summary>
        public bool HideColumnExpander { get; set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (HideColumnExpander && GetTemplateChild("Expander") is System.Windows.UIElement expander)
                expander.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>Sets the item's offset from its depth, 19 a level (the dictionary calls it after moving an item).</summary>
        public void UpdateFirstColumn()
        {
            this.Offset = this.Parent is StiTreeViewItem parent ? parent.Offset + 19 : (this.Parent == null ? 19 : 0);
        }

        /// <summary>Shows an image after the item's header (the data trees mark a variable used by the column so).</summary>
        public void SetImageInfo(System.Windows.Controls.Image image)
        {
            if (this.Header is System.Windows.Controls.Panel panel)
            {
                if (this.imageInfo != null) panel.Children.Remove(this.imageInfo);
                if (image != null) panel.Children.Add(image);
            }
            this.imageInfo = image;
        }
    }
}
