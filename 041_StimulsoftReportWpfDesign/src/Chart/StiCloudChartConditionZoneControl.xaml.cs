#if NETCORE
using System.Windows.Forms.Integration;
#endif
using System;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Base.Localization;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign.Chart
{
    /// <summary>
    /// Interaction logic for StiCloudChartConditionZoneControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiCloudChartConditionZoneControl : UserControl
    {
        #region Methods
        private void Localize()
        {
            labelCondition.Text = StiLocalization.Get("PropertyMain", "Condition").Replace("&", string.Empty);
            labelFieldIs.Text = StiLocalization.Get("PropertyMain", "FieldIs").Replace("&", string.Empty);
            labelDataType.Text = StiLocalization.Get("PropertyMain", "DataType").Replace("&", string.Empty);
            labelValue.Text = StiLocalization.Get("PropertyMain", "Value").Replace("&", string.Empty);
            labelColor.Text = StiLocalization.Get("PropertyMain", "Color").Replace("&", string.Empty);
        }
        #endregion

        public StiCloudChartConditionZoneControl()
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Content = null;

            this.itemView.Tag = this;

            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Function(), imageExpression);

            this.Localize();
        }

        #region Event Handlers        
        private void ListBoxItem_Delete(object sender, EventArgs e)
        {
            var listBox = (Stimulsoft.Controls.Wpf.ControlsV3.StiListBox)this.itemView.Parent;
            listBox.Items.Remove(this.itemView);
        }

        private void comboBoxDataTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.dtpValue.Visibility = (this.cbDataType.SelectedValue != null && this.cbDataType.SelectedValue.ToString() == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime")) ?
                System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

            this.tbValue.Visibility = (this.cbDataType.SelectedValue != null && this.cbDataType.SelectedValue.ToString() != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime")) ?
                System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

            this.buttonExpression.Visibility = (this.cbItem.SelectedValue != null && this.cbItem.SelectedValue.ToString() == StiLocalization.Get("PropertyEnum", "StiFilterItemExpression")) ?
                System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

            this.cbCondition.IsEnabled = !this.buttonExpression.IsVisible;
            this.labelCondition.IsEnabled = !this.buttonExpression.IsVisible;

            this.cbDataType.IsEnabled = !this.buttonExpression.IsVisible;
            this.labelDataType.IsEnabled = !this.buttonExpression.IsVisible;

            var conditionOld = this.cbCondition.Text;

            this.cbCondition.Items.Clear();
            this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));

            var dataType = Convert.ToString(this.cbDataType.SelectedValue);

            if (dataType != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString") && dataType != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"))
            {
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            }

            if (dataType == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"))
            {
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            }

            foreach (string obj in this.cbCondition.Items)
            {
                if (obj == conditionOld)
                {
                    this.cbCondition.Text = conditionOld;
                    return;
                }
            }

            this.cbCondition.SelectedIndex = 0;
        }
        #endregion
    }
}
