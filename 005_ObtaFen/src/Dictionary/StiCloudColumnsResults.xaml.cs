/*
 * Builds an ordered list of total rows, each holding a column, an aggregate function and a result
 * name, and turns that list into strings and back. SetResults and the add button create rows
 * through AddLevel, which fills in the function list and builds the row's column tree from the
 * current data source. GetResults reads the rows in display order and records each result name in
 * a table owned by the caller, changing names already in use. The data source field is shared by
 * every row, both when a row is created and whenever the property is set to a different object.
 */
using ObtaFen.Controls;
using ObtaFen.Images;
using Stimulsoft.Report.Dictionary;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiCloudColumnsResults.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiCloudColumnsResults : UserControl
    {
        #region Fields
        /// <summary>
        /// Rows created later read this in AddLevel, so it should be set before rows are restored
        /// if their trees are to show columns.
        /// </summary>
        private StiDataSource dataSource;
        #endregion

        #region Properties
        public StiDataSource DataSource
        {
            get
            {
                return this.dataSource;
            }
            set
            {
                // Setting the same object again does nothing, so the row trees are rebuilt only
                // when the reference changes.
                if (this.dataSource != value)
                {
                    this.dataSource = value;
                    this.SetDateSource();
                }
            }
        }
        #endregion

        #region Methods
        private void DoScale()
        {
            StiDesignerWpfImages.InitImage(this.imageAddResult, StiDesignerWpfImages.Actions.AddResult(), false);
            StiDesignerWpfImages.InitImage(this.imageRemoveResult, StiDesignerWpfImages.Actions.Delete(), false);

            this.buttonMoveUp.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.MoveUp());
            this.buttonMoveDown.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.MoveDown());
        }

        private void SetDateSource()
        {
            // Only rows that exist now are rebuilt; rows added later build their tree when
            // created.
            foreach (StiCloudResultsZoneControl control in this.zcResults.spControls.Items)
                control.BuildTreeView(this.dataSource);
        }

        /// <summary>
        /// Walks the rows from first to last, so the output is in display order. Each row
        /// adds three entries: column, function and name, with "no column" written as an empty
        /// string. Names are made unique against the caller's table, which is updated in place, so
        /// later calls and names already in the table see them.
        /// </summary>
        public string[] GetResults(Hashtable names)
        {
            var results = new List<string>();

            for (int index = 0; index < this.zcResults.spControls.Items.Count; index++)
            {
                // The cast succeeds only because AddLevel puts nothing but result rows into this
                // list.
                var control = this.zcResults.spControls.Items[index] as StiCloudResultsZoneControl;
                var column = control.comboBoxColumn.Header.ToString();
                var function = control.comboBoxFunction.Text;
                string name = control.textBoxName.Text;
                // Numbering for duplicate names starts at 2, so the first copy keeps the plain
                // name and the next one becomes name plus "2".
                int seed = 2;

                // A name of exactly "Count" is never used as it is: it is tried first as "Count1",
                // and if that is taken the loop goes on from "Count2".
                if (name == "Count")
                    name += "1";

                // Each retry starts again from the text typed in the box, not from the last
                // candidate: with "Total" and "Total2" already in the table, "Total" becomes
                // "Total3". An empty box is looked up like any other name.
                while (names[name] != null)
                    name = control.textBoxName.Text + (seed++).ToString();

                // Recording the name here means that two rows with the same text in this one call
                // also get distinct names.
                names[name] = name;

                // The no-column marker becomes an empty string in both the column and the function
                // entries, and any other function is written as the text shown in the combo box.
                results.Add(column == StiCloudDataBuilderEx.NoColumn ? string.Empty : column);
                results.Add(function == StiCloudDataBuilderEx.NoColumn ? string.Empty : function);
                results.Add(name);
            }

            return results.ToArray();
        }

        /// <summary>
        /// Reads triples of column, function and name. The length must be a multiple of three, or
        /// the last read goes past the end. The rows are created in array order, the order in which
        /// GetResults wrote them, so a round trip keeps the rows in place.
        /// </summary>
        public void SetResults(string[] totals)
        {
            // Each pass moves the index forward by three, once for each argument, and the
            // arguments are read in order.
            for (int index = 0; index < totals.Length;)
            {
                // Rows are appended after any that already exist.
                this.AddLevel(totals[index++], totals[index++], totals[index++]);
            }
        }

        private void AddLevel()
        {
            // A new blank row has no column, no function and an empty name.
            this.AddLevel(StiCloudDataBuilderEx.NoColumn, StiCloudDataBuilderEx.NoColumn, string.Empty);
        }

        private void AddLevel(string column, string function, string name)
        {
            // Null or empty values become the no-column marker, which is also the first item of
            // the function list, so a row restored from an empty entry shows that item.
            if (string.IsNullOrEmpty(function)) function = StiCloudDataBuilderEx.NoColumn;
            if (string.IsNullOrEmpty(column)) column = StiCloudDataBuilderEx.NoColumn;

            var control = new StiCloudResultsZoneControl { Margin = new Thickness(0, 6, 0, 6) };
            control.comboBoxColumn.Header = column;

            // Every item is written into the results exactly as listed here, so this text is the
            // format GetResults returns.
            control.comboBoxFunction.Items.Add(StiCloudDataBuilderEx.NoColumn);
            control.comboBoxFunction.Items.Add("Sum");
            control.comboBoxFunction.Items.Add("SumDistinct");
            control.comboBoxFunction.Items.Add("Count");
            control.comboBoxFunction.Items.Add("CountDistinct");
            control.comboBoxFunction.Items.Add("Min");
            control.comboBoxFunction.Items.Add("Max");
            control.comboBoxFunction.Items.Add("MinDate");
            control.comboBoxFunction.Items.Add("MaxDate");
            control.comboBoxFunction.Items.Add("MinTime");
            control.comboBoxFunction.Items.Add("MaxTime");
            control.comboBoxFunction.Items.Add("MinStr");
            control.comboBoxFunction.Items.Add("MaxStr");
            control.comboBoxFunction.Items.Add("Median");
            control.comboBoxFunction.Items.Add("Mode");
            control.comboBoxFunction.Items.Add("Avg");
            control.comboBoxFunction.Items.Add("First");
            control.comboBoxFunction.Items.Add("Last");

            // The function is set as text and not by index, so a stored function must match one of
            // these strings to be shown as a list item.
            control.comboBoxFunction.Text = function;
            control.textBoxName.Text = name;
            // Uses whatever data source is set at this moment, which may still be null.
            control.BuildTreeView(this.dataSource);
            this.zcResults.spControls.Items.Add(control);
        }
        #endregion

        public StiCloudColumnsResults()
        {
            this.InitializeComponent();
            // Images are loaded here with no designer check and no localization step, unlike the
            // grouping control.
            this.DoScale();
        }

        #region Handlers
        private void buttonAddResultClick(object sender, RoutedEventArgs e)
        {
            this.AddLevel();
        }

        private void buttonRemoveResultClick(object sender, RoutedEventArgs e)
        {
            // Removing and moving act on whichever row holds focus in the zone.
            this.zcResults.RemoveFocused();
        }

        private void buttonMoveUpClick(object sender, RoutedEventArgs e)
        {
            this.zcResults.MoveUpFocused();
        }

        private void buttonMoveDownClick(object sender, RoutedEventArgs e)
        {
            this.zcResults.MoveDownFocused();
        }
        #endregion
    }
}
