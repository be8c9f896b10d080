/*
 * A WPF user control edits one filter row in a table element's filters window. The constructor
 * fills the condition list to suit the column's type and selects its first entry. Condition
 * changes run ComboBoxCondition_SelectionChanged, which decides which value editors are visible
 * (text boxes, combo boxes, date pickers or a boolean combo) and where the expression check box
 * sits in the grid. Checking the expression box copies the combo texts into empty text boxes, then
 * reruns that visibility logic. The parent window keeps the rows, so deleting one is handed back
 * to it together with this control's itemView.
 */
using System;
using System.ComponentModel;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Controls.Wpf;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls.Table
{
    /// <summary>
    /// Interaction logic for FilterZoneControl.
    /// </summary>
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public partial class StiWpfTableElementFilterZoneControl : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        #region Fields
        /// <summary>
        /// Owner of the row list; used only to remove this row.
        /// </summary>
        private StiWpfTableElementFiltersWindow filtersWindow;
        private Stimulsoft.Report.Design.IStiDesignerBase designer;
        /// <summary>
        /// The column's data type, which sets the conditions offered and the editors shown; null
        /// gets only equal, not equal, is null and is not null.
        /// </summary>
        private Type columnType;
        #endregion

        #region FilterZoneControl

        /// <summary>
        /// Creates a new FilterZoneControl.
        /// </summary>
        public StiWpfTableElementFilterZoneControl(StiWpfTableElementFiltersWindow filtersWindow, Stimulsoft.Report.Design.IStiDesignerBase designer, Type columnType)
        {
            this.InitializeComponent();
            this.Content = null;
            // Storing the control in its item view's Tag lets code that holds only itemView get
            // this control back.
            this.itemView.Tag = this;

            this.filtersWindow = filtersWindow;
            this.designer = designer;
            this.columnType = columnType;
            // Must run before the selections below, because SelectedIndex 0 needs
            // comboBoxCondition to already hold items.
            this.Localize();

            // Index 0 is always "equal to", because every branch of Localize adds it first.
            this.comboBoxCondition.SelectedIndex = 0;
            this.comboBoxBoolean.SelectedIndex = 0;
        }

        /// <summary>
        /// Besides the label texts, builds the condition list from columnType. Conditions are later
        /// matched by their localized text, so any condition added here must be compared with the
        /// same Loc.Get key in ComboBoxCondition_SelectionChanged. For example, a string column
        /// gets 16 entries (2 equality, 4 text, 6 range, 2 blank, 2 null), a numeric or date column
        /// gets 10, and a bool column gets 4.
        /// </summary>
        private void Localize()
        {
            this.labelAnd.Text = Stimulsoft.Base.Localization.Loc.Get("Report", "FilterAnd");
            this.checkBoxExpression.Content = Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterDataTypeExpression");

            // With no column type, only equality is offered ahead of the null checks added at the
            // end.
            if (this.columnType == null)
            {
                this.comboBoxCondition.Items.Add(Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionEqualTo"));
                this.comboBoxCondition.Items.Add(Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            }

            if (this.columnType != null)
            {
                this.comboBoxCondition.Items.Add(Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionEqualTo"));
                this.comboBoxCondition.Items.Add(Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));

                if (this.columnType.IsStringType())
                {
                    this.comboBoxCondition.Items.Add(Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionContaining"));
                    this.comboBoxCondition.Items.Add(Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionNotContaining"));
                    this.comboBoxCondition.Items.Add(Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
                    this.comboBoxCondition.Items.Add(Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionEndingWith"));
                }

                // Range conditions apply to strings, numbers and dates, so a string column gets
                // both the text and the range groups.
                if (this.columnType.IsStringType() || this.columnType.IsNumericType() || this.columnType.IsDateType())
                {
                    this.comboBoxCondition.Items.Add(Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionBetween"));
                    this.comboBoxCondition.Items.Add(Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionNotBetween"));
                    this.comboBoxCondition.Items.Add(Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
                    this.comboBoxCondition.Items.Add(Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
                    this.comboBoxCondition.Items.Add(Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionLessThan"));
                    this.comboBoxCondition.Items.Add(Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
                }

                if (this.columnType.IsStringType())
                {
                    this.comboBoxCondition.Items.Add(Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionIsBlank"));
                    this.comboBoxCondition.Items.Add(Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionIsNotBlank"));
                }
            }

            // Null checks are added for every column type, null included, so they always close the
            // list.
            this.comboBoxCondition.Items.Add(Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionIsNull"));
            this.comboBoxCondition.Items.Add(Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionIsNotNull"));
        }

        /// <summary>
        /// Focuses the control itself, then the first visible value editor in the order text box,
        /// value combo, date picker, boolean combo. For null or blank conditions all of them are
        /// collapsed, so only the control keeps focus.
        /// </summary>
        public void FocusZoneControl()
        {
            this.Focus();
            if (this.textBoxValue.Visibility == System.Windows.Visibility.Visible) this.textBoxValue.Focus();
            else
                if (this.comboBoxValue.Visibility == System.Windows.Visibility.Visible) this.comboBoxValue.Focus();
                else
                    if (this.datePickerValue.Visibility == System.Windows.Visibility.Visible) this.datePickerValue.Focus();
                    else
                        if (this.comboBoxBoolean.Visibility == System.Windows.Visibility.Visible) this.comboBoxBoolean.Focus();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Passes itemView rather than this, since the window's list holds item views.
        /// </summary>
        private void ListBoxItem_Delete(object sender, System.EventArgs e)
        {
            this.filtersWindow.RemoveFilter(this.itemView);
        }

        /// <summary>
        /// Sets each editor's visibility from the selected condition, the column type and the
        /// expression check box. It does not read its arguments, so CheckBoxExpression_Checked can
        /// call it with null.
        /// </summary>
        private void ComboBoxCondition_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Null when nothing is selected; null matches none of the strings below, so the
            // value-editor branch runs with between false.
            var condition = (this.comboBoxCondition.SelectedItem as string);
            var between =
                (
                    condition == Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionBetween") ||
                    condition == Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionNotBetween")
                );

            // These conditions take no value, so every editor and the expression check box are
            // hidden.
            if (condition == Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionIsNull") ||
                condition == Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionIsNotNull") ||
                condition == Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionIsBlank") ||
                condition == Stimulsoft.Base.Localization.Loc.Get("PropertyEnum", "StiFilterConditionIsNotBlank"))
            {
                this.textBoxValue.Visibility = System.Windows.Visibility.Collapsed;
                this.textBoxValue2.Visibility = System.Windows.Visibility.Collapsed;
                this.comboBoxValue.Visibility = System.Windows.Visibility.Collapsed;
                this.comboBoxValue2.Visibility = System.Windows.Visibility.Collapsed;
                this.labelAnd.Visibility = System.Windows.Visibility.Collapsed;
                this.datePickerValue.Visibility = System.Windows.Visibility.Collapsed;
                this.datePickerValue2.Visibility = System.Windows.Visibility.Collapsed;
                this.comboBoxBoolean.Visibility = System.Windows.Visibility.Collapsed;
                this.checkBoxExpression.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                // Date columns use date pickers unless the value is entered as an expression,
                // which then falls through to the text boxes of the last branch.
                if (this.columnType.IsDateType() && this.checkBoxExpression.IsChecked != true)
                {
                    this.datePickerValue.Visibility = System.Windows.Visibility.Visible;
                    // The second picker and the "and" label appear only for Between and
                    // NotBetween.
                    this.datePickerValue2.Visibility = between.ToVisibility();
                    this.labelAnd.Visibility = between.ToVisibility();

                    this.textBoxValue.Visibility = System.Windows.Visibility.Collapsed;
                    this.textBoxValue2.Visibility = System.Windows.Visibility.Collapsed;
                    this.comboBoxValue.Visibility = System.Windows.Visibility.Collapsed;
                    this.comboBoxValue2.Visibility = System.Windows.Visibility.Collapsed;
                    this.comboBoxBoolean.Visibility = System.Windows.Visibility.Collapsed;
                    this.checkBoxExpression.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    // Boolean columns without an expression show only the boolean combo; there is
                    // never a second value, even for a range.
                    if (this.columnType == typeof(bool) && this.checkBoxExpression.IsChecked != true)
                    {
                        this.textBoxValue.Visibility = System.Windows.Visibility.Collapsed;
                        this.textBoxValue2.Visibility = System.Windows.Visibility.Collapsed;
                        this.comboBoxValue.Visibility = System.Windows.Visibility.Collapsed;
                        this.comboBoxValue2.Visibility = System.Windows.Visibility.Collapsed;
                        this.labelAnd.Visibility = System.Windows.Visibility.Collapsed;
                        this.datePickerValue.Visibility = System.Windows.Visibility.Collapsed;
                        this.datePickerValue2.Visibility = System.Windows.Visibility.Collapsed;
                        this.comboBoxBoolean.Visibility = System.Windows.Visibility.Visible;
                        this.checkBoxExpression.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        // In this branch a checked expression box shows text boxes and an
                        // unchecked one shows combo boxes, so just one kind is visible. Example: a
                        // numeric column with Between and no expression shows comboBoxValue,
                        // labelAnd and comboBoxValue2, and keeps both text boxes collapsed.
                        this.textBoxValue.Visibility = (this.checkBoxExpression.IsChecked == true).ToVisibility();
                        this.textBoxValue2.Visibility = ((this.checkBoxExpression.IsChecked == true) && between).ToVisibility();

                        this.comboBoxValue.Visibility = (this.checkBoxExpression.IsChecked != true).ToVisibility();
                        this.comboBoxValue2.Visibility = ((this.checkBoxExpression.IsChecked != true) && between).ToVisibility();

                        this.labelAnd.Visibility = between.ToVisibility();

                        this.datePickerValue.Visibility = System.Windows.Visibility.Collapsed;
                        this.datePickerValue2.Visibility = System.Windows.Visibility.Collapsed;
                        this.comboBoxBoolean.Visibility = System.Windows.Visibility.Collapsed;
                        this.checkBoxExpression.Visibility = System.Windows.Visibility.Visible;
                    }
                }
            }

            // The check box is placed on every call, even when it is collapsed, so its grid
            // position always fits the current condition: column 4 with span 1 for range
            // conditions, column 2 spanning two columns otherwise.
            if (between)
            {
                this.checkBoxExpression.SetValue(System.Windows.Controls.Grid.ColumnProperty, 4);
                this.checkBoxExpression.SetValue(System.Windows.Controls.Grid.ColumnSpanProperty, 1);
            }
            else
            {
                this.checkBoxExpression.SetValue(System.Windows.Controls.Grid.ColumnProperty, 2);
                this.checkBoxExpression.SetValue(System.Windows.Controls.Grid.ColumnSpanProperty, 2);
            }
        }

        /// <summary>
        /// On checking, carries any value chosen in the combo boxes into the text boxes. Text
        /// already in a text box is left alone, so an expression typed earlier is not overwritten.
        /// </summary>
        private void CheckBoxExpression_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.checkBoxExpression.IsChecked == true)
            {
                if (string.IsNullOrEmpty(this.textBoxValue.Text))
                    this.textBoxValue.Text = this.comboBoxValue.Text;

                if (string.IsNullOrEmpty(this.textBoxValue2.Text))
                    this.textBoxValue2.Text = this.comboBoxValue2.Text;
            }
            // Reruns the visibility logic so the editors switch between combo and text (or picker
            // and text) at once.
            this.ComboBoxCondition_SelectionChanged(sender, null);
        }
        #endregion
    }
}
