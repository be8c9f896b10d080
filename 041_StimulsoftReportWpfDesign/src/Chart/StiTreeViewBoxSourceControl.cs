/*
 * Offers a text box with a drop-down tree of the report's data sources for choosing a data column.
 * BuildTreeView fills the tree from the Report property, so that property must be set first.
 * Choosing a node writes the column path, or the "no column" text, into the box and raises the
 * bubbling ValueChanged event. Nodes load their children through the shared data builder when
 * expanded. Data source, business object and relation nodes drop their children again when
 * collapsed.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;
using Stimulsoft.Report.WpfDesign.Dictionary;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.ComponentModel;
using System.Reflection;

namespace Stimulsoft.Report.WpfDesign.Chart
{
    /// <summary>
    /// Interaction logic for StiTreeViewBoxSourceControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiTreeViewBoxSourceControl : System.Windows.Controls.UserControl
    {
        #region Events
        /// <summary>
        /// Bubbling routed event raised with the selected tree item as its source, so handlers on
        /// parent elements also receive it.
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvents = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(System.Windows.RoutedEventHandler), typeof(StiTreeViewBoxSourceControl));

        public event RoutedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvents, value); }
            remove { RemoveHandler(ValueChangedEvents, value); }
        }
        #endregion
        
        #region Fields
        private StiReport report;
        /// <summary>
        /// The tree is created in code and shown as the drop-down content of cbColumnRun rather
        /// than being placed in the markup.
        /// </summary>
        private System.Windows.Controls.TreeView treeView = new System.Windows.Controls.TreeView();
        private StiWpfDataBuilderEx dataBuilder = new StiWpfDataBuilderEx();
        #endregion

        #region Properties
        /// <summary>
        /// Gets sets the text in textbox
        /// </summary>
        public string Text
        {
            get
            {
                return this.twBoxDictionary.Text;
            }
            set
            {
                this.twBoxDictionary.Text = value;
            }
        }

        /// <summary>
        /// Gets sets the report whose data sources are shown
        /// </summary>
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
        #endregion

        #region Methods
        /// <summary>
        /// Clears and refills the tree inside BeginInit/EndInit. EndInit is also called on the
        /// early return when no report is set, which leaves the tree empty.
        /// </summary>
        internal void BuildTreeView()
        {
            this.treeView.BeginInit();
            this.treeView.Items.Clear();

            if (this.report == null)
            {
                this.treeView.EndInit();
                return;
            }

            TreeViewItem tiNoColumn = new TreeViewItem();
            tiNoColumn.Header = StiWpfDataBuilderEx.GetNodeContent(StiWpfDataBuilderEx.NoColumn, StiImagesID.Close);

            foreach (StiDataSource dataSource in this.report.DataSources)
            {
                var tiDBSource = new Stimulsoft.Report.Wpf.Controls.StiTreeViewItem();
                this.dataBuilder.BuildDataSource(dataSource, ref tiDBSource, false);
                // A data source whose node comes back without child items is left out of the tree.
                if (tiDBSource != null && tiDBSource.Items.Count > 0)
                    this.treeView.Items.Add(tiDBSource);
            }
            // The "no column" entry is added last, after all data sources.
            this.treeView.Items.Add(tiNoColumn);            
            // Removing the handler before adding it keeps repeated builds from subscribing it more
            // than once.
            this.treeView.SelectedItemChanged -= new RoutedPropertyChangedEventHandler<object>(treeViewSelectedItemChanged);
            this.treeView.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(treeViewSelectedItemChanged);

            this.treeView.EndInit();
        }

        /// <summary>
        /// Only data column nodes produce a path with aliases; any other node, such as a data
        /// source or the "no column" entry, puts the no-column text in the box.
        /// </summary>
        private void treeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var treeViewItem = this.treeView.SelectedItem as TreeViewItem;
            if (treeViewItem == null) return;

            string expression = null;
            if (treeViewItem.Tag is StiDataColumn)
                expression = StiWpfDataBuilderEx.GetColumnPathFromNodeWithAlias(treeViewItem);

            this.twBoxDictionary.Text = expression ?? StiWpfDataBuilderEx.NoColumn;
            this.cbColumnRun.IsChecked = false;
            RoutedEventArgs newArgs = new RoutedEventArgs(ValueChangedEvents, treeViewItem);
            this.RaiseEvent(newArgs);
        }

        /// <summary>
        /// Loads children on demand through the data builder, only for nodes tagged with one of the
        /// five listed kinds; other nodes are left unchanged.
        /// </summary>
        private void tvDataExpanded(object sender, RoutedEventArgs e)
        {
            var treeviewitem = e.OriginalSource as Stimulsoft.Report.Wpf.Controls.StiTreeViewItem;
            object tag = treeviewitem.Tag;
            if (tag != null)
            {
                if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation || tag is StiDataColumn || tag is PropertyInfo)
                {
                    this.dataBuilder.ExpandedDataObject(treeviewitem, true, true);
                }
            }
        }

        /// <summary>
        /// A node qualifies for clearing by its InternalTag when it has one, matching only
        /// "DataSources" or "BusinessObjects". The Tag is checked only when InternalTag is null,
        /// and data column and property nodes keep their children.
        /// </summary>
        private void tvDataCollapsed(object sender, RoutedEventArgs e)
        {
            bool isClear = false;
            var treeviewitem = e.OriginalSource as Stimulsoft.Report.Wpf.Controls.StiTreeViewItem;
            object internalTag = treeviewitem.InternalTag;
            if (internalTag != null)
            {
                string nameTag = internalTag as string;
                if (nameTag != null && (nameTag == "DataSources" || nameTag == "BusinessObjects"))
                {
                    isClear = true;
                }
            }
            else
            {
                object tag = treeviewitem.Tag;
                if (tag != null)
                {
                    if (tag is StiDataSource || tag is StiBusinessObject || tag is StiDataRelation)
                    {
                        isClear = true;
                    }
                }
            }

            if (isClear)
            {
                // The single empty child keeps the node non-empty, so it still shows an expander
                // and its real children are built again on the next expand.
                treeviewitem.Items.Clear();
                var emptyItem = new Stimulsoft.Report.Wpf.Controls.StiEmptyTreeViewItem();
                treeviewitem.Items.Add(emptyItem);
            }
        }

        #endregion

        #region Ctor
        public StiTreeViewBoxSourceControl()
        {
            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiThemesHelper.LoadTheme(this);
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeView);

            // The tree lives inside the drop-down, with no border and a fixed size of 200 by 300.
            this.cbColumnRun.DropDownContent = this.treeView;
            this.treeView.BorderThickness = new Thickness(0);
            this.treeView.Width = 200;
            this.treeView.Height = 300;
            // The handlers are attached to the tree itself, so Expanded and Collapsed events
            // bubbling up from any nested item reach them.
            this.treeView.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(tvDataExpanded));
            this.treeView.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(tvDataCollapsed));
        }
        #endregion
    }
}
