using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Data;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

#if !BLAZOR && !MONOMAC && !STIDRAWING && !AVALONIA
namespace Stimulsoft.Report.WpfDesign.Chart
{
    /// <summary>
    /// Interaction logic for StiCloudChartFilterZoneControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiCloudChartFilterZoneControl : UserControl
    {
        #region Fields
        private StiReport report;
        #endregion

        #region Methods
        public StiCloudChartFilterZoneControl(StiReport report)
        {
            InitializeComponent();
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.Content = null;

            this.itemView.Tag = this;

            Localize();

            this.buttonExpression.Content = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.Function());

            this.report = report;
        }

        private void Localize()
        {
            this.labelCondition.Text = StiLocalization.Get("PropertyMain", "Condition");
            this.labelFieldIs.Text = StiLocalization.Get("PropertyMain", "FieldIs");
            this.labelDataType.Text = StiLocalization.Get("PropertyMain", "DataType");
            this.labelValue.Text = StiLocalization.Get("PropertyMain", "Value");
        }

        private void ListBoxItem_Delete(object sender, EventArgs e)
        {
            var lb = (StiListBox)this.itemView.Parent;
            lb.Items.Remove(this.itemView);
        }

        private void panelFilterClosed(object sender, EventArgs e)
        {

        }

        private void cbDataTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.datePickerValue.Visibility = 
                this.comboBoxDataType.SelectedValue != null && this.comboBoxDataType.SelectedValue.ToString() == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime")
                ? Visibility.Visible : Visibility.Collapsed;

            this.textBoxValue.Visibility =
                this.comboBoxDataType.SelectedValue != null && this.comboBoxDataType.SelectedValue.ToString() != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime")
                ? Visibility.Visible : Visibility.Collapsed;

            this.buttonExpression.Visibility =
                this.comboBoxItem.SelectedValue != null && this.comboBoxItem.SelectedValue.ToString() == StiLocalization.Get("PropertyEnum", "StiFilterItemExpression")
                ? Visibility.Visible : Visibility.Collapsed;

            var isCondition = !this.buttonExpression.IsVisible;

            this.comboBoxCondition.IsEnabled = isCondition;
            this.labelCondition.IsEnabled = isCondition;
            this.comboBoxDataType.IsEnabled = isCondition;
            this.labelDataType.IsEnabled = isCondition;

            string condition = this.comboBoxCondition.Text;

            this.comboBoxCondition.Items.Clear();

            this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));

            if (comboBoxDataType.SelectedValue != null
                && comboBoxDataType.SelectedValue.ToString() != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString")
                && comboBoxDataType.SelectedValue != null
                && comboBoxDataType.SelectedValue.ToString() != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"))
            {
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            }

            if (comboBoxDataType.SelectedValue != null && comboBoxDataType.SelectedValue.ToString() == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"))
            {
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            }

            foreach (string item in this.comboBoxCondition.Items)
            {
                if (item == condition)
                {
                    this.comboBoxCondition.Text = condition;
                    return;
                }
            }

            this.comboBoxCondition.SelectedIndex = 0;
        }

        private void buttonExpressionClick(object sender, RoutedEventArgs e)
        {
            string text = this.textBoxValue.Text;
            if (StiWpfTextEditor.EditText(this.report, ref text, StiCodeEditorMode.EditorCode, null, true, null))
            {
                this.textBoxValue.Text = text;
            }
        }
        #endregion
    }
}
#endif
