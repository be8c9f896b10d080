/*
 * Provides a text box with a drop-down tree of the report's data sources for picking a data
 * column. The tree is created in code by the constructor, which is skipped in design mode, and it
 * is filled by BuildTreeView from the Report property. Nodes are loaded through the data builder
 * when expanded and reduced to a placeholder when collapsed. Selecting a node writes the column
 * path, or the no-column text, into the box, closes the drop-down and raises the bubbling
 * ValueChanged event with the node as its source.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using System.Reflection;

namespace ObtaFen.Chart
{
    [DesignTimeVisible(false)]
    public partial class StiTreeViewBoxSourceControl : UserControl
    {
        #region Fields

        /// <summary>
        /// The tree is created in the constructor and stays null in design mode. Each method that
        /// uses it relies on the constructor having run at runtime.
        /// </summary>
        private StiTreeView treeView;
        private Dictionary.StiWpfDataBuilderEx dataBuilder;

        #endregion

        #region Events
        /// <summary>
        /// The event is registered under the name "ValueChanged" and bubbles, so ancestors can
        /// handle it too.
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvents = EventManager.RegisterRoutedEvent(
            "ValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StiTreeViewBoxSourceControl));

        public event RoutedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvents, value); }
            remove { RemoveHandler(ValueChangedEvents, value); }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Text is read from and written to the text box directly. Selecting in the tree changes it
        /// without going through this setter.
        /// </summary>
        public string Text
        {
            get
            {
                return this.textBoxDictionary.Text;
            }
            set
            {
                this.textBoxDictionary.Text = value;
            }
        }

        public StiReport Report { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// BeginInit and EndInit are paired on both exits. The no-column entry is always added as
        /// the last node.
        /// </summary>
        internal void BuildTreeView()
        {
            this.treeView.BeginInit();
            this.treeView.Items.Clear();
            // With no report the tree stays empty; EndInit still runs on this path, so BeginInit
            // stays balanced.
            if (this.Report == null) { this.treeView.EndInit(); return; }

            StiTreeViewItem noColumnItem = new StiTreeViewItem
            { Header = Dictionary.StiCloudDataBuilderEx.GetNodeContent(Dictionary.StiCloudDataBuilderEx.NoColumn, Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Close().ToImage()) };

            foreach (StiDataSource dataSource in this.Report.DataSources)
            {
                StiTreeViewItem item = new StiTreeViewItem();
                // The builder fills the node through the ref argument. Data sources whose node
                // ends up empty are left out of the tree.
                this.dataBuilder.BuildDataSource(dataSource, ref item, false);

                if (item != null && item.Items.Count > 0)
                {
                    this.treeView.Items.Add(item);
                }
            }

            this.treeView.Items.Add(noColumnItem);
            // The handler is removed before it is added, so rebuilding the tree several times
            // leaves a single subscription.
            this.treeView.SelectedItemChanged -= TreeView_SelectedItemChanged;
            this.treeView.SelectedItemChanged += TreeView_SelectedItemChanged;
            this.treeView.EndInit();
        }

        /// <summary>
        /// Only a data-column node yields a path. Any other node, such as a data source or the
        /// no-column entry, sets the box to the no-column text. The event is raised in both cases.
        /// </summary>
        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            StiTreeViewItem treeViewItem = this.treeView.SelectedItem as StiTreeViewItem;
            if (treeViewItem == null) return;

            string columnPath = null;
            
            if (treeViewItem.Tag is StiDataColumn)
            {
                columnPath = Dictionary.StiWpfDataBuilderEx.GetColumnPathFromNodeWithAlias(treeViewItem);
            }

            // Clearing IsChecked closes the drop-down after a choice.
            this.textBoxDictionary.Text = columnPath == null ? Dictionary.StiCloudDataBuilderEx.NoColumn : columnPath;
            this.dropDownButtonColumnRun.IsChecked = false;
            RaiseEvent(new RoutedEventArgs(ValueChangedEvents, treeViewItem));
        }

        /// <summary>
        /// Deselecting leaves no selected item, so the selection handler stops at its null check
        /// and leaves the text and event untouched.
        /// </summary>
        internal void ResetTreeView()
        {
            if (this.treeView.SelectedItem != null)
            {
                ((TreeViewItem)this.treeView.SelectedItem).IsSelected = false;
            }
        }
        #endregion

        #region Constructors
        public StiTreeViewBoxSourceControl()
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.dataBuilder = new Dictionary.StiWpfDataBuilderEx();

            // The tree has a fixed 250 by 300 size and is hosted as the drop-down content of the
            // run button.
            this.treeView = new StiTreeView { Margin = new Thickness(2), BorderThickness = new Thickness(0), Width = 250, Height = 300 };
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeView);
            this.dropDownButtonColumnRun.DropDownContent = treeView;

            // Handlers on the tree itself catch Expanded and Collapsed events bubbling up from
            // every node, at any depth.
            this.treeView.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler(TreeViewData_Expanded));
            this.treeView.AddHandler(TreeViewItem.CollapsedEvent, new RoutedEventHandler(TreeViewData_Collapsed));
        }
        #endregion
        #region Methods.Private.Events Handlers

        /// <summary>
        /// Data sources, business objects, relations, columns and reflected properties all get
        /// their children loaded by the same builder call. Nodes with other tags are left as they
        /// are.
        /// </summary>
        private void TreeViewData_Expanded(object sender, RoutedEventArgs e)
        {
            StiTreeViewItem item = e.OriginalSource as StiTreeViewItem;
            object tag = item.Tag;
            if (tag != null)
            {
                if ((tag is StiDataSource) || (tag is StiBusinessObject))
                {
                    this.dataBuilder.ExpandedDataObject(item, true, true);
                }
                else if (tag is StiDataRelation)
                {
                    this.dataBuilder.ExpandedDataObject(item, true, true);
                }
                else if (tag is StiDataColumn)
                {
                    this.dataBuilder.ExpandedDataObject(item, true, true);
                }
                else if (tag is PropertyInfo)
                {
                    this.dataBuilder.ExpandedDataObject(item, true, true);
                }
            }
        }

        /// <summary>
        /// A non-null InternalTag decides the result alone. Such a node is reset only for the
        /// "DataSources" or "BusinessObjects" markers, and its Tag is then not examined.
        /// </summary>
        private void TreeViewData_Collapsed(object sender, RoutedEventArgs e)
        {
            bool isUpdateNode = false;
            StiTreeViewItem item = e.OriginalSource as StiTreeViewItem;
            object tag = item.InternalTag;
            if (tag != null)
            {
                string value = tag as string;
                if ((value != null) && ((value == "DataSources") || (value == "BusinessObjects")))
                {
                    isUpdateNode = true;
                }
            }
            else
            {
                tag = item.Tag;
                if (tag != null)
                {
                    if ((tag is StiDataSource) || (tag is StiBusinessObject) || (tag is StiDataRelation))
                    {
                        isUpdateNode = true;
                    }
                }
            }

            if (isUpdateNode)
            {
                // The children are replaced by one empty placeholder. This keeps the node
                // expandable, so its content can be loaded again on the next expand.
                item.Items.Clear();
                StiEmptyTreeViewItem tvi = new StiEmptyTreeViewItem();
                item.Items.Add(tvi);
            }
        }

        #endregion
    }
}
