/*
 * Edits a GraphQL database connection in the report designer: it checks the entered name and lets
 * the user edit a key/value header list. Headers arrive as a packed string through the Headers
 * setter. They are unpacked into grid rows once, when the window loads, and packed again from the
 * grid each time the getter is read. The setter must therefore be called before the window loads.
 * OK, or Enter, checks the name, marks the designer's report modified and sets DialogResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using ObtaFen.Helpers;
using Stimulsoft.Report.Help;


namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiGraphQLDatabaseEditWindow.xaml
    /// </summary>
    public sealed partial class StiGraphQLDatabaseEditWindow : StiWindow
	{

        #region class DataDetails
        /// <summary>
        /// One editable grid row holding a header key and value; the parameterless constructor
        /// gives a row with both fields null.
        /// </summary>
        private sealed class DataDetails
        {
            #region Properties
            public string Key { get; set; }
            public string Value { get; set; }
            #endregion

            #region Methods
            public DataDetails() { }

            public DataDetails(string key, string value)
            {
                this.Key = key;
                this.Value = value;
            }
            #endregion
        }
        #endregion

        #region Fields
        private string originalName;
        private Stimulsoft.Report.StiReport report;
        private StiDesignerControl designerControl;
        private bool isEqualNameAlias = false;
        /// <summary>
        /// Packed header string stored by the Headers setter and read only by BuildDataGrid; the
        /// getter never updates it.
        /// </summary>
        private string headers;
        #endregion

        #region Properties
        public string Headers
        {
            // Builds a fresh packed string from the grid rows on every read and ignores the stored
            // headers field. Rows with an empty key or value are dropped: rows (A,1) and (B,"")
            // give a table holding only A.
            get 
            {
                DataTable newHTable = new DataTable();
                newHTable.Columns.Add("Key");
                newHTable.Columns.Add("Value");

                // Before the grid is built its DataContext is not this list, so the table stays
                // empty and an empty packed table is returned.
                var data = gridData.DataContext as List<StiGraphQLDatabaseEditWindow.DataDetails>;
                if (data != null)
                {
                    foreach (var dt in data)
                    {
                        if (!string.IsNullOrEmpty(dt.Key) && !string.IsNullOrEmpty(dt.Value))
                        {
                            DataRow newHeaderRow = newHTable.NewRow();
                            newHeaderRow[0] = dt.Key;
                            newHeaderRow[1] = dt.Value;
                            newHTable.Rows.Add(newHeaderRow);
                        }
                    }
                }

                return StiStringsTableHelper.SaveDataTableToPackedString(newHTable);
            }
            set
            {
                this.headers = value;
            }
        }
        #endregion

        #region Methods
        public void Localize()
        {
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", String.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", String.Empty);

            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            this.labelQuery.Text = Loc.Get("QueryBuilder", "Query");
            this.labelHeaders.Text = Loc.Get("PropertyMain", "Headers");
            this.columnKey.Header = Loc.GetMain("Key");
            this.columnValue.Header = Loc.GetMain("Value");
        }

        /// <summary>
        /// When report is null the designer control's report is used, so designerControl must not
        /// be null then. originalName is the connection's current name and is exempt from the
        /// duplicate-name check.
        /// </summary>
        public StiGraphQLDatabaseEditWindow(StiDesignerControl designerControl, Stimulsoft.Report.StiReport report, string originalName)
        {
            this.InitializeComponent();
            // In the XAML designer only the visual tree is created; no report, icon or
            // localization is set up.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiDesignerIconHelper.Get();

            this.report = report == null ? designerControl.Report : report;
            this.originalName = originalName;
            this.designerControl = designerControl;

            this.HelpUrl = StiHelpProvider.Report.DictionaryDatasources;

            this.Localize();       
        }

        private void BuildDataGrid()
        {
            List<string[]> headGrid;
            string[] columns;
            // Rows are taken only when at least one column is present. Each row supplies its first
            // two cells as key and value, so every row needs at least two cells.
            headGrid = StiStringsTableHelper.LoadColumnsAndStringRowsFromPackedString(this.headers, out columns);

            List<DataDetails> ofd = new List<DataDetails>();

            if (columns != null && columns.Length > 0)
            {
                if (headGrid != null && headGrid.Count > 0)
                {
                    foreach (var gData in headGrid)
                    {
                        ofd.Add(new DataDetails(gData[0], gData[1]));
                    }
                }
            }

            // The grid always gets a list, possibly empty, which the Headers getter later reads
            // back.
            this.gridData.DataContext = ofd;

        }
        #endregion

        #region Handlers
        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                // Enter confirms the dialog the same way as the OK button.
                e.Handled = true;
                this.ButtonOK_Click(sender, new RoutedEventArgs());
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing ensures the grid is built from the headers field only once, even if
            // Loaded is raised again.
            this.Loaded -= new RoutedEventHandler(this.This_Loaded);

            this.BuildDataGrid();

            this.textBoxName.Focus();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // A name made only of spaces counts as empty, though a non-empty name is kept
            // untrimmed.
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = StiFieldChecker.NameRequire;
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            // The duplicate check is skipped when the name equals originalName exactly, so a
            // connection can keep its own name.
            if ((this.textBoxName.Text != this.originalName) && (Stimulsoft.Report.StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text)))
            {
                this.error.Text = StiFieldChecker.NameExists(this.textBoxName.Text);
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }
            this.error.Visibility = Visibility.Collapsed;

            if (this.designerControl != null && this.designerControl.Report != null)
                this.designerControl.Report.IsModified = true;

            // Setting DialogResult closes a window shown with ShowDialog and reports acceptance.
            this.DialogResult = true;
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            // Records whether the alias mirrored the name on entering the field. If it did, the
            // alias keeps following the name after editing; an alias that already differs is left
            // alone.
            isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (isEqualNameAlias)
            {
                this.textBoxAlias.Text = this.textBoxName.Text;
            }
        }

        private void TextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

		#endregion
    }
}
