/*
 * A WPF control that edits one chart condition zone row, with condition, field, data type, value
 * and color. Its labels are localized on construction. A data type or item selection change picks
 * which value editor is shown and rebuilds the condition list. Closing the row removes the control
 * from its parent panel.
 */
using System;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using System.ComponentModel;
using System.Windows;
using ObtaFen.Images;
using Stimulsoft.Report.Design;

namespace ObtaFen.Chart
{
    [DesignTimeVisible(false)]
    public partial class StiCloudChartConditionZoneControl : UserControl
    {
        public StiCloudChartConditionZoneControl()
        {
            this.InitializeComponent();

            // In the designer, construction stops here, so the image and localized label texts are
            // not set.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiDesignerWpfImages.InitImage(this.imageExpression, StiDesignerWpfImages.Dictionary16.Function(), false);
            this.Localize();

        }

        private void Localize()
        {
            // Ampersands and colons are stripped from each localized string so the labels show
            // bare words.
            this.labelCondition.Text = StiLocalization.Get("PropertyMain", "Condition").Replace("&", "").Replace(":", "");
            this.labelFieldIs.Text = StiLocalization.Get("PropertyMain", "FieldIs").Replace("&", "").Replace(":", "");
            this.labelDataType.Text = StiLocalization.Get("PropertyMain", "DataType").Replace("&", "").Replace(":", "");
            this.labelValue.Text = StiLocalization.Get("PropertyMain", "Value").Replace("&", "").Replace(":", "");
            this.labelColor.Text = StiLocalization.Get("PropertyMain", "Color").Replace("&", "").Replace(":", "");
        }

        private void panelFilterClosed(object sender, EventArgs e)
        {
            // The control must sit directly in a StackPanel, because the cast throws for any other
            // parent.
            var panel = (StackPanel)this.Parent;
            panel.Children.Remove(this);
        }

        private void comboBoxDataTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // DateTime shows the date picker and any other selected type shows the text box. With
            // no selection, both are collapsed.
            dtpValue.Visibility = this.cbDataType.SelectedValue != null && this.cbDataType.SelectedValue.ToString() == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime") ? Visibility.Visible : Visibility.Collapsed;
            tbValue.Visibility = this.cbDataType.SelectedValue != null && this.cbDataType.SelectedValue.ToString() != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime") ? Visibility.Visible : Visibility.Collapsed;
            // This depends on the item combo box, not the data type.
            buttonExpression.Visibility = this.cbItem.SelectedValue != null && this.cbItem.SelectedValue.ToString() == StiLocalization.Get("PropertyEnum", "StiFilterItemExpression") ? Visibility.Visible : Visibility.Collapsed;

            cbCondition.IsEnabled = !buttonExpression.IsVisible;
            labelCondition.IsEnabled = !buttonExpression.IsVisible;
            cbDataType.IsEnabled = !buttonExpression.IsVisible;
            labelDataType.IsEnabled = !buttonExpression.IsVisible;

            // The current condition text is saved before the list is rebuilt, so it can be kept if
            // still offered.
            var txt = this.cbCondition.Text;

            this.cbCondition.Items.Clear();
            this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));

            // Branches on the selected data type, whichever combo box raised the event.
            string selectedValue = Convert.ToString(this.cbDataType.SelectedValue);
            // EqualTo and NotEqualTo are always present. Ordering comparisons are added for every
            // type except String and Boolean, including when nothing is selected, since
            // Convert.ToString turns null into an empty string.
            if (selectedValue != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString") && selectedValue != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"))
            {
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            }
            // For String, text-matching conditions are added instead. Boolean gets only the two
            // equality entries, while String and DateTime each end with six.
            if (selectedValue == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"))
            {
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            }

            // For example, switching from DateTime with GreaterThan selected to String drops
            // GreaterThan, so the loop finds no match and EqualTo is selected.
            foreach (string s in this.cbCondition.Items)
            {
                if (s == txt)
                {
                    cbCondition.Text = txt;
                    return;
                }
            }
            this.cbCondition.SelectedIndex = 0;
        }
    }
}
