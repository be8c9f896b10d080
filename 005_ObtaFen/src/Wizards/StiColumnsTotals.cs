/*
 * A WPF user control that pairs each selected report column with a combo box for choosing an
 * aggregate function. The constructor localizes the headers and builds the list of functions.
 * Assigning SelectedColumns or SelectedColumn then fills two parallel panels, one label and one
 * combo box per column. GetItemsChanges reads the combo boxes back in panel order and turns each
 * choice into its aggregate service, or into null when no function is chosen.
 */
using System.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;

namespace ObtaFen.Wizards
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiColumnsTotals : System.Windows.Controls.UserControl
    {
        #region Methods
        /// <summary>
        /// Builds the choice names and a table from name to service. The localized "no function"
        /// entry goes first and maps to null, so it is the default choice and reads back as null.
        /// </summary>
        private void CreateListAggregateFunctions()
        {
            this.aggregateFunctions = new System.Collections.Generic.List<string>();
            this.aggregateFunctionsHash = new System.Collections.Hashtable();

            this.noFunction = StiLocalization.Get("Wizards", "NoFunction");
            this.aggregateFunctions.Add(noFunction);
            this.aggregateFunctionsHash.Add(noFunction, null);

            var services = StiOptions.Services.AggregateFunctions.Where(s => s.ServiceEnabled);

            foreach (var service in services)
            {
                // The Hashtable indexer gives null for a missing key, so only the first enabled
                // service with a given name is kept and later ones with the same name are skipped.
                if (this.aggregateFunctionsHash[service.ServiceName] == null)
                {
                    this.aggregateFunctionsHash[service.ServiceName] = service;
                    this.aggregateFunctions.Add(service.ServiceName);
                }
            }
        }

        /// <summary>
        /// Adds one row: a combo box goes to panelFunction and a label goes to panelColumn, so
        /// index i in one panel matches index i in the other. The label copies the combo box height
        /// so that the rows line up. The margin applies to every side of the combo box, while
        /// bottom sets only the label's bottom margin.
        /// </summary>
        private void AddItem(string text, int margin, int bottom)
        {
            #region panelFunction
            var comboBoxFunction = new StiComboBox
            {
                ItemsSource = this.aggregateFunctions,
                SelectedItem = this.noFunction,
                Margin = new System.Windows.Thickness(margin)
            };

            panelFunction.Children.Add(comboBoxFunction);
            #endregion panelFunction

            #region panelColumn
            var label = new StiLabel
            {
                Height = comboBoxFunction.Height,
                Text = text,
                Margin = new System.Windows.Thickness(0, 6, 4, bottom)
            };
            panelColumn.Children.Add(label);
            #endregion panelColumn
        }

        #region Build
        private void Build()
        {
            foreach (System.Windows.Controls.TreeViewItem item in this.SelectedColumns.Items)
            {
                // Node items get their text from the tree helper, and other items get it from
                // their header; both kinds of row use margin 4 and bottom 2.
                if (item is Stimulsoft.Controls.Wpf.ControlsV3.NodeTreeViewItem nItem)
                    AddItem(StiTreeViewHelper.GetTextFromNode(nItem), 4, 2);

                else
                    AddItem(GetTextTreeViewItem(item), 4, 2);
            }
        }

        private void MultiBuild()
        {
            foreach (Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem item in this.SelectedColumn.Items)
            {
                string str = this.GetTextTreeViewItem(item);
                // Only columns whose text begins with the data source name get a row, so
                // DataSourceName must be set before SelectedColumn is assigned.
                if (str.StartsWith(this.dataSourceName))
                    this.AddItem(str, 2, 4);
            }
        }
        #endregion Build

        /// <summary>
        /// Gives one entry per combo box, in panel order. For example, rows showing a service name
        /// and then "no function" give that name's service and then null. The match uses the combo
        /// box's displayed Text.
        /// </summary>
        internal System.Collections.ArrayList GetItemsChanges()
        {
            var sortTable = new System.Collections.ArrayList();
            for (var i = 0; i < panelFunction.Children.Count; i++)
            {
                var comboBox = (System.Windows.Controls.ComboBox)panelFunction.Children[i];

                if (comboBox.Text != this.noFunction)
                    sortTable.Add(this.aggregateFunctionsHash[comboBox.Text]);
                else
                    sortTable.Add(null);
            }
            return sortTable;
        }


        /// <summary>
        /// Does the same mapping but appends to the caller's list and returns that same list, so
        /// the new entries follow whatever the list already held.
        /// </summary>
        internal System.Collections.ArrayList GetItemsChanges(ref System.Collections.ArrayList table)
        {
            for (var i = 0; i < panelFunction.Children.Count; i++)
            {
                var comboBox = (System.Windows.Controls.ComboBox)panelFunction.Children[i];

                if (comboBox.Text != this.noFunction)
                    table.Add(this.aggregateFunctionsHash[comboBox.Text]);
                else
                    table.Add(null);
            }
            return table;
        }

        private string GetTextTreeViewItem(System.Windows.Controls.TreeViewItem item)
        {
            if (item == null)
                return string.Empty;

            // Header text is read only from a StackPanel with exactly two children whose second
            // child is a TextBlock; any other header gives an empty string.
            if (item.Header is System.Windows.Controls.StackPanel panel && panel.Children.Count == 2 && panel.Children[1] is System.Windows.Controls.TextBlock)
                return ((System.Windows.Controls.TextBlock)panel.Children[1]).Text;

            return string.Empty;
        }

        private void Localize()
        {
            // Colons are removed from the localized captions used for the column headers.
            this.lbColumn.Text = StiLocalization.Get("PropertyMain", "Column").Replace(":", "");
            this.lbFunction.Text = StiLocalization.Get("PropertyMain", "Function").Replace(":", "");
        }
        #endregion Methods

        #region Properties
        public Stimulsoft.Controls.Wpf.ControlsV3.StiTreeView SelectedColumns
        {
            get => this.selectedColumns;

            set
            {
                this.selectedColumns = value;
                // Rows are appended without clearing the panels, so each non-null assignment adds
                // another set of rows.
                if ((value != null))
                    this.Build();
            }
        }

        public Stimulsoft.Controls.Wpf.ControlsV3.StiTreeView SelectedColumn
        {
            get => this.selectedColumn;

            set
            {
                this.selectedColumn = value;
                if ((value != null))
                    this.MultiBuild();
            }
        }

        public string DataSourceName
        {
            get => this.dataSourceName;

            set => this.dataSourceName = value;
        }

        public Stimulsoft.Report.Dictionary.StiDataSource DataSource
        {
            get => this.dataSource;

            set => this.dataSource = value;
        }

        public System.Collections.Generic.List<string> AggregateFunctions => this.aggregateFunctions;

        public System.Collections.Hashtable AggregateFunctionsHash => this.aggregateFunctionsHash;
        #endregion Properties

        #region Fields
        private string noFunction;

        private Stimulsoft.Controls.Wpf.ControlsV3.StiTreeView selectedColumns;

        private Stimulsoft.Controls.Wpf.ControlsV3.StiTreeView selectedColumn;

        private string dataSourceName;

        private Stimulsoft.Report.Dictionary.StiDataSource dataSource;

        private System.Collections.Generic.List<string> aggregateFunctions;

        private System.Collections.Hashtable aggregateFunctionsHash;
        #endregion Fields

        public StiColumnsTotals()
        {
            // InitializeComponent creates the labels that Localize writes to. The function list
            // must exist before any row is added, because each combo box binds to it.
            InitializeComponent();
            Localize();
            CreateListAggregateFunctions();
        }
    }
}
