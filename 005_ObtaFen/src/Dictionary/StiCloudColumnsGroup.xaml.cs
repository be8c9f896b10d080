/*
 * Builds an ordered list of grouping rows, each pairing a column picked from a tree with a sort
 * order, and turns that list into strings and back. SetResults and the add button create rows
 * through AddLevel, which reads an optional order prefix from the stored value and fills the row's
 * tree from the current data source. GetResults walks the rows in display order and writes one
 * string per row, with the prefix added again. The shared data source field feeds every row's
 * tree, both when a row is created and whenever the property is set to a different object.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Controls;
using ObtaFen.Images;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.ComponentModel;

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiCloudColumnsGroup.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiCloudColumnsGroup : UserControl
    {
        #region Fields
        /// <summary>
        /// Rows created later read this in AddLevel, so setting it before SetResults saves each row
        /// a second tree rebuild.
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
        private void Localize()
        {
            // Every "&" is dropped from the localized text before it is shown in the labels.
            this.labelAddGroup.Text = StiLocalization.Get("FormBand", "AddGroup").Replace("&", string.Empty);
            this.labelRemoveGroup.Text = StiLocalization.Get("FormBand", "RemoveGroup").Replace("&", string.Empty);
        }

        private void DoScale()
        {
            StiDesignerWpfImages.InitImage(this.imageAddGroup, StiDesignerWpfImages.Conditions.AddCondition(), false);
            StiDesignerWpfImages.InitImage(this.imageRemoveGroup, StiDesignerWpfImages.Actions.Delete(), false);

            this.buttonMoveUp.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.MoveUp());
            this.buttonMoveDown.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.MoveDown());
        }

        private void SetDateSource()
        {
            // Rebuilds the column tree of each existing row; rows added afterwards build their own
            // tree in AddLevel.
            foreach (StiCloudGroupZoneControl control in this.zsGroups.spControls.Items)
                control.BuildTreeView(this.dataSource);
        }

        public string[] GetResults()
        {
            var results = new List<string>();

            foreach (StiCloudGroupZoneControl control in this.zsGroups.spControls.Items)
            {
                // The chosen column is read from the combo box header, which AddLevel sets to the
                // stored column or to the no-column marker.
                var res = control.comboBoxColumn.Header.ToString();

                // A row with no column still yields an entry, an empty string, so the array length
                // always equals the row count.
                if (res == StiCloudDataBuilderEx.NoColumn)
                {
                    results.Add(string.Empty);
                }
                else
                {
                    // The order is matched against the current localized text, so an ascending row
                    // gets no prefix: column "Name" with descending gives "DESCName", with none
                    // gives "NONEName", with ascending just "Name".
                    if (control.comboBoxOrder.Text == StiLocalization.Get("PropertyEnum", "StiSortDirectionDesc"))
                        res = "DESC" + res;

                    else if (control.comboBoxOrder.Text == StiLocalization.Get("PropertyEnum", "StiSortDirectionNone"))
                        res = "NONE" + res;

                    results.Add(res);
                }
            }

            return results.ToArray();
        }

        /// <summary>
        /// Rows are appended after any that already exist, in array order; a null array throws.
        /// </summary>
        public void SetResults(string[] groups)
        {
            for (int index = 0; index < groups.Length; index++)
            {
                this.AddLevel(groups[index]);
            }
        }

        private void AddLevel()
        {
            AddLevel(StiCloudDataBuilderEx.NoColumn);
        }

        private void AddLevel(string column)
        {
            // Null or empty input becomes an ordinary row with no column chosen.
            if (string.IsNullOrEmpty(column)) column = StiCloudDataBuilderEx.NoColumn;

            var control = new StiCloudGroupZoneControl { Margin = new Thickness(0, 6, 0, 6) };

            control.comboBoxOrder.Items.Add(StiLocalization.Get("PropertyEnum", "StiSortDirectionAsc"));
            control.comboBoxOrder.Items.Add(StiLocalization.Get("PropertyEnum", "StiSortDirectionDesc"));
            control.comboBoxOrder.Items.Add(StiLocalization.Get("PropertyEnum", "StiSortDirectionNone"));
            // The three items above must stay in this order, because indices 1 and 2 below stand
            // for descending and none; any value without a prefix stays ascending.
            control.comboBoxOrder.SelectedIndex = 0;

            // Any value that starts with "DESC" or "NONE" is read as carrying that prefix, and its
            // first four characters are removed, so "DESCName" becomes column "Name", sorted
            // descending.
            if (column.StartsWith("DESC", StringComparison.InvariantCulture))
            {
                control.comboBoxOrder.SelectedIndex = 1;
                column = column.Substring(4);
            }
            else if (column.StartsWith("NONE", StringComparison.InvariantCulture))
            {
                control.comboBoxOrder.SelectedIndex = 2;
                column = column.Substring(4);
            }

            control.comboBoxColumn.Header = column;
            // Uses whatever data source is set at this moment, which may still be null.
            control.BuildTreeView(this.dataSource);
            this.zsGroups.spControls.Items.Add(control);
        }
        #endregion

        
        public StiCloudColumnsGroup()
        {
            this.InitializeComponent();
            // In the designer the constructor stops here, so no images are loaded and no text is
            // localized.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.DoScale();
            this.Localize();
        }


        #region Event Handlers
        private void ButtonAddGroup_Click(object sender, RoutedEventArgs e)
        {
            this.AddLevel();
        }

        private void ButtonRemoveGroup_Click(object sender, RoutedEventArgs e)
        {
            // Removing and moving act on whichever row holds focus in the zone.
            this.zsGroups.RemoveFocused();
        }

        private void ButtonMoveUp_Click(object sender, RoutedEventArgs e)
        {
            this.zsGroups.MoveUpFocused();
        }

        private void ButtonMoveDown_Click(object sender, RoutedEventArgs e)
        {
            this.zsGroups.MoveDownFocused();
        }

        #endregion
    }
}
