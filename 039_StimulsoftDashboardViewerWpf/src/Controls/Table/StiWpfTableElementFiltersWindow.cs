/*
 * Dialog that edits one table column's filter rules inside a rule list owned by the caller. A rule
 * belongs to the column when its Key equals columnKey, or when its Key is null and its Path equals
 * columnPath. Each rule becomes a row: a zone control whose itemView is the list entry, with the
 * entry's Tag pointing back to the zone. Ok replaces the column's rules in the shared list with
 * one rule per row; Cancel leaves the list untouched.
 */
#region Using
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
#endregion Using

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls.Table
{
    [ToolboxItem(false)]
	[DesignTimeVisible(false)]
    public partial class StiWpfTableElementFiltersWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// The fields must be set before any row is built, because AddFilter reads designer,
        /// columnType and items. filterRules is the caller's list and is changed in place.
        /// </summary>
        private IStiDesignerBase designer;
        private List<StiDataFilterRule> filterRules;
        private string columnKey;
        private string columnPath;
        private Type columnType;
        private List<string> items;
        #endregion

        #region Methods
        private void Localize()
        {
            Title = Loc.Get("Wizards", "Filters");
            // Any '&' characters in the localized text are removed before it is shown.
            labelAddFilter.Text = Loc.Get("FormBand", "AddFilter").Replace("&", string.Empty);
            checkBoxFilterOn.Content = Loc.Get("PropertyMain", "FilterOn");
            buttonOk.Content = Loc.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = Loc.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        /// <summary>
        /// Filter-on can be toggled only while at least one row exists.
        /// </summary>
        private void CheckState()
        {
            checkBoxFilterOn.IsEnabled = listBoxFilters.Items.Count > 0;
        }

        private void ReadColumnFilters()
        {
            // Because && binds tighter than ||, this matches Key == columnKey or (Key null and
            // Path == columnPath). The check box is set once per matched rule, so the last match
            // wins: an enabled rule followed by a disabled one leaves it unchecked.
            filterRules.Where(r => r.Key == this.columnKey || r.Key == null && r.Path == this.columnPath).ToList().ForEach(r =>
            {
                checkBoxFilterOn.IsChecked = r.IsEnabled;

                AddFilter(r.Condition, r.Value, r.Value2, r.IsExpression);
            });
        }

        public void WriteColumnFilters()
        {
            // This removes the column's rules first, so an Ok with no rows leaves the column with
            // no rules at all.
            filterRules.RemoveAll(r => r.Key == this.columnKey || r.Key == null && r.Path == this.columnPath);

            foreach (StiListBoxItemWithDelete item in listBoxFilters.Items)
            {
                var zone = item.Tag as StiWpfTableElementFilterZoneControl;
                var condition = (StiDataFilterCondition)StiFilterHelper.ConvertStringToCondition(zone.comboBoxCondition.Text);
                // The value comes from the boolean combo when it is visible, otherwise from the
                // text box for expressions, otherwise from the value combo.
                var value = zone.comboBoxBoolean.Visibility == Visibility.Visible ? zone.comboBoxBoolean.Text : zone.checkBoxExpression.IsChecked == true ? zone.textBoxValue.Text : zone.comboBoxValue.Text;
                // Value2 is kept only for Between and NotBetween; other conditions store null.
                var value2 = (condition == StiDataFilterCondition.Between || condition == StiDataFilterCondition.NotBetween) ? (zone.checkBoxExpression.IsChecked == true ? zone.textBoxValue2.Text : zone.comboBoxValue2.Text) : null;

                // For date columns without an expression, both values come from the date pickers
                // as a two-digit month, two-digit day and four-digit year separated by slashes,
                // whatever the current culture. This sets Value2 even for conditions other than
                // Between. The format must match the one AddFilter parses.
                if (columnType.IsDateType())
                {
                    if (zone.checkBoxExpression.IsChecked != true)
                    {
                        value = zone.datePickerValue.CurrentlySelectedDate.ToString("MM'/'dd'/'yyyy", CultureInfo.InvariantCulture);
                        value2 = zone.datePickerValue2.CurrentlySelectedDate.ToString("MM'/'dd'/'yyyy", CultureInfo.InvariantCulture);
                    }
                }

                var rule = new StiDataFilterRule
                {
                    Key = columnKey,
                    Path = columnPath,
                    Condition = condition,
                    Value = value,
                    Value2 = value2,
                    IsEnabled = checkBoxFilterOn.IsChecked == true,
                    IsExpression = zone.checkBoxExpression.IsChecked == true
                };

                // Inserting at 0 places the rows ahead of all other rules in reverse order: rows
                // A, B, C end up as C, B, A at the start of the list. Every rule takes the same
                // IsEnabled from the single check box.
                filterRules.Insert(0, rule);
            }
        }
        
        /// <summary>
        /// A new row starts with the last row's condition, or with EqualTo when there are no rows.
        /// </summary>
        private void AddFilter()
        {
            var lastItem = listBoxFilters.Items.Count > 0 ? listBoxFilters.Items[listBoxFilters.Items.Count - 1] as StiListBoxItemWithDelete : null;
            var condition = lastItem != null ? (StiDataFilterCondition)StiFilterHelper.ConvertStringToCondition(((StiWpfTableElementFilterZoneControl)lastItem.Tag).comboBoxCondition.Text) : StiDataFilterCondition.EqualTo;

            AddFilter(condition);
        }

        private void AddFilter(StiDataFilterCondition condition)
        {
            AddFilter(condition, string.Empty, string.Empty, false);
        }

        private void AddFilter(StiDataFilterCondition condition, string value, string value2, bool isExpression)
        {
            // A True condition produces no row. Such a rule read from the list is therefore not
            // shown, and Ok drops it, because WriteColumnFilters removes every rule of the column.
            if (condition == StiDataFilterCondition.True)
                return;

            var zone = new StiWpfTableElementFilterZoneControl(this, designer, columnType)
            {
                Margin = new Thickness(0, 4, 0, 0),
            };
            
            // The combo holds localized condition text, which WriteColumnFilters converts back
            // with ConvertStringToCondition, so the two must round-trip.
            zone.comboBoxCondition.Text = Loc.Get("PropertyEnum", $"StiFilterCondition{condition}");
            zone.checkBoxExpression.IsChecked = isExpression;

            // Each row gets its own entries from the shared candidate values, in both value
            // combos.
            items.ForEach(i => 
            {
                zone.comboBoxValue.Items.Add(i);
                zone.comboBoxValue2.Items.Add(i);
            });

            if (columnType.IsDateType() && !isExpression)
            {
                DateTime time;
                // An empty or unparseable value, such as the empty strings that
                // AddFilter(condition) passes, falls back to the current date.
                if (!DateTime.TryParseExact(value, "MM'/'dd'/'yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
                {
                    time = DateTime.Now;
                }
                zone.datePickerValue.CurrentlySelectedDate = time;

                DateTime time2;
                if (!DateTime.TryParseExact(value2, "MM'/'dd'/'yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out time2))
                {
                    time2 = DateTime.Now;
                }
                zone.datePickerValue2.CurrentlySelectedDate = time2;
            }
            else if (isExpression)
            {
                zone.textBoxValue.Text = value;
                zone.textBoxValue2.Text = value2;
            }
            else
            {
                zone.comboBoxValue.Text = value;
                zone.comboBoxValue2.Text = value2;
                // The boolean combo shows True only when the value is "true" in any letter case;
                // empty or other text shows False.
                zone.comboBoxBoolean.Text = (!string.IsNullOrEmpty(value) && value.ToLower() == "true") ? "True" : "False";
            }

            // The list holds the zone's itemView rather than the zone, so code that needs the zone
            // reaches it through the entry's Tag.
            listBoxFilters.Items.Add(zone.itemView);

            zone.FocusZoneControl();
            zone.textBoxValue.Focus();
            zone.itemView.IsSelected = true;

            CheckState();
        }

        /// <summary>
        /// Rechecking the state after removal disables the filter-on check box once the last row is
        /// gone.
        /// </summary>
        internal void RemoveFilter(StiListBoxItemWithDelete item)
        {
            int index = listBoxFilters.Items.IndexOf(item);

            listBoxFilters.Items.RemoveAt(index);

            CheckState();
        }

        private void ButtonAddLevel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            AddFilter();
        }

        /// <summary>
        /// The first row cannot move up, so the click leaves it in place.
        /// </summary>
        private void ButtonMoveUp_Click(object sender, RoutedEventArgs e)
        {
            var item = listBoxFilters.SelectedItem as StiListBoxItemWithDelete;

            if (item == null)
                return;

            int index = listBoxFilters.Items.IndexOf(item);

            if (index <= 0)
                return;

            // The row is removed and reinserted one slot earlier: a selected row at index 2 ends
            // at index 1, swapping places with its neighbor.
            listBoxFilters.Items.RemoveAt(index);

            listBoxFilters.Items.Insert(index - 1, item);

            ((StiWpfTableElementFilterZoneControl)item.Tag).FocusZoneControl();

            CheckState();
        }

        /// <summary>
        /// The last row cannot move down, so the click leaves it in place.
        /// </summary>
        private void ButtonMoveDown_Click(object sender, RoutedEventArgs e)
        {
            var item = listBoxFilters.SelectedItem as StiListBoxItemWithDelete;

            if (item == null)
                return;

            int index = listBoxFilters.Items.IndexOf(item);

            if (index < 0 || index >= listBoxFilters.Items.Count - 1)
                return;

            // After removal the next row shifts into this index, so inserting at index + 1 lands
            // after it: A, B, C with A selected becomes B, A, C.
            listBoxFilters.Items.RemoveAt(index);

            listBoxFilters.Items.Insert(index + 1, item);

            ((StiWpfTableElementFilterZoneControl)item.Tag).FocusZoneControl();

            CheckState();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            
            // The rules are written to the shared list before DialogResult is set, because setting
            // DialogResult closes the dialog.
            WriteColumnFilters();

            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Closing without writing means the shared rule list keeps its previous rules.
            Close();
        }
        #endregion

        #region Constructors
        public StiWpfTableElementFiltersWindow(IStiDesignerBase designer, List<StiDataFilterRule> filterRules, string columnKey, string columnPath, Type columnType, List<string> items)
        {
            InitializeComponent();
            Localize();

            this.designer = designer;
            this.filterRules = filterRules;
            this.columnKey = columnKey;
            this.columnPath = columnPath;
            this.columnType = columnType;
            this.items = items;

            ReadColumnFilters();
            CheckState();
        }

        /// <summary>
        /// Unlike the other constructor, this one does not read existing rules. It starts with one
        /// row of the given condition, or none for True, and Ok replaces the column's rules with
        /// only the rows shown.
        /// </summary>
        public StiWpfTableElementFiltersWindow(IStiDesignerBase designer, List<StiDataFilterRule> filterRules, string columnKey, string columnPath, Type columnType, List<string> items, StiDataFilterCondition condition)
        {
            InitializeComponent();
            Localize();

            this.designer = designer;
            this.filterRules = filterRules;
            this.columnKey = columnKey;
            this.columnPath = columnPath;
            this.columnType = columnType;
            this.items = items;

            AddFilter(condition);
            CheckState();
        }
        #endregion
    }
}
