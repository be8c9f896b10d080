/*
 * Provides one editable chart condition row: a list box item with combo boxes for the filtered
 * item, condition and data type, a value entered as text or as a date, and a color. The
 * constructor detaches the row's item and tags it with the control, and the collection control
 * then fills the combo boxes and hosts the item in its own list. Changing the data type swaps the
 * value editor and narrows the condition choices, and the delete handler removes the item from
 * whichever list box holds it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;

namespace ObtaFen.Chart
{
    [DesignTimeVisible(false)]
    public partial class StiChartConditionZoneControl : UserControl
    {
        #region Methods
        private void Localize()
        {
            // Localized captions may carry an accelerator '&' and a trailing colon; both are
            // stripped so the labels show plain words.
            this.labelCondition.Text = StiLocalization.Get("PropertyMain", "Condition").Replace("&", "").Replace(":", "");
            this.labelFieldIs.Text = StiLocalization.Get("PropertyMain", "FieldIs").Replace("&", "").Replace(":", "");
            this.labelDataType.Text = StiLocalization.Get("PropertyMain", "DataType").Replace("&", "").Replace(":", "");
            this.labelValue.Text = StiLocalization.Get("PropertyMain", "Value").Replace("&", "").Replace(":", "");
            this.labelColor.Text = StiLocalization.Get("PropertyMain", "Color").Replace("&", "").Replace(":", "");
        }

        private void ListBoxItem_Delete(object sender, EventArgs e)
        {
            // The row only knows its own item, so it reaches the hosting list box through Parent;
            // the cast requires the item to sit directly in a ListBox.
            var parent = (System.Windows.Controls.ListBox)this.listBoxItem.Parent;
            parent.Items.Remove(this.listBoxItem);
        }

        private void ComboBoxItem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With no data type selected, both the date picker and the text box end up collapsed,
            // since each test requires a selection.
            this.datePickerValue.Visibility = this.comboBoxDataType.SelectedValue != null &&
                this.comboBoxDataType.SelectedValue.ToString() == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime") ? Visibility.Visible : Visibility.Collapsed;

            this.textBoxValue.Visibility = this.comboBoxDataType.SelectedValue != null &&
                this.comboBoxDataType.SelectedValue.ToString() != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime") ? Visibility.Visible : Visibility.Collapsed;

            // The current condition text is saved before the list is rebuilt, so it can be
            // restored below if it is still valid for the new type.
            var itemCondition = this.comboBoxCondition.Text;
            this.comboBoxCondition.Items.Clear();
            this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));

            // Reads the selected data type, whichever combo box raised the event.
            var item = this.comboBoxDataType.SelectedValue != null ? this.comboBoxDataType.SelectedValue.ToString() : null;
            // A null selection also passes this test, so it gets the four comparison conditions,
            // as Numeric and DateTime do.
            if (item != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString") && 
                item != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"))
            {
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            }

            if (item == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"))
            {
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            }

            // For example, switching from Numeric with GreaterThan chosen to String drops
            // GreaterThan from the list, so the loop finds no match and index 0, EqualTo, is
            // selected.
            foreach (string conditionItem in this.comboBoxCondition.Items)
            {
                if (conditionItem == itemCondition)
                {
                    this.comboBoxCondition.Text = itemCondition;
                    return;
                }
            }
            this.comboBoxCondition.SelectedIndex = 0;
        }
        #endregion

        #region Constructors
        public StiChartConditionZoneControl()
        {
            this.InitializeComponent();

            // In the designer the row keeps its content so it can be displayed, skipping the
            // detach and localization.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // Clearing Content frees listBoxItem from this control so it can be added to another
            // list box; Tag lets the collection control map that item back to this row.
            this.Content = null;
            this.listBoxItem.Tag = this;

            this.Localize();
        }
        #endregion
    }
}
