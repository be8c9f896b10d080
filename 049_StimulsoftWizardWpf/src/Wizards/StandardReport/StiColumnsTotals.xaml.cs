/*
 * A WPF control that lists checked data columns, each with a combo box for choosing an aggregate
 * function. The constructor localizes the headers and builds the function list: a localized "no
 * function" entry mapped to null, followed by every enabled aggregate service. Assigning TvNodes
 * adds one 34-pixel row per checked column node, with the label in spColumn and the combo in
 * spFunction at the same row index. GetItemsChanges then reads the combos back in that order,
 * mapping each one to its service or to null. DataSource should be set before TvNodes, because
 * Build reads it to filter the columns.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Wizard.Wpf.Wizards.StandardReport
{
    /// <summary>
    /// Interaction logic for StiColumnsTotals.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiColumnsTotals : UserControl
    {
        #region Properties
        /// <summary>
        /// Each non-null assignment runs Build, which appends rows for the checked columns to any
        /// rows already present.
        /// </summary>
        public Stimulsoft.Controls.Wpf.ControlsV3.StiTreeView TvNodes
        {
            get
            {
                return this.treeViewNodes;
            }
            set
            {
                this.treeViewNodes = value;
                if (value != null)
                {
                    Build();
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// When null, Build lists the checked columns under every top-level node; otherwise only
        /// those under the node whose Tag is this same instance.
        /// </summary>
        public Stimulsoft.Report.Dictionary.StiDataSource DataSource { get; set; }
        #endregion

        #region Fields
        string noFunction;
        Stimulsoft.Controls.Wpf.ControlsV3.StiTreeView treeViewNodes;
        List<string> aggregateFunctions;
        Dictionary<string, StiAggregateFunctionService> aggregateFunctionsHash;
        #endregion

        #region Properties
        public List<string> AggregateFunctions
        {
            get
            {
                return aggregateFunctions;
            }
        }

        public Dictionary<string, StiAggregateFunctionService> AggregateFunctionsHash
        {
            get
            {
                return aggregateFunctionsHash;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Index 0 of the list is the "no function" text, mapped to null in the dictionary. Enabled
        /// services follow in registration order, and when two services share a ServiceName only
        /// the first is kept.
        /// </summary>
        private void CreateListAggregateFunctions()
        {
            this.aggregateFunctions = new List<string>();
            this.aggregateFunctionsHash = new Dictionary<string, StiAggregateFunctionService>();

            this.noFunction = StiLocalization.Get("Wizards", "NoFunction");
            this.aggregateFunctions.Add(noFunction);
            this.aggregateFunctionsHash.Add(noFunction, null);

            foreach (StiAggregateFunctionService aggregateFunction in StiOptions.Services.AggregateFunctions.Where(s => s.ServiceEnabled).ToList())
            {
                StiAggregateFunctionService existing;
                this.aggregateFunctionsHash.TryGetValue(aggregateFunction.ServiceName, out existing);
                if (existing == null)
                {
                    this.aggregateFunctionsHash[aggregateFunction.ServiceName] = aggregateFunction;
                    this.aggregateFunctions.Add(aggregateFunction.ServiceName);
                }
            }            
        }

        /// <summary>
        /// Adding a row to both grids together keeps each label and its combo on the same row
        /// index. The margin argument pads every side of the combo, and bottom pads only the bottom
        /// of the label. Every combo starts on the "no function" entry.
        /// </summary>
        private void AddItem(string text, int margin, int bottom)
        {
            this.spColumn.RowDefinitions.Add(new RowDefinition{Height = new GridLength(34, GridUnitType.Pixel)});
            this.spFunction.RowDefinitions.Add(new RowDefinition { Height = new GridLength(34, GridUnitType.Pixel) });

            int rowindex = this.spColumn.RowDefinitions.Count - 1;

            var cb = new StiComboBox
            {
                ItemsSource = this.aggregateFunctions,
                SelectedItem = this.noFunction,
                Margin = new Thickness(margin)
            };

            var lb = new StiLabel
            {
                Height = cb.Height,
                Text = text,
                Margin = new Thickness(4, 6, 4, bottom)
            };
            lb.SetValue(Grid.RowProperty, rowindex);
            cb.SetValue(Grid.RowProperty, rowindex);

            this.spColumn.Children.Add(lb);
            this.spFunction.Children.Add(cb);
        }

        private void Build()
        {
            // Walks two levels only: top-level nodes are sources and their children are columns. A
            // checked child's Tag must be a StiDataColumn for the cast to succeed, and its path
            // becomes the label text.
            foreach (NodeTreeViewItem node in this.treeViewNodes.Items)
            {
                if (this.DataSource == null || node.Tag == (object)this.DataSource)
                {
                    foreach (NodeTreeViewItem nodechild in node.Items)
                    {
                        if (nodechild.GetCheckBox().IsChecked.GetValueOrDefault())
                        {
                            var column = (StiDataColumn) nodechild.Tag;

                            AddItem(column.GetColumnPath(), 4, 2);                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns one entry per combo in spFunction child order, which matches the order Build
        /// added the columns. Each entry is the service found by the combo's Text, or null for "no
        /// function".
        /// </summary>
        internal List<StiAggregateFunctionService> GetItemsChanges()
        {
            var list = new List<StiAggregateFunctionService>();
            for (int index = 0; index < this.spFunction.Children.Count; index++)
            {
                var combo = this.spFunction.Children[index] as ComboBox;

                if (((ComboBox)this.spFunction.Children[index]).Text != this.noFunction)
                {
                    list.Add(this.aggregateFunctionsHash[combo.Text]);
                }
                else
                {
                    list.Add(null);
                }
            }

            return list;
        }

        /// <summary>
        /// Appends the same entries to the caller's list and returns that list; the ref parameter
        /// is never reassigned.
        /// </summary>
        internal List<StiAggregateFunctionService> GetItemsChanges(ref List<StiAggregateFunctionService> table)
        {
            for (int index = 0; index < this.spFunction.Children.Count; index++)
            {
                var combo = this.spFunction.Children[index] as ComboBox;

                if (((ComboBox)this.spFunction.Children[index]).Text != this.noFunction)
                {                    
                    table.Add(this.aggregateFunctionsHash[combo.Text]);
                }
                else
                {
                    table.Add(null);
                }
            }

            return table;
        }

        private void Localize()
        {
            this.lbColumn.Text = StiLocalization.Get("PropertyMain", "Column") + ":";
            this.lbFunction.Text = StiLocalization.Get("PropertyMain", "Function") + ":";
        }
        #endregion

        #region Constructors
        public StiColumnsTotals()
        {
            InitializeComponent();
            Localize();
            // Runs in the constructor, before TvNodes can be set, because AddItem binds each combo
            // to the list and preselects noFunction.
            CreateListAggregateFunctions();
        }
        #endregion
    }
}
