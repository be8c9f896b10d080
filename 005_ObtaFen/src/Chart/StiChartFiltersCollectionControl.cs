/*
 * A WPF user control that edits a chart series' filter collection as a list of editable rows. Init
 * stores the collection, the series and the series' report, and Build turns each filter into a row
 * by converting its enum values into localized display strings. The add button appends a default
 * row, and AddFilters clears the collection and refills it from the rows by mapping each displayed
 * string back to an enum value. Each row is a StiChartFilterZoneControl. Its listBoxItem goes into
 * panelFilters, and AddFilters later reaches the zone again through that item's Tag. Init must run
 * before Build, the add button or AddFilters, since these read the fields it sets.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.Chart
{
    [DesignTimeVisible(false)]
    public partial class StiChartFiltersCollectionControl : System.Windows.Controls.UserControl
    {
        #region Fields
        /// <summary>
        /// Handed to every row this control creates; it stays null when the control is built inside
        /// the visual designer.
        /// </summary>
        private StiDesignerControl designerControl;
        /// <summary>
        /// The collection being edited: Build only reads it, while AddFilters empties and refills
        /// this same instance.
        /// </summary>
        private StiChartFiltersCollection filters;
        /// <summary>
        /// Taken from the series' chart in Init and passed to every row.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// The interfaces this series implements decide which item choices a row offers, and
        /// whether Argument is shown as Source.
        /// </summary>
        private StiSeries series;
        #endregion

        #region Methods
        /// <summary>
        /// Every ampersand is removed from the localized texts before they are shown.
        /// </summary>
        private void Localize()
        {
            this.buttonAdd.Content = StiLocalization.Get("Chart", "AddFilter").Replace("&", string.Empty);

            this.comboBoxItemAnd.Content = StiLocalization.Get("Report", "FilterAnd").Replace("&", string.Empty);
            this.comboBoxItemOr.Content = StiLocalization.Get("Report", "FilterOr").Replace("&", string.Empty);
        }

        /// <summary>
        /// The cast throws if series.Chart is not a StiChart. No rows are created here; call Build
        /// afterwards to show the filters.
        /// </summary>
        public void Init(StiChartFiltersCollection filters, StiSeries series)
        {
            this.report = ((StiChart)series.Chart).Report;
            this.series = series;
            this.filters = filters;
        }

        /// <summary>
        /// Builds one row and adds it to the list. Each combo box is filled with localized strings,
        /// and its Text is then set to the given display string, so the arguments must use the same
        /// localized wording as these entries.
        /// </summary>
        private void AddLevel(string item, string condition, string dataType, string value)
        {
            StiChartFilterZoneControl zone = new StiChartFilterZoneControl(this.designerControl, this.report);

            #region comboBoxItem
            // Financial series get the four price items in place of Value, ValueEnd and
            // Expression. A range series gets Value, ValueEnd, Expression and then Argument, while
            // a plain series gets the same list without ValueEnd.
            if (this.series is IStiFinancialSeries)
            {
                zone.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueOpen"));
                zone.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueClose"));
                zone.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueLow"));
                zone.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueHigh"));
            }
            else
            {
                zone.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"));
                
                if (this.series is IStiRangeSeries)
                    zone.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd"));

                zone.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"));
            }

            // Sankey series offer Source and Target instead of Argument. Build shows a stored
            // Argument as Source, so the row's text still matches an entry here.
            if (this.series is IStiSankeySeries)
            {
                zone.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemSource"));
                zone.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemTarget"));
            }
            else
            {
                zone.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemArgument"));
            }

            zone.comboBoxItem.Text = item;
            #endregion

            #region comboBoxCondition
            zone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            zone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            zone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
            zone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
            zone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
            zone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            zone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
            zone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
            zone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
            zone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));

            zone.comboBoxCondition.Text = condition;
            #endregion

            #region comboBoxDataType

            zone.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"));
            zone.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeNumeric"));
            zone.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"));
            zone.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"));

            zone.comboBoxDataType.Text = dataType;
            #endregion

            #region textBoxValue,datePickerValue
            // Detects the DateTime type by comparing the localized display text, not an enum
            // value. The value is parsed under the English culture, the same culture AddFilters
            // uses to write it, so a stored date reads back the same way. A value that fails to
            // parse leaves the picker's date unchanged, and the thread culture is restored in
            // every case.
            if (dataType == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
            {
                var cultureOld = Thread.CurrentThread.CurrentCulture;
                try
                {
                    Thread.CurrentThread.CurrentCulture = StiCultureInfo.GetEN(false);
                    zone.datePickerValue.CurrentlySelectedDate = DateTime.Parse(value);
                }
                catch
                {
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = cultureOld;
                }
            }
            else
            {
                // All other data types show the stored string exactly as it is.
                zone.textBoxValue.Text = value;
            }
            #endregion

            // Only the row's list item is added. AddFilters gets the zone back from that item's
            // Tag.
            this.panelFilters.Items.Add(zone.listBoxItem);
        }

        /// <summary>
        /// Removes every row but leaves the filter collection untouched.
        /// </summary>
        internal void Clean()
        {
            this.panelFilters.Items.Clear();
        }

        /// <summary>
        /// Throws away the current rows and creates one row per filter, in collection order. The
        /// collection itself is not changed.
        /// </summary>
        public void Build()
        {
            this.panelFilters.Items.Clear();

            foreach (StiChartFilter filter in filters)
            {
                string itemStr = null;
                // Despite its name, this holds the filter's value text, which is passed to
                // AddLevel as its value argument.
                string dataTypeStr = filter.Value;
                // An Item value not listed here leaves itemStr null, so that row's item combo box
                // gets no matching text.
                switch (filter.Item)
                {
                    case StiFilterItem.Value:
                        itemStr = StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
                        break;

                    case StiFilterItem.ValueEnd:
                        itemStr = StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd");
                        break;

                    case StiFilterItem.Argument:
                        // For a Sankey series an Argument filter is shown as Source, which pairs
                        // with AddFilters mapping Source back to Argument.
                        itemStr = this.series is IStiSankeySeries ? StiLocalization.Get("PropertyEnum", "StiFilterItemSource") : StiLocalization.Get("PropertyEnum", "StiFilterItemArgument");
                        break;

                    case StiFilterItem.Target:
                        itemStr = StiLocalization.Get("PropertyEnum", "StiFilterItemTarget");
                        break;

                    case StiFilterItem.Expression:
                        itemStr = StiLocalization.Get("PropertyEnum", "StiFilterItemExpression");
                        break;

                    case StiFilterItem.ValueOpen:
                        itemStr = StiLocalization.Get("PropertyEnum", "StiFilterItemValueOpen");
                        break;

                    case StiFilterItem.ValueClose:
                        itemStr = StiLocalization.Get("PropertyEnum", "StiFilterItemValueClose");
                        break;

                    case StiFilterItem.ValueLow:
                        itemStr = StiLocalization.Get("PropertyEnum", "StiFilterItemValueLow");
                        break;

                    case StiFilterItem.ValueHigh:
                        itemStr = StiLocalization.Get("PropertyEnum", "StiFilterItemValueHigh");
                        break;
                }

                // The helper converts the condition and data type into the display strings used to
                // fill the row's combo boxes.
                string conditionStr = StiFilterHelper.ConvertConditionToString(filter.Condition);
                string dataTypeOld = StiFilterHelper.ConvertDataTypeToString(filter.DataType);

                this.AddLevel(itemStr, conditionStr, dataTypeOld, dataTypeStr);
            }
        }

        /// <summary>
        /// Overwrites the collection with one filter per row, in list order. With no rows the
        /// collection ends up empty, and any filters present before the call are lost.
        /// </summary>
        public void AddFilters()
        {
            this.filters.Clear();
            foreach (StiListBoxItemWithDelete item in this.panelFilters.Items)
            {
                var zone = (StiChartFilterZoneControl)item.Tag;

                // Argument is the fallback when the item text matches none of the localized names.
                // Source maps to Argument, and only Target gets its own value.
                StiFilterItem item2 = StiFilterItem.Argument;
                if (zone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValue")) item2 = StiFilterItem.Value;
                else if (zone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd")) item2 = StiFilterItem.ValueEnd;
                else if (zone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemArgument")) item2 = StiFilterItem.Argument;
                else if (zone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemSource")) item2 = StiFilterItem.Argument;
                else if (zone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemTarget")) item2 = StiFilterItem.Target;
                else if (zone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemExpression")) item2 = StiFilterItem.Expression;
                else if (zone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueOpen")) item2 = StiFilterItem.ValueOpen;
                else if (zone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueClose")) item2 = StiFilterItem.ValueClose;
                else if (zone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueLow")) item2 = StiFilterItem.ValueLow;
                else if (zone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueHigh")) item2 = StiFilterItem.ValueHigh;

                // The condition and data type are read back from their display text through the
                // same helper Build used.
                StiFilterCondition condition = StiFilterHelper.ConvertStringToCondition(zone.comboBoxCondition.Text);
                StiFilterDataType dataType = StiFilterHelper.ConvertStringToDataType(zone.comboBoxDataType.Text);

                string value;
                // Dates are stored as a short date string formatted under the English culture, so
                // the text does not depend on the user's culture and can be parsed again by
                // AddLevel.
                if (dataType == StiFilterDataType.DateTime)
                {
                    // There is no catch here, so an exception still propagates, but the finally
                    // block restores the thread culture first.
                    var cultureOld = Thread.CurrentThread.CurrentCulture;
                    try
                    {
                        Thread.CurrentThread.CurrentCulture = StiCultureInfo.GetEN(false);
                        value = zone.datePickerValue.CurrentlySelectedDate.ToShortDateString();
                    }
                    finally
                    {
                        Thread.CurrentThread.CurrentCulture = cultureOld;
                    }
                }
                else
                {
                    value = zone.textBoxValue.Text;
                }

                // The constructor takes its arguments in the order item, data type, condition,
                // value, which differs from AddLevel's order.
                this.filters.Add(new StiChartFilter(item2, dataType, condition, value));
            }
        }

        /// <summary>
        /// A new row defaults to Source for Sankey series or Argument otherwise, with the EqualTo
        /// condition, the String data type and an empty value.
        /// </summary>
        private void ButtonAdd_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string itemStr = this.series is IStiSankeySeries
                ? StiLocalization.Get("PropertyEnum", "StiFilterItemSource")
                : StiLocalization.Get("PropertyEnum", "StiFilterItemArgument");

            this.AddLevel(
                itemStr,
                StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"),
                StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"),
                string.Empty);
        }
        #endregion

        /// <summary>
        /// The designer control is kept so that every row created later can receive it.
        /// </summary>
        public StiChartFiltersCollectionControl(StiDesignerControl designerControl)
        {
            InitializeComponent();

            // In design mode the method returns before the designer control is stored and before
            // the texts are localized.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.designerControl = designerControl;
            Localize();
        }
    }
}
