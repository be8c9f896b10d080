/*
 * Lets a user edit a chart series' list of coloured conditions as rows in a panel, converting
 * between condition objects and localized combo-box text in both directions. Init stores the
 * collection and the series, and Build turns each condition into a row through AddLevel.
 * AddConditions then empties the collection and refills it from the rows, so Init must come before
 * either method. The series' interface type decides which item choices a row offers and whether
 * the Column item is labelled Source or Argument. DateTime values are parsed and formatted while
 * the thread culture is temporarily switched to English.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report;
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Threading;
using System.Windows.Media;
using System.Windows;

namespace Stimulsoft.Report.WpfDesign.Chart
{
    [DesignTimeVisible(false)]
    public partial class StiCloudChartConditionsCollectionControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Build reads this collection and AddConditions clears and refills it. It is null until
        /// Init runs, so calling either method before Init throws.
        /// </summary>
        private StiChartConditionsCollection conditions;
        /// <summary>
        /// This series is only type-tested (financial, range, Sankey) to pick item labels and
        /// choices. It is never changed here.
        /// </summary>
        private StiSeries series;
        #endregion

        #region Constructors
        public StiCloudChartConditionsCollectionControl()
        {
            InitializeComponent();
            // In the designer, the constructor stops after loading XAML and skips localization.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Localize();
        }
        #endregion

        #region Methods
        private void Localize()
        {
            // Every ampersand is removed from the localized caption before it is shown.
            this.buttonAdd.Content = StiLocalization.Get("Chart", "AddCondition").Replace("&", string.Empty);
        }

        /// <summary>
        /// Only stores references. Build must be called afterwards to create the rows.
        /// </summary>
        internal void Init(StiChartConditionsCollection conditions, StiSeries series)
        {
            this.conditions = conditions;
            this.series = series;
        }

        /// <summary>
        /// Removes the rows without touching the condition collection.
        /// </summary>
        internal void Clean()
        {
            this.panelConditions.Items.Clear();
        }

        internal void Build()
        {
            // Cleared first so that calling Build again replaces the rows rather than appending
            // duplicates.
            this.panelConditions.Items.Clear();

            foreach (StiChartCondition condition in this.conditions)
            {
                // Stays null for any item value that no case below handles, and that null becomes
                // the row's item text.
                string item = null;
                string value = condition.Value;
                switch (condition.Item)
                {
                    case StiFilterItem.Value:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
                        break;

                    case StiFilterItem.ValueEnd:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd");
                        break;

                    case StiFilterItem.Column:
                        // Column is labelled Source for Sankey series and Argument otherwise,
                        // which matches the choices AddLevel offers for that series.
                        item = this.series is IStiSankeySeries ? StiLocalization.Get("PropertyEnum", "StiFilterItemSource") : StiLocalization.Get("PropertyEnum", "StiFilterItemArgument");
                        break;

                    case StiFilterItem.Target:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemTarget");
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

                // The helper produces display strings that match the combo entries. AddConditions
                // reverses this with the matching ConvertStringTo methods.
                string cond = StiFilterHelper.ConvertConditionToString(condition.Condition);
                string dataType = StiFilterHelper.ConvertDataTypeToString(condition.DataType);

                AddLevel(StiColorHelper.ColorToWpfColor(condition.Color), item, cond, dataType, value);
            }
        }

        /// <summary>
        /// Builds one row. It fills the three combos according to the series kind, selects the
        /// given texts, puts the value in the date picker or the text box, and appends the row to
        /// the panel.
        /// </summary>
        private void AddLevel(Color color, string item, string condition, string dataType, string value)
        {
            var level = new StiCloudChartConditionZoneControl();
            level.colorBoxColor.SelectedColor = color;

            // Financial series offer Open, Close, Low and High in place of Value, and range series
            // also get ValueEnd. For example, a range series offers Value, ValueEnd and Argument.
            if (this.series is IStiFinancialSeries)
            {
                level.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueOpen"));
                level.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueClose"));
                level.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueLow"));
                level.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueHigh"));
            }
            else
            {
                level.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"));
                if (this.series is IStiRangeSeries)
                {
                    level.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd"));
                }
            }

            // Sankey series add Source and Target, and every other series adds Argument.
            if (this.series is IStiSankeySeries)
            {
                level.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemSource"));
                level.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemTarget"));
            }
            else
            {
                level.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemArgument"));
            }

            // The selection is made by text, so it relies on the exact localized strings added
            // above.
            level.cbItem.Text = item;

            level.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            level.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            // Separators group the conditions in pairs: equality, greater, less, containing, and
            // begins/ends.
            level.cbCondition.Items.Add(new StiMenuItemSeparator());
            level.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
            level.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
            level.cbCondition.Items.Add(new StiMenuItemSeparator());
            level.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
            level.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            level.cbCondition.Items.Add(new StiMenuItemSeparator());
            level.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
            level.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
            level.cbCondition.Items.Add(new StiMenuItemSeparator());
            level.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
            level.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));

            level.cbCondition.Text = condition;

            level.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"));
            level.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeNumeric"));
            level.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"));
            level.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"));

            level.cbDataType.Text = dataType;

            // Comparing with the localized DateTime label decides which editor receives the value.
            if (dataType == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
            {
                // The caller's culture is saved so the finally block can restore it even when
                // parsing throws. If the value cannot be parsed, the empty catch leaves the
                // picker's date unchanged.
                var currentCulture = Thread.CurrentThread.CurrentCulture;
                try
                {
                    Thread.CurrentThread.CurrentCulture = StiCultureInfo.GetEN(false);
                    level.dtpValue.CurrentlySelectedDate = DateTime.Parse(value);
                }
                catch { }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = currentCulture;
                }
            }
            else
                level.tbValue.Text = value;

            // AddConditions casts each panel item's Tag back to the zone control, so the item
            // added here must carry the row in its Tag.
            this.panelConditions.Items.Add(level.itemView);
        }

        /// <summary>
        /// Replaces the whole collection with one condition per remaining row, in panel order. Rows
        /// the user removed simply disappear.
        /// </summary>
        internal void AddConditions()
        {
            this.conditions.Clear();

            // Every panel item is cast to StiListBoxItemWithDelete, so an item of any other type
            // throws.
            foreach (StiListBoxItemWithDelete item in this.panelConditions.Items)
            {
                var level = (StiCloudChartConditionZoneControl)item.Tag;

                // Column is the fallback, so text that matches no label (for example empty text)
                // becomes Column. Both Argument and Source map to Column, which mirrors Build.
                StiFilterItem filterItem = StiFilterItem.Column;
                if (level.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValue")) filterItem = StiFilterItem.Value;
                else if (level.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd")) filterItem = StiFilterItem.ValueEnd;
                else if (level.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemArgument")) filterItem = StiFilterItem.Column;
                else if (level.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemSource")) filterItem = StiFilterItem.Column;
                else if (level.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemTarget")) filterItem = StiFilterItem.Target;
                else if (level.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueOpen")) filterItem = StiFilterItem.ValueOpen;
                else if (level.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueClose")) filterItem = StiFilterItem.ValueClose;
                else if (level.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueLow")) filterItem = StiFilterItem.ValueLow;
                else if (level.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueHigh")) filterItem = StiFilterItem.ValueHigh;

                StiFilterCondition filterCondition = StiFilterHelper.ConvertStringToCondition(level.cbCondition.Text);
                StiFilterDataType filterDataType = StiFilterHelper.ConvertStringToDataType(level.cbDataType.Text);

                string value;

                // DateTime values are stored as a short date string under the English culture, the
                // same culture Build uses to parse them back.
                if (filterDataType == StiFilterDataType.DateTime)
                {
                    var currentCulture = Thread.CurrentThread.CurrentCulture;
                    try
                    {
                        Thread.CurrentThread.CurrentCulture = StiCultureInfo.GetEN(false);
                        // Unlike Build, there is no catch here, so an exception propagates after
                        // the finally block restores the culture.
                        value = level.dtpValue.CurrentlySelectedDate.ToShortDateString();
                    }
                    finally
                    {
                        Thread.CurrentThread.CurrentCulture = currentCulture;
                    }
                }
                else
                    value = level.tbValue.Text;

                // The colour is converted back from WPF to the report colour type, the reverse of
                // Build.
                this.conditions.Add(new StiChartCondition(StiColorHelper.WpfColorToColor(level.colorBoxColor.SelectedColor), filterItem, filterDataType, filterCondition, value));
            }
        }

        /// <summary>
        /// A new row defaults to white, Source or Argument, EqualTo, String and an empty value. The
        /// collection itself stays unchanged until AddConditions runs.
        /// </summary>
        private void buttonAddClick(object sender, System.Windows.RoutedEventArgs e)
        {
            AddLevel(Colors.White, this.series is IStiSankeySeries ? StiLocalization.Get("PropertyEnum", "StiFilterItemSource") : StiLocalization.Get("PropertyEnum", "StiFilterItemArgument"),
                StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"), StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"),string.Empty);
        }
        #endregion
    }
}
