/*
 * Lets the user pick an aggregate function for each of a set of columns in a wizard. The
 * constructor sets the headings and builds the function list and a name-to-service table, which
 * must exist before either column property is assigned. Assigning SelectedColumns or
 * SelectedColumn fills two panels in step, one combo box in spFunction and one caption in spColumn
 * per row, so child index i in each panel refers to the same column. GetItemsChanges then walks
 * the combo boxes in that order and maps each choice back to its aggregate service, or to null for
 * the no-function entry.
 */
using System.Linq;

namespace ObtaFen.Wizards
{
    /// <summary>
    /// Interaction logic for  StiCloudColumnsTotals.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiCloudColumnsTotals : System.Windows.Controls.UserControl
    {
        #region Fields
        /// <summary>
        /// Localized caption of the first list entry; it maps to null in the table, so rows left on
        /// it yield no aggregate.
        /// </summary>
        private string noFunction;

        private Stimulsoft.Report.Wpf.ControlsV2.StiTreeView selectedColumns;
        private Stimulsoft.Report.Wpf.ControlsV2.StiTreeView selectedColumn;
        /// <summary>
        /// Prefix that MultiBuild uses to keep only matching items; it must be set before
        /// SelectedColumn, because StartsWith throws on a null argument.
        /// </summary>
        private string dataSourceName;

        /// <summary>
        /// Fills the list shown in every combo box and the table that turns a chosen name back into
        /// a service. The no-function entry comes first, then each enabled service in the order the
        /// services are enumerated.
        /// </summary>
        private void CreateListAggregateFunctions()
        {
            this.aggregateFunctions = new System.Collections.Generic.List<string>();
            this.aggregateFunctionsHash = new System.Collections.Hashtable();

            this.noFunction = Stimulsoft.Base.Localization.StiLocalization.Get("Wizards", "NoFunction");
            this.aggregateFunctions.Add(this.noFunction);
            this.aggregateFunctionsHash.Add(this.noFunction, null);

            foreach (Stimulsoft.Report.Dictionary.StiAggregateFunctionService aggregateFunction in Stimulsoft.Report.StiOptions.Services.AggregateFunctions.Where(s => s.ServiceEnabled))
            {
                // A missing key reads as null, so only the first service with a given name is kept
                // and later duplicates are skipped.
                if (this.aggregateFunctionsHash[aggregateFunction.ServiceName] == null)
                {
                    this.aggregateFunctionsHash[aggregateFunction.ServiceName] = aggregateFunction;
                    this.aggregateFunctions.Add(aggregateFunction.ServiceName);
                }
            }
        }

        /// <summary>
        /// Adds one row: a combo box preset to the no-function entry, and a caption given the
        /// combo's height so both panels keep their rows aligned. margin sets all sides of the
        /// combo; bottom sets only the caption's bottom margin.
        /// </summary>
        private void AddItem(string text, int margin, int bottom)
        {
            Stimulsoft.Report.Wpf.ControlsV2.StiComboBox functionItem = new Stimulsoft.Report.Wpf.ControlsV2.StiComboBox();
            functionItem.ItemsSource = this.aggregateFunctions;
            functionItem.SelectedItem = this.noFunction;
            functionItem.Margin = new System.Windows.Thickness(margin);
            this.spFunction.Children.Add(functionItem);

            System.Windows.Controls.TextBlock columnItem = new System.Windows.Controls.TextBlock();
            columnItem.Height = functionItem.Height;
            columnItem.Text = text;
            columnItem.Margin = new System.Windows.Thickness(4, 6, 4, bottom);
            this.spColumn.Children.Add(columnItem);
        }

        /// <summary>
        /// Adds one row per top-level item; node items take their text from the helper, other items
        /// from their header's text block.
        /// </summary>
        private void Build()
        {
            foreach (Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem item in this.SelectedColumns.Items)
            {
                Stimulsoft.Report.Wpf.ControlsV2.NodeTreeViewItem nodeItem = item as Stimulsoft.Report.Wpf.ControlsV2.NodeTreeViewItem;
                if (nodeItem != null)
                    this.AddItem(Stimulsoft.Report.Wpf.StiTreeViewHelper.GetTextFromNode(nodeItem), 4, 2);

                else
                    this.AddItem(GetTextTreeViewItem(item), 4, 2);
            }
        }

        /// <summary>
        /// Only top-level items whose caption starts with DataSourceName get a row, e.g. with
        /// prefix Orders an item reading Orders.Total is added and one reading Customers.Name is
        /// not.
        /// </summary>
        private void MultiBuild()
        {
            foreach (Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem item in this.SelectedColumn.Items)
            {
                string parent = GetTextTreeViewItem(item);
                if (parent.StartsWith(dataSourceName))
                    this.AddItem(parent, 2, 4);
            }
        }

        /// <summary>
        /// Returns one entry per combo box, in row order: the chosen service, or null for the
        /// no-function entry or for any text not found in the table.
        /// </summary>
        internal System.Collections.ArrayList GetItemsChanges()
        {
            System.Collections.ArrayList functions = new System.Collections.ArrayList();
            for (int i = 0; i < this.spFunction.Children.Count; i++)
            {
                System.Windows.Controls.ComboBox combo = this.spFunction.Children[i] as System.Windows.Controls.ComboBox;
                if (((System.Windows.Controls.ComboBox)this.spFunction.Children[i]).Text != noFunction)
                {
                    functions.Add(aggregateFunctionsHash[combo.Text]);
                }
                else
                    functions.Add(null);
            }
            return functions;
        }

        /// <summary>
        /// Same mapping as the overload above, but it appends to the caller's list and returns that
        /// same list, so results from several calls can be collected in one list.
        /// </summary>
        internal System.Collections.ArrayList GetItemsChanges(ref System.Collections.ArrayList table)
        {
            for (int i = 0; i < this.spFunction.Children.Count; i++)
            {
                System.Windows.Controls.ComboBox combo = this.spFunction.Children[i] as System.Windows.Controls.ComboBox;
                if (((System.Windows.Controls.ComboBox)this.spFunction.Children[i]).Text != noFunction)
                {
                    table.Add(aggregateFunctionsHash[combo.Text]);
                }
                else
                    table.Add(null);
            }
            return table;
        }

        /// <summary>
        /// Reads the caption of an item whose header is a StackPanel with exactly two children, the
        /// second a TextBlock; any other header shape, or a null item, gives an empty string.
        /// </summary>
        private string GetTextTreeViewItem(Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem item)
        {
            if (item == null) return string.Empty;
            System.Windows.Controls.StackPanel container = item.Header as System.Windows.Controls.StackPanel;

            if (container != null && container.Children.Count == 2 && container.Children[1] is System.Windows.Controls.TextBlock)
                return ((System.Windows.Controls.TextBlock)container.Children[1]).Text;

            return string.Empty;
        }
        #endregion

        #region Properties
        public Stimulsoft.Report.Wpf.ControlsV2.StiTreeView SelectedColumns
        {
            get
            {
                return this.selectedColumns;
            }
            set
            {
                this.selectedColumns = value;
                // Each non-null assignment appends rows to both panels; rows already there are
                // kept.
                if (value != null) this.Build();
            }
        }

        public Stimulsoft.Report.Wpf.ControlsV2.StiTreeView SelectedColumn
        {
            get
            {
                return this.selectedColumn;
            }
            set
            {
                this.selectedColumn = value;
                if (value != null) this.MultiBuild();
            }
        }

        public string DataSourceName
        {
            get
            {
                return this.dataSourceName;
            }
            set
            {
                this.dataSourceName = value;
            }
        }

        private Stimulsoft.Report.Dictionary.StiDataSource dataSource;
        public Stimulsoft.Report.Dictionary.StiDataSource DataSource
        {
            get { return this.dataSource; }
            set { this.dataSource = value; }
        }

        private System.Collections.Generic.List<string> aggregateFunctions;
        public System.Collections.Generic.List<string> AggregateFunctions
        {
            get
            {
                return this.aggregateFunctions;
            }
        }

        private System.Collections.Hashtable aggregateFunctionsHash;
        public System.Collections.Hashtable AggregateFunctionsHash
        {
            get
            {
                return this.aggregateFunctionsHash;
            }
        }

        #endregion

        #region Methods Localize()
        private void Localize()
        {
            // Colons in the localized labels are stripped so the text can serve as a column
            // heading.
            this.lbColumn.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Column").Replace(":", "");
            this.lbFunction.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Function").Replace(":", "");
        }
        #endregion

        #region Constructor
        public StiCloudColumnsTotals()
            : base()
        {
            this.InitializeComponent();

            this.Localize();
            this.CreateListAggregateFunctions();
        }
        #endregion
    }
}
