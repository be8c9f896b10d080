/*
 * Edits a series' chart conditions as a list of condition rows, converting between the condition
 * collection and the rows' localized combo box text. Init must supply the collection and series
 * before Build, which clears the list and adds one row per stored condition through AddLevel; the
 * Add button appends a default row the same way. AddConditions writes back by clearing the
 * collection and recreating one condition per row in list order. The series type decides which
 * items a row offers and whether Argument is labelled Source.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.Chart
{
    [DesignTimeVisible(false)]
    public partial class StiChartConditionsCollectionControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Set by Init; Build and AddConditions use conditions directly, so Init must run before
        /// either of them.
        /// </summary>
        private StiChartConditionsCollection conditions;
        private StiSeries series;
        #endregion

        #region Methods
        private void Localize()
        {
            this.buttonAdd.Content = StiLocalization.Get("Chart", "AddCondition").Replace("&", string.Empty);
        }

        internal void Init(StiChartConditionsCollection conditions, StiSeries series)
        {
            this.conditions = conditions;
            this.series = series;
        }

        /// <summary>
        /// Empties only the visible rows; the condition collection itself is left untouched until
        /// AddConditions runs.
        /// </summary>
        internal void Clean()
        {
            this.listBoxConditions.Items.Clear();
        }

        internal void Build()
        {
            this.listBoxConditions.Items.Clear();
            foreach (StiChartCondition condition in this.conditions)
            {
                string item = null;
                // Maps the enum to the same localized label AddLevel offers; a value without a
                // case here leaves item null.
                switch (condition.Item)
                {
                    case StiFilterItem.Value:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
                        break;

                    case StiFilterItem.ValueEnd:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd");
                        break;

                    case StiFilterItem.Argument:
                        // Sankey series label the argument as Source, and AddConditions maps
                        // Source back to Argument, so a round trip keeps the enum value.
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

                var cond = StiFilterHelper.ConvertConditionToString(condition.Condition);
                var dataType = StiFilterHelper.ConvertDataTypeToString(condition.DataType);
                // Conditions store GDI colors while the color box uses WPF colors; AddConditions
                // converts back with ToGdiColor.
                var color = condition.Color.ToWpfColor();

                this.AddLevel(color, item, cond, dataType, condition.Value);
            }
        }

        /// <summary>
        /// Builds a new zone row, fills its combo boxes for the current series, selects the given
        /// localized strings by setting Text, and appends the row's item to the list; the zone
        /// object stays reachable through the item's Tag.
        /// </summary>
        private void AddLevel(Color color, string item, string condition, string dataType, string value)
        {
            var zone = new StiChartConditionZoneControl();
            zone.colorBoxColor.SelectedColor = color;

            // Financial series offer Open, Close, Low and High instead of Value, and range series
            // add ValueEnd; Sankey series then add Source and Target, others Argument. For a range
            // series that is not Sankey the list is Value, ValueEnd, Argument.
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
            }

            if (this.series is IStiSankeySeries)
            {
                zone.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemSource"));
                zone.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemTarget"));
            }
            else
                zone.comboBoxItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemArgument"));

            zone.comboBoxItem.Text = item;

            #region Condition
            // The initial condition list holds every condition, grouped by separators that cannot
            // be clicked, whatever the data type; the zone's SelectionChanged handler replaces it
            // with a type-specific list without separators once the data type selection changes.
            zone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            zone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            zone.comboBoxCondition.Items.Add(new StiMenuItemSeparator { IsHitTestVisible = false });

            zone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
            zone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
            zone.comboBoxCondition.Items.Add(new StiMenuItemSeparator { IsHitTestVisible = false });

            zone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
            zone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            zone.comboBoxCondition.Items.Add(new StiMenuItemSeparator { IsHitTestVisible = false });

            zone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
            zone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
            zone.comboBoxCondition.Items.Add(new StiMenuItemSeparator { IsHitTestVisible = false });

            zone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
            zone.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            zone.comboBoxCondition.Text = condition;
            #endregion

            #region DataType
            zone.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"));
            zone.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeNumeric"));
            zone.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"));
            zone.comboBoxDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"));
            zone.comboBoxDataType.Text = dataType;

            // Dates are stored as strings, so they are parsed under an English culture to match
            // how AddConditions writes them; a value that fails to parse leaves the picker at its
            // default, and the caller's culture is restored in finally.
            if (dataType == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
            {
                var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                try
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = StiCultureInfo.GetEN(false);
                    zone.datePickerValue.CurrentlySelectedDate = System.DateTime.Parse(value);
                }
                catch
                { }
                finally
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                }
            }
            else zone.textBoxValue.Text = value;
            #endregion

            // Only the item is added, not the zone control; the zone constructor already detached
            // it so it has no other parent.
            this.listBoxConditions.Items.Add(zone.listBoxItem);
        }

        /// <summary>
        /// Overwrites the collection: it is cleared first, then each row in list order becomes a
        /// new condition, so deleted rows disappear and the stored order follows the list.
        /// </summary>
        internal void AddConditions()
        {
            conditions.Clear();

            foreach (StiListBoxItemWithDelete item in this.listBoxConditions.Items)
            {
                var zone = (StiChartConditionZoneControl)item.Tag;

                // Argument is the fallback when the item text matches none of the labels, for
                // example when it is empty.
                var filterItem = StiFilterItem.Argument;
                if (zone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValue")) filterItem = StiFilterItem.Value;
                else if (zone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd")) filterItem = StiFilterItem.ValueEnd;
                else if (zone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemArgument")) filterItem = StiFilterItem.Argument;
                else if (zone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemSource")) filterItem = StiFilterItem.Argument;
                else if (zone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemTarget")) filterItem = StiFilterItem.Target;
                else if (zone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueOpen")) filterItem = StiFilterItem.ValueOpen;
                else if (zone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueClose")) filterItem = StiFilterItem.ValueClose;
                else if (zone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueLow")) filterItem = StiFilterItem.ValueLow;
                else if (zone.comboBoxItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueHigh")) filterItem = StiFilterItem.ValueHigh;

                // Condition and data type are recovered from the localized text by
                // StiFilterHelper, the reverse of the conversions in Build.
                var cond = StiFilterHelper.ConvertStringToCondition(zone.comboBoxCondition.Text);
                var dataType = StiFilterHelper.ConvertStringToDataType(zone.comboBoxDataType.Text);

                string itemValue;
                // The date is formatted as a short date under the English culture so that AddLevel
                // can parse it back with the same culture; the thread's culture is restored even
                // if formatting throws.
                if (dataType == StiFilterDataType.DateTime)
                {
                    var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
                    try
                    {
                        System.Threading.Thread.CurrentThread.CurrentCulture = StiCultureInfo.GetEN(false);
                        itemValue = zone.datePickerValue.CurrentlySelectedDate.ToShortDateString();
                    }
                    finally
                    { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
                }
                else
                    itemValue = zone.textBoxValue.Text;

                conditions.Add(new StiChartCondition(zone.colorBoxColor.SelectedColor.ToGdiColor(), filterItem, dataType, cond, itemValue));
            }
        }

        private void ButtonAdd_Click(object sender, RoutedEventArgs e)
        {
            // A new row starts white, with Source for Sankey series or Argument otherwise,
            // EqualTo, String type and an empty value.
            this.AddLevel(Colors.White, this.series is IStiSankeySeries ?
                StiLocalization.Get("PropertyEnum", "StiFilterItemSource") : StiLocalization.Get("PropertyEnum", "StiFilterItemArgument"),
                StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"), StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"), string.Empty);
        }
        #endregion

        #region Constructors
        public StiChartConditionsCollectionControl()
        {
            this.InitializeComponent();

            // In the designer the constructor stops before localizing, so the button keeps its
            // designed caption.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Localize();
        }
        #endregion
    }
}
