/*
 * A single editing row for one chart condition, holding item, condition, data type and value
 * inputs plus a color box. cbDataType_SelectionChanged keeps these inputs consistent with each
 * other. It switches between the date picker and the text box, shows the expression button only
 * for the expression item, and rebuilds the condition list so that it offers only comparisons
 * fitting the chosen data type. Labels are localized in the constructor, except when running in
 * the designer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
    public partial class StiChartConditionZoneControl : UserControl
	{
		#region Methods
		private void cbDataType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Both value inputs are hidden when no data type is selected; otherwise exactly one of
			// them is visible, dtpValue for DateTime and tbValue for any other type.
			dtpValue.Visibility = cbDataType.SelectedValue != null &&
                cbDataType.SelectedValue.ToString() == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime")
				? Visibility.Visible
				: Visibility.Hidden;

			tbValue.Visibility = cbDataType.SelectedValue != null && 
                cbDataType.SelectedValue.ToString() != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime")
				? Visibility.Visible
				: Visibility.Hidden;

            buttonExpression.Visibility = cbItem.SelectedValue != null &&
                cbItem.SelectedValue.ToString() == StiLocalization.Get("PropertyEnum", "StiFilterItemExpression") 
                ? Visibility.Visible : Visibility.Hidden;

            // Enablement reads buttonExpression.IsVisible rather than the Visibility just
            // assigned, so the condition and data type inputs are disabled while the expression
            // button is shown.
            cbCondition.IsEnabled = !buttonExpression.IsVisible;
            lbCondition.IsEnabled = !buttonExpression.IsVisible;

            cbDataType.IsEnabled = !buttonExpression.IsVisible;
            lbDataType.IsEnabled = !buttonExpression.IsVisible;

            // The current condition text is kept so that the selection can survive the rebuild
            // below.
            string condition = cbCondition.Text;
            cbCondition.Items.Clear();

            cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            // Falls back to the typed text when nothing is selected.
            string dataType = cbDataType.SelectedValue != null ? cbDataType.SelectedValue.ToString() : cbDataType.Text;
            // Ordering comparisons are offered for every type except String and Boolean, and the
            // text-matching ones only for String, so Boolean gets just equal and not equal.
            if (dataType != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString") && 
                dataType != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"))
            {
                cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
                cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
                cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
                cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            }
            if (dataType == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"))
            {
                cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
                cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
                cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
                cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            }
            // If the old condition is still offered, it is restored; otherwise the first entry,
            // equal to, is selected. For example, switching from Numeric with greater than to
            // String drops greater than, so equal to is chosen.
            foreach (string item in cbCondition.Items)
            {
                if (item == condition)
                {
                    cbCondition.Text = condition;
                    return;
                }
            }
            cbCondition.SelectedIndex = 0;
		}

		private void Localize()
		{
			// Every & is removed from the localized texts before they become label content.
			lbCondition.Content = StiLocalization.Get("PropertyMain", "Condition").Replace("&", "");
			lbFieldIs.Content = StiLocalization.Get("PropertyMain", "FieldIs").Replace("&", "");
			lbDataType.Content = StiLocalization.Get("PropertyMain", "DataType").Replace("&", "");
			lbValue.Content = StiLocalization.Get("PropertyMain", "Value").Replace("&", "");
			lbColor.Content = StiLocalization.Get("PropertyMain", "Color").Replace("&", "");
		}
		#endregion

		#region Events
		public StiChartConditionZoneControl()
		{
            this.InitializeComponent();           
            // Localization is skipped when the control is shown in the designer.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
			Localize();
		}
		#endregion
	}
}
