using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

#if !BLAZOR && !MONOMAC && !STIDRAWING && !AVALONIA
namespace Stimulsoft.Report.WpfDesign.Chart
{
    /// <summary>
    /// Interaction logic for StiCloudChartFiltersCollectionControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiCloudChartFiltersCollectionControl : UserControl
    {
        #region Fields
        private StiChartFiltersCollection filters;

        private StiReport report = null;

        private StiSeries series;
        #endregion

        #region Methods
        public StiCloudChartFiltersCollectionControl()
        {
            InitializeComponent();
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;
            Localize();
        }

        private void Localize()
        {
            this.buttonAdd.Content = StiLocalization.Get("Chart", "AddFilter").Replace("&", string.Empty);
            this.radioButtonAnd.Content = StiLocalization.Get("Report", "FilterAnd").Replace("&", string.Empty);
            this.radioButtonOr.Content = StiLocalization.Get("Report", "FilterOr").Replace("&", string.Empty);
        }

        public void Init(StiChartFiltersCollection filters, StiSeries series)
        {
            this.report = ((StiChart)series.Chart).Report;
            this.series = series;
            this.filters = filters;
        }

        private void AddLevel(string item, string condition, string dataType, string value)
        {
            StiCloudChartFilterZoneControl filterZone = new StiCloudChartFilterZoneControl(this.report);

            if (this.series is IStiFinancialSeries)
            {
                filterZone.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueOpen"));
                filterZone.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueClose"));
                filterZone.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueLow"));
                filterZone.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueHigh"));
            }
            else
            {
                filterZone.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"));
                if (this.series is IStiRangeSeries) filterZone.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd"));
                filterZone.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"));
            }

            if (this.series is IStiSankeySeries)
            {
                filterZone.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemSource"));
                filterZone.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemTarget"));
            }
            else
            {
                filterZone.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemArgument"));
            }
            filterZone.comboBoxItem.Text = item;


            filterZone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            filterZone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            filterZone.comboBoxCondition.Items.Add(new StiMenuItemSeparator());
            filterZone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
            filterZone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
            filterZone.comboBoxCondition.Items.Add(new StiMenuItemSeparator());
            filterZone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
            filterZone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            filterZone.comboBoxCondition.Items.Add(new StiMenuItemSeparator());
            filterZone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
            filterZone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
            filterZone.comboBoxCondition.Items.Add(new StiMenuItemSeparator());
            filterZone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
            filterZone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            filterZone.comboBoxCondition.Text = condition;

            filterZone.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"));
            filterZone.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeNumeric"));
            filterZone.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"));
            filterZone.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"));
            filterZone.comboBoxDataType.Text = dataType;

            if (dataType == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
            {
                var currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                try
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = StiCultureInfo.GetEN(false);
                    filterZone.datePickerValue.CurrentlySelectedDate = DateTime.Parse(value);
                }
                catch
                {

                }
                finally
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture;
                }
            }               
            else
                filterZone.textBoxValue.Text = value;

            this.listBoxFilters.Items.Add(filterZone.itemView);
        }

        internal void Clean()
        {
            this.listBoxFilters.Items.Clear();
        }

        public void Build()
        {
            this.listBoxFilters.Items.Clear();

            foreach (StiChartFilter filter in this.filters)
            {
                string item = null;
                string value = filter.Value;

                switch (filter.Item)
                {
                    case StiFilterItem.Value:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
                        break;

                    case StiFilterItem.ValueEnd:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd");
                        break;

                    case StiFilterItem.Argument:
                        item = this.series is IStiSankeySeries ? StiLocalization.Get("PropertyEnum", "StiFilterItemSource") : StiLocalization.Get("PropertyEnum", "StiFilterItemArgument");
                        break;

                    case StiFilterItem.Target:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemTarget");
                        break;

                    case StiFilterItem.Expression:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemExpression");
                        break;

                    case StiFilterItem.ValueOpen:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemValueOpen");
                        break;

                    case StiFilterItem.ValueClose:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemValueClose");
                        break;

                    case StiFilterItem.ValueLow:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemValueLow");
                        break;

                    case StiFilterItem.ValueHigh:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemValueHigh");
                        break;
                }

                string condition = StiFilterHelper.ConvertConditionToString(filter.Condition);

                string dataType = StiFilterHelper.ConvertDataTypeToString(filter.DataType);

                AddLevel(item, condition, dataType, value);
            }
        }

        public void AddFilters()
        {
            this.filters.Clear();

            foreach (StiListBoxItemWithDelete item in this.listBoxFilters.Items)
            {
                StiCloudChartFilterZoneControl filterZone = (StiCloudChartFilterZoneControl)item.Tag;

                StiFilterItem item1 = StiFilterItem.Argument;
                if (filterZone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValue")) item1 = StiFilterItem.Value;
                else if (filterZone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd")) item1 = StiFilterItem.ValueEnd;
                else if (filterZone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemArgument")) item1 = StiFilterItem.Argument;
                else if (filterZone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemSource")) item1 = StiFilterItem.Argument;
                else if (filterZone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemTarget")) item1 = StiFilterItem.Target;
                else if (filterZone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemExpression")) item1 = StiFilterItem.Expression;
                else if (filterZone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueOpen")) item1 = StiFilterItem.ValueOpen;
                else if (filterZone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueClose")) item1 = StiFilterItem.ValueClose;
                else if (filterZone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueLow")) item1 = StiFilterItem.ValueLow;
                else if (filterZone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueHigh")) item1 = StiFilterItem.ValueHigh;

                StiFilterCondition condition = StiFilterHelper.ConvertStringToCondition(filterZone.comboBoxCondition.Text);

                StiFilterDataType dataType = StiFilterHelper.ConvertStringToDataType(filterZone.comboBoxDataType.Text);

                string value = null;
                if (dataType == StiFilterDataType.DateTime)
                {
                    var currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;

                    try
                    {
                        System.Threading.Thread.CurrentThread.CurrentCulture = StiCultureInfo.GetEN(false);
                        value = filterZone.datePickerValue.CurrentlySelectedDate.ToShortDateString();
                    }
                    finally
                    {
                        System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture;
                    }
                }
                else
                    value = filterZone.textBoxValue.Text;

                this.filters.Add(new StiChartFilter(item1, dataType, condition, value));
            }
        }
        #endregion

        #region Event Handlers
        private void buttonAddClick(object sender, System.Windows.RoutedEventArgs e)
        {
            AddLevel(
                this.series is IStiSankeySeries ? StiLocalization.Get("PropertyEnum", "StiFilterItemSource") : StiLocalization.Get("PropertyEnum", "StiFilterItemArgument"),
                StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"),
                StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"),
                string.Empty);
        }
        #endregion
    }
}
#endif
