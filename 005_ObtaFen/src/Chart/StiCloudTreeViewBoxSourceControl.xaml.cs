/*
 * Offers a drop-down picker for a column of the report's data sources. BuildTreeView fills a tree,
 * hosted as the drop-down content of cbColumnRun, with each data source that yields child nodes
 * and a final "none" item, so Report must be set before it is called. Choosing a node writes its
 * column path, or the no-column text, into twBoxDictionary and raises a bubbling ValueChanged
 * event whose source is the chosen node. Nodes are filled on expansion by the data builder, and
 * collapsing a data source, business object, relation or group node clears its children again.
 */
using System.ComponentModel;
using System.IO.Packaging;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using ObtaFen.Controls;
using ObtaFen.Images;
using ObtaFen.Dictionary;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Painters;

namespace ObtaFen.Chart
{
    /// <summary>
    /// Interaction logic for StiCloudTreeViewBoxSourceControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiCloudTreeViewBoxSourceControl : UserControl
    {
        #region Events
        /// <summary>
        /// The event args' Source is the selected StiTreeViewItem itself, not the text shown in the
        /// box.
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvents = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StiCloudTreeViewBoxSourceControl));

        public event RoutedEventHandler ValueChanged { add { AddHandler(ValueChangedEvents, value); } remove { RemoveHandler(ValueChangedEvents, value); } }
        #endregion
        #region Fields
        /// <summary>
        /// Builds the data nodes and fills them in when they are expanded; it is not created in
        /// design mode.
        /// </summary>
        private StiCloudDataBuilderEx dataBuilder;
        /// <summary>
        /// Created in code instead of XAML and given to cbColumnRun as its drop-down content in the
        /// constructor.
        /// </summary>
        private StiTreeView treeView = new StiTreeView();
        private StiReport report;
        #endregion

        /// <summary>
        /// Reads and writes the text box directly, so setting it does not select a tree node or
        /// raise ValueChanged.
        /// </summary>
        public string Text
        {
            get { return this.twBoxDictionary.Text; }
            set { this.twBoxDictionary.Text = value; }
        }

        public StiReport Report
        {
            get
            {
                return this.report;
            }
            set
            {
                this.report = value;
            }
        }

        public StiCloudTreeViewBoxSourceControl()
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.dataBuilder = new StiCloudDataBuilderEx();            

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeView);
            this.cbColumnRun.DropDownContent = this.treeView;
            this.treeView.BorderThickness = new Thickness(0);
            this.treeView.Padding = new Thickness(0);
            this.treeView.Width = 200;
            this.treeView.Height = 300;

            // The last argument false means these handlers are skipped for expand and collapse
            // events that are already handled.
            this.treeView.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(this.tvDataExpanded), false);
            this.treeView.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(this.tvDataCollapsed), false);
        }

        #region Methods
        internal void BuildTreeView()
        {
            this.treeView.BeginInit();
            this.treeView.Items.Clear();

            // EndInit is called before this return, so BeginInit stays balanced when there is no report.
            if (this.report == null)
            {
                this.treeView.EndInit();
                return;
            }

            //none
            var itemNone = new StiTreeViewItem();
            // The "none" node is created first but added after all data sources, so it is always
            // the last entry.
            itemNone.Header = StiCloudDataBuilderEx.GetNodeContent(StiCloudDataBuilderEx.NoColumn, StiDesignerWpfImages.Dictionary16.Close().ToDesignerImage());

            //dataSource
            foreach (StiDataSource dataSource in this.report.DataSources)
            {
                var itemDataSource = new StiTreeViewItem();
                // The builder may replace the node passed by ref; a data source whose node comes
                // back null or with no children is left out of the tree.
                this.dataBuilder.BuildDataSource(dataSource, ref itemDataSource, false);

                if ((itemDataSource != null) && (itemDataSource.Items.Count > 0))
                    this.treeView.Items.Add(itemDataSource);
            }

            this.treeView.Items.Add(itemNone);

            // Unsubscribing before subscribing keeps exactly one handler attached however often
            // the tree is rebuilt.
            this.treeView.SelectedItemChanged -= this.treeViewSelectedItemChanged;
            this.treeView.SelectedItemChanged += this.treeViewSelectedItemChanged;

            this.treeView.EndInit();                        
        }

        private void treeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var item = this.treeView.SelectedItem as StiTreeViewItem;
            if (item == null)
                return;

            string tag = null;

            // Only column nodes give a path; choosing any other node, such as a data source or
            // "none", writes the no-column text but still raises the event with that node.
            if (item.Tag is StiDataColumn)
                tag = StiCloudDataBuilderEx.GetColumnPathFromNodeWithAlias(item);

            this.twBoxDictionary.Text = tag ?? StiCloudDataBuilderEx.NoColumn;
            this.cbColumnRun.IsChecked = false;

            var newargs = new RoutedEventArgs(ValueChangedEvents, item);
            this.RaiseEvent(newargs);
        }

        private void tvDataExpanded(object sender, RoutedEventArgs e)
        {
            // Expansion events are taken to come from StiTreeViewItem nodes; the children are
            // loaded only for data objects and reflected properties.
            var item = e.OriginalSource as StiTreeViewItem;
            object val = item.Tag;
            if (val != null)
            {
                if (val is StiDataSource || val is StiBusinessObject || val is StiDataRelation || val is StiDataColumn || val is System.Reflection.PropertyInfo)
                {
                    this.dataBuilder.ExpandedDataObject(item, true, true);
                }
            }
        }

        private void tvDataCollapsed(object sender, RoutedEventArgs e)
        {
            // Group nodes are recognised by their InternalTag text, and data sources, business
            // objects and relations by their Tag; columns and properties keep their loaded
            // children when collapsed.
            bool explodeDataObjects = false;
            var item = e.OriginalSource as StiTreeViewItem;
            object val = item.InternalTag;
            if (val != null)
            {
                var typeName = val as string;
                if (typeName != null)
                {
                    if (typeName == "DataSources" || typeName == "BusinessObjects") 
                        explodeDataObjects = true;
                }
            }
            else
            {
                val = item.Tag;
                if (val != null)
                {
                    if (val is StiDataSource || val is StiBusinessObject || val is StiDataRelation) 
                        explodeDataObjects = true;
                }
            }

            if (explodeDataObjects)
            {
                // A single empty placeholder child keeps the node expandable, and the next
                // expansion goes through tvDataExpanded again.
                item.Items.Clear();
                var empty = new StiEmptyTreeViewItem();
                item.Items.Add(empty);
            }
        }
        #endregion
    }
}
