/*
 * Backs a column picker for a group zone: a drop-down tree lists a "no column" entry followed by
 * the columns of one data source, and the chosen item's dotted path becomes the combo button's
 * header. BuildTreeView fills the tree; after that, child items are built lazily. Expanding a data
 * object asks the shared data builder to load its children. Collapsing a data source, business
 * object, relation or top group clears those children again and leaves a placeholder, so the next
 * expand rebuilds them. Expand and collapse handlers are attached once in the constructor to the
 * tree itself, so they catch routed events from items at any depth.
 */
#region Usings
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
#endregion Usings

namespace ObtaFen.Dictionary
{
    [DesignTimeVisible(false)]
    public partial class StiCloudGroupZoneControl
    {
        #region Fields
        /// <summary>
        /// One builder instance both fills the top level in BuildTreeView and loads children later
        /// in tvDataExpanded.
        /// </summary>
        private readonly StiCloudDataBuilderEx dataBuilder = new StiCloudDataBuilderEx();
        #endregion

        #region Methods
        internal void BuildTreeView(StiDataSource dataSource)
        {
            // Always puts the "no column" item first, built as image then text so
            // GetTextTreeViewItem can read its label; with a null data source it is the only item.
            dropDownTreeView.Items.Clear();

            var sp = new StackPanel
            {
                IsHitTestVisible = false,
                Orientation = Orientation.Horizontal,
            };
            var textBlock = new TextBlock
            {
                Text = StiCloudDataBuilderEx.NoColumn,
                Margin = new Thickness(4, 0, 4, 0)
            };
            var clearImage = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Close());
            clearImage.Margin = new Thickness(0, 1, 0, 1);
            sp.Children.Add(clearImage);
            sp.Children.Add(textBlock);
            var itemNoColumn = new StiTreeViewItem
            {
                Header = sp,
            };
            dropDownTreeView.Items.Add(itemNoColumn);

            if (dataSource != null)
                dataBuilder.BuildDataSource(dataSource, dropDownTreeView.Items, false);
        }

        /// <summary>
        /// Relies on the header layout used here: a StackPanel whose second child is the TextBlock.
        /// Any other header, or a null item, yields an empty string.
        /// </summary>
        private static string GetTextTreeViewItem(StiTreeViewItem item)
        {
            if (item == null)
                return string.Empty;

            var sp = item.Header as StackPanel;
            if (sp != null)
                if (sp.Children.Count >= 2 && sp.Children[1] is TextBlock)
                    return ((TextBlock)sp.Children[1]).Text;

            return string.Empty;
        }

        /// <summary>
        /// Walks up while the parent itself has a tree-item parent, so the top-level ancestor is
        /// left out and empty labels are skipped. For column C under relation R under a top-level
        /// item D, it builds "C", then "R.C", then stops at D. A top-level item such as "no column"
        /// gives its own label, and null gives "".
        /// </summary>
        private static string GetDataColumn(StiTreeViewItem item)
        {
            var sb = new System.Text.StringBuilder();
            sb.Append(GetTextTreeViewItem(item));
            while (true)
            {
                var parent = item?.Parent as StiTreeViewItem;
                if (!(parent?.Parent is StiTreeViewItem))
                    return sb.ToString();

                item = parent;
                var text = GetTextTreeViewItem(parent);
                if (!string.IsNullOrEmpty(text))
                    sb.Insert(0, $"{text}.");
            }
        }
        #endregion

        #region Handlers
        private void dropDownTreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Marks the event handled so it does not bubble further up, then resets IsChecked on
            // the combo button after the header is updated.
            e.Handled = true;

            this.comboBoxColumn.Header = GetDataColumn(e.NewValue as StiTreeViewItem);
            this.comboBoxColumn.IsChecked = false;
        }

        private void tvDataExpanded(object sender, RoutedEventArgs e)
        {
            var item = e.OriginalSource as StiTreeViewItem;
            // Lazy loading applies only to data objects; items with a null Tag or another type
            // keep whatever children they already have.
            var tag = item.Tag;
            if (tag != null)
            {
                if (tag is StiDataSource ||
                    tag is StiBusinessObject ||
                    tag is StiDataRelation ||
                    tag is StiDataColumn ||
                    tag is PropertyInfo)
                {
                    this.dataBuilder.ExpandedDataObject(item, true, true);
                }
            }
        }

        private void tvDataCollapsed(object sender, RoutedEventArgs e)
        {
            bool allowClearItems = false;

            var item = e.OriginalSource as StiTreeViewItem;
            // InternalTag takes precedence: when it is set, only the "DataSources" and
            // "BusinessObjects" groups are cleared and Tag is never examined.
            var tag = item.InternalTag;
            if (tag != null)
            {
                var tagString = tag as string;
                if (tagString != null && (tagString == "DataSources" ||
                    tagString == "BusinessObjects"))
                {
                    allowClearItems = true;
                }
            }
            else
            {
                tag = item.Tag;
                if (tag != null)
                {
                    // Columns and PropertyInfo items are not cleared on collapse, unlike the set
                    // that tvDataExpanded loads.
                    if (tag is StiDataSource ||
                        tag is StiBusinessObject ||
                        tag is StiDataRelation)
                    {
                        allowClearItems = true;
                    }
                }
            }
            if (allowClearItems)
            {
                item.Items.Clear();
                // The placeholder keeps the expander visible so the item can be expanded again and
                // its children reloaded.
                var dummyItem = new StiEmptyTreeViewItem();
                item.Items.Add(dummyItem);
            }
        }
        #endregion

        #region Methods.Localize
        private void Localize()
        {
            this.labelColumn.Text = StiLocalization.Get("PropertyMain", "Column").Replace(":", "");
            this.labelDirection.Text = StiLocalization.Get("PropertyMain", "Direction").Replace(":", "");
        }
        #endregion

        #region Ctor
        public StiCloudGroupZoneControl()
        {
            InitializeComponent();
            // In the designer the constructor returns early, skipping localization and the tree
            // handlers.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.dropDownTreeView);
            Localize();

            this.dropDownTreeView.AddHandler(StiTreeViewItem.ExpandedEvent, new RoutedEventHandler(this.tvDataExpanded));
            this.dropDownTreeView.AddHandler(StiTreeViewItem.CollapsedEvent, new RoutedEventHandler(this.tvDataCollapsed));
        }
        #endregion
    }
}
