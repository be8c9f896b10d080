/*
 * A drop-down picker for a data column of a report. The tree lists the report's data sources plus
 * a closing "no column" item. Choosing a node writes that column's path into the text box, closes
 * the drop-down and raises ValueChanged with the chosen item. Child nodes are loaded on expand and
 * cleared on collapse through StiWpfDataBuilderEx, and Report must be set before BuildTreeView
 * fills the tree.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Stimulsoft.Report.WpfDesign.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Dictionary;
using System.Reflection;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.WpfDesign.Chart
{
    /// <summary>
    /// Interaction logic for StiCloudTreeViewBoxSourceControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiCloudTreeViewBoxSourceControl : UserControl
    {
        #region ValueChanged Event
        /// <summary>
        /// The source of the raised event is the selected StiTreeViewItem, not the path text.
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvents = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StiCloudTreeViewBoxSourceControl));

        public event RoutedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvents, value); }
            remove { RemoveHandler(ValueChangedEvents, value); }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Created only outside design mode, so it stays null inside the XAML designer.
        /// </summary>
        private StiWpfDataBuilderEx dataBuilder;

        /// <summary>
        /// Built at field initialization, so it exists even in design mode, where it is never
        /// attached to the drop-down.
        /// </summary>
        private StiTreeView treeView = new StiTreeView();

        private StiReport report;
        #endregion

        #region Properties
        public string Text
        {
            get { return this.twBoxDictionary.Text; }
            set { this.twBoxDictionary.Text = value; }
        }

        public StiReport Report
        {
            get { return report; }
            set { report = value; }
        }
        #endregion

        #region TreeView

        /// <summary>
        /// Each call clears and refills the tree. Data sources whose built node has no children are
        /// skipped, and the "no column" item always comes last.
        /// </summary>
        internal void BuildTreeView()
        {
            treeView.BeginInit();
            treeView.Items.Clear();

            // EndInit is called before the early return, so BeginInit stays balanced on that path.
            if (this.report == null)
            {
                treeView.EndInit();
                return;
            }

            var itemNoColumn = new StiTreeViewItem();
            itemNoColumn.Header = StiWpfDataBuilderEx.GetNodeContent(StiWpfDataBuilderEx.NoColumn, StiControlsWpfImages.Dictionary.Close());
            var selectedItem = itemNoColumn;

            foreach (StiDataSource dataSource in report.DataSources)
            {
                var item = new StiTreeViewItem();
                // The item is passed by ref, so the builder can replace it; the null check that
                // follows covers the case where it leaves none.
                this.dataBuilder.BuildDataSource(dataSource, ref item, false);

                if (item != null && item.Items.Count > 0)
                {
                    treeView.Items.Add(item);
                }
            }

            treeView.Items.Add(selectedItem);

            // Removing the handler before adding it means repeated rebuilds attach it only once.
            treeView.SelectedItemChanged -= treeViewSelectedItemChanged;
            treeView.SelectedItemChanged += treeViewSelectedItemChanged;

            treeView.EndInit();
        }

        private void treeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var item = treeView.SelectedItem as StiTreeViewItem;
            if (item == null) return;

            string result = null;

            // Only column nodes give a path. Selecting a data source or the "no column" item
            // writes NoColumn, and the event is raised anyway.
            if (item.Tag is StiDataColumn)
            {
                result = StiWpfDataBuilderEx.GetColumnPathFromNodeWithAlias(item);
            }

            this.twBoxDictionary.Text = result ?? StiWpfDataBuilderEx.NoColumn;

            // Unchecking the toggle that hosts the tree as drop-down content closes the drop-down
            // after a pick.
            this.cbColumnRun.IsChecked = false;

            var routedEvent = new RoutedEventArgs(ValueChangedEvents, item);
            RaiseEvent(routedEvent);
        }

        private void tvDataExpanded(object sender, RoutedEventArgs e)
        {
            var item = e.OriginalSource as StiTreeViewItem;

            var obj = item.Tag;
            if (obj == null) return;

            // Only data objects and reflected properties are filled on demand; other nodes keep
            // the children they already have.
            if (obj is StiDataSource || obj is StiBusinessObject || obj is StiDataRelation || obj is StiDataColumn || obj is PropertyInfo)
            {
                this.dataBuilder.ExpandedDataObject(item, true, true);
            }
        }

        /// <summary>
        /// On collapse, group nodes and data source, business object or relation nodes lose their
        /// children and get one empty placeholder, so they can be expanded again and go back
        /// through tvDataExpanded.
        /// </summary>
        private void tvDataCollapsed(object sender, RoutedEventArgs e)
        {
            bool allowClearItems = false;

            var item = e.OriginalSource as StiTreeViewItem;
            var itemInternalTag = item.InternalTag;

            if (itemInternalTag != null)
            {
                if (itemInternalTag as string == "DataSources" || itemInternalTag as string == "BusinessObjects")
                {
                    allowClearItems = true;
                }
            }
            else
            {
                var tag = item.Tag;
                if (tag != null)
                {
                    if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation)
                    {
                        allowClearItems = true;
                    }
                }
            }

            if (allowClearItems)
            {
                item.Items.Clear();
                var nitem = new StiEmptyTreeViewItem();
                item.Items.Add(nitem);
            }
        }
        #endregion

        public StiCloudTreeViewBoxSourceControl()
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.dataBuilder = new StiWpfDataBuilderEx();

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeView);

            this.cbColumnRun.DropDownContent = treeView;

            this.treeView.BorderThickness = new Thickness(0);

            this.treeView.Width = 200;
            this.treeView.Height = 300;

            // Passing false means these handlers skip Expanded and Collapsed events that an inner
            // handler has already marked handled.
            this.treeView.AddHandler(StiTreeViewItem.ExpandedEvent, new RoutedEventHandler(tvDataExpanded), false);
            this.treeView.AddHandler(StiTreeViewItem.CollapsedEvent, new RoutedEventHandler(tvDataCollapsed), false);
        }
    }
}
