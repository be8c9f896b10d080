using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// Themed tree item with an indent column, an optional right-aligned info image, and an option
    /// to narrow the expander column.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiTreeViewItem : TreeViewItem, IStiWpfV2Control
    {
        public object InternalTag;
        public object InternalTag1;
        /// <summary>
        /// Read only in OnApplyTemplate, so set it before the template is applied.
        /// </summary>
        public bool HideColumnExpander;

        private ColumnDefinition columnFirst;
        private Image imageInfo;
        /// <summary>
        /// Indent width in multiples of 19; see UpdateFirstColumn.
        /// </summary>
        internal int offset;

        #region Methods
        public StiTreeViewItem()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this);
        }

        public virtual StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.StiTreeViewItem;

        /// <summary>
        /// Only stores and styles the image. It is placed in column 2 of "rootGrid" on the next
        /// template application.
        /// </summary>
        public void SetImageInfo(Image imageInfo)
        {
            this.imageInfo = imageInfo;
            this.imageInfo.HorizontalAlignment = HorizontalAlignment.Right;
            this.imageInfo.VerticalAlignment = VerticalAlignment.Center;
            this.imageInfo.Margin = new Thickness(0, 0, 8, 0);
        }

        /// <summary>
        /// The reference is kept, so the next template application adds the image back.
        /// </summary>
        public void RemoveImageInfo()
        {
            if (this.imageInfo == null) return;

            var grid = this.imageInfo.Parent as Grid;
            if (grid != null)
                grid.Children.Remove(this.imageInfo);
        }

        /// <summary>
        /// With no logical parent, the header's Level sets the indent (Level 2 gives 38), or 19 if
        /// the header has no level. A StiTreeViewItem parent adds 19 to its own offset; any other
        /// parent gives 0.
        /// </summary>
        public void UpdateFirstColumn()
        {
            if (columnFirst == null) return;

            if (Parent == null)
            {
                var level = Header as IStiCloudTreeViewItemLevel;
                if (level != null)
                    offset = level.Level * 19;
                else
                    offset = 19;

                columnFirst.MinWidth = offset;
                return;
            }

            var parentItem = Parent as StiTreeViewItem;
            if (parentItem != null)
                offset = parentItem.offset + 19;
            else
                offset = 0;

            columnFirst.MinWidth = offset;
        }
        #endregion

        #region Properties
        public int Offset
        {
            get
            {
                return offset;
            }
        }
        #endregion

        #region Methods.override
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            columnFirst = GetTemplateChild("columnFirst") as ColumnDefinition;

            if (HideColumnExpander)
            {
                var columnExpander = GetTemplateChild("columnExpander") as ColumnDefinition;
                // A narrowed column of width 4 replaces the expander space.
                if (columnExpander != null)
                    columnExpander.MinWidth = 4;
            }

            if (this.imageInfo != null)
            {
                var rootGrid = GetTemplateChild("rootGrid") as Grid;
                if (rootGrid != null)
                {
                    // The image may still sit in the previous template's grid; it must be removed
                    // before it can be added again.
                    if (this.imageInfo.Parent != null)
                    {
                        var oldGrid = (Grid)this.imageInfo.Parent;
                        oldGrid.Children.Remove(this.imageInfo);
                    }

                    Grid.SetColumn(this.imageInfo, 2);
                    rootGrid.Children.Add(this.imageInfo);
                }
            }

            UpdateFirstColumn();
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new StiTreeViewItem();
        }
        #endregion
    }
}
