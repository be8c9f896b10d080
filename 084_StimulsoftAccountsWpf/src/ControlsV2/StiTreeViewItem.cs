/*
 * Themed tree item that indents its content by setting the MinWidth of the template's first
 * column. It can also narrow the expander column and show an info image at the right of its row.
 * OnApplyTemplate finds these template parts, places the image, and then calls UpdateFirstColumn.
 * That method takes the indent from the header's level for an item with no parent, or from the
 * parent item's offset for a nested one.
 */
using Stimulsoft.Accounts.Wpf.Helper;
using System.ComponentModel;
using System.Dynamic;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    /// <summary>
    /// Базовый класс древовидного представления дочернего узла в древовидном элементе управления System.Windows.Controls.TreeView или в System.Windows.Controls.TreeViewItem.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiTreeViewItem : TreeViewItem, IStiAccountV2Control
    {
        #region IStiAccountV2Control.override

        public virtual StiAccountV2ControlID GetV2ID() => StiAccountV2ControlID.StiTreeViewItem;

        #endregion

        #region Fields
        /// <summary>
        /// Indent in pixels, in steps of 19. Nested items read this field directly from their
        /// parent item.
        /// </summary>
        internal int offset;

        private ColumnDefinition? columnFirst;
        #endregion

        #region Fields

        /// <summary>
        /// Read only in OnApplyTemplate, so it must be set before the template is applied to have
        /// any effect.
        /// </summary>
        public bool HideColumnExpander = false;

        public object InternalTag;
        public object InternalTag1;

        System.Windows.Controls.Image imageInfo = null;
        #endregion

        #region Properties
        /// <summary>
        /// Свойство сдвига.
        /// </summary>
        public int Offset
        {
            get => offset;
        }
        #endregion

        #region IStiCloudTreeViewItemLevel
        /// <summary>
        /// Here the image is only stored and aligned; it is placed in column 2 of the row grid the
        /// next time OnApplyTemplate runs.
        /// </summary>
        public void SetImageInfo(System.Windows.Controls.Image imageInfo)
        {
            this.imageInfo = imageInfo;
            this.imageInfo.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            this.imageInfo.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            this.imageInfo.Margin = new Thickness(0, 0, 8, 0);
        }

        public void RemoveImageInfo()
        {
            // The reference is kept after removal, so a later template application puts the image
            // back.
            if (imageInfo == null) return;

            Grid imageGrid = imageInfo.Parent as Grid;
            imageGrid?.Children.Remove(imageInfo);
        }

        /// <summary>
        /// Вызывается внешним контролом чтобы поправить Offset если обновился Level
        /// </summary>
        public void UpdateFirstColumn()
        {
            if (columnFirst == null)
                return;

            // parent element
            if (this.Parent == null)
            {
                IStiCloudTreeViewItemLevel iItem = this.Header as IStiCloudTreeViewItemLevel;
                if (iItem != null)
                {
                    // Example: a header whose Level is 2 gives an offset of 38.
                    offset = iItem.Level * 19;
                }
                else
                {
                    offset = 19;
                }

                columnFirst.MinWidth = offset;
                return;
            }

            // child element
            StiTreeViewItem? item = this.Parent as StiTreeViewItem;
            // Example: a child of an item whose offset is 38 gets 57. The parent's field is read
            // as it stands, so the parent's offset should be computed first.
            if (item != null)
                offset = item.offset + 19;
            else
                offset = 0;

            columnFirst.MinWidth = offset;
        }
        #endregion

        #region Methods
        public StiTreeViewItem()
        {
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            StiAccountV2ThemeHelper.LoadControlTheme(this, StiAccountV2ThemeMode.Default);
        }

        /// <summary>
        /// Вызывается при загрузке шаблона.
        /// </summary>        
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            columnFirst = GetTemplateChild("columnFirst") as ColumnDefinition;

            if (HideColumnExpander)
            {
                ColumnDefinition columnExpander = GetTemplateChild("columnExpander") as ColumnDefinition;
                if (columnExpander != null)
                {
                    // Only the minimum width is lowered to 4; all other sizing of the column comes
                    // from the template.
                    columnExpander.MinWidth = 4;
                }
            }

            if (imageInfo != null)
            {
                Grid? rootGrid = GetTemplateChild("rootGrid") as Grid;
                if (rootGrid != null)
                {
                    // A WPF element can have only one parent, so the image is detached from any
                    // earlier grid before it is added to rootGrid.
                    if (imageInfo.Parent != null)
                    {
                        Grid parent = (Grid)imageInfo.Parent;
                        parent.Children.Remove(imageInfo);
                    }

                    Grid.SetColumn(imageInfo, 2);
                    rootGrid.Children.Add(imageInfo);
                }
            }

            // Runs last so the indent is applied to the columnFirst found above.
            UpdateFirstColumn();
        }

        /// <summary>
        /// При необходимости переопределяется для создания и возврата значений или объектов данных, которые рассматривает визуализатор как свой элемент.
        /// </summary>
        /// <returns>Элемент, который является собственным контейнером для данного элемента.</returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Nested containers are StiTreeViewItem too, so every level shares the same theme and
            // offset logic.
            return new StiTreeViewItem();
        }
        #endregion
    }
}
