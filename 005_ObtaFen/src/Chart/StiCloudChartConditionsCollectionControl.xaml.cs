/*
 * Edits a chart series' list of conditions as a stack of row controls. Init stores the condition
 * collection and the series, and it must run before Build or AddConditions, which both use these
 * fields. Build turns each stored condition into a row whose combo boxes hold localized display
 * text. The user then edits rows or adds new ones, and AddConditions rebuilds the collection from
 * the rows. Localized strings link the rows and the enum values in both directions, so every
 * mapping compares a row's text with the result of StiLocalization.Get.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace ObtaFen.Chart
{
    [DesignTimeVisible(false)]
    public partial class StiCloudChartConditionsCollectionControl : UserControl
    {
        #region Fields
        /// <summary>
        /// This collection is edited in place: AddConditions clears and refills this same object,
        /// so the caller's reference sees the result.
        /// </summary>
        private StiChartConditionsCollection conditions;
        /// <summary>
        /// Used only to decide which item choices each row offers.
        /// </summary>
        private StiSeries series;
        #endregion

        #region Methods
        void Localize()
        {
            // Removes every ampersand from the localized caption before showing it.
            buttonAdd.Content = StiLocalization.Get("Chart", "AddCondition").Replace("&", string.Empty);
        }

        /// <summary>
        /// Stores the references only and builds no rows, so Build has to be called afterwards to
        /// fill the panel.
        /// </summary>
        internal void Init(StiChartConditionsCollection conditions, StiSeries series)
        {
            this.conditions = conditions;
            this.series = series;
        }

        /// <summary>
        /// Removes the rows but leaves the condition collection unchanged.
        /// </summary>
        internal void Clean()
        {
            panelConditions.Children.Clear();
        }

        internal void Build()
        {
            // Clearing first lets Build be called again without duplicating rows.
            panelConditions.Children.Clear();

            foreach (StiChartCondition condition in conditions)
            {
                // If condition.Item matches none of the seven cases, item stays null and the row's
                // item text is set to null.
                string item = null;
                string cond = null;
                string dataType = null;
                string val = condition.Value;

                switch (condition.Item)
                {
                    case StiFilterItem.Value:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
                        break;

                    case StiFilterItem.ValueEnd:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd");
                        break;

                    case StiFilterItem.Argument:
                        item = StiLocalization.Get("PropertyEnum", "StiFilterItemArgument");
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

                // Converts the enums to display strings that should match the combo items added in
                // AddLevel.
                cond = StiFilterHelper.ConvertConditionToString(condition.Condition);
                dataType = StiFilterHelper.ConvertDataTypeToString(condition.DataType);

                // Rows are added in collection order, and AddConditions later reads them back in
                // that same order.
                AddLevel(StiColorHelper.ColorToWpfColor(condition.Color), item, cond, dataType, val);
            }
        }

        private void AddLevel(Color color, string item, string condition, string dataType, string value)
        {
            var control = new StiCloudChartConditionZoneControl();
            control.colorBoxColor.SelectedColor = color;

            // Financial series offer open, close, low and high instead of Value, and range series
            // add ValueEnd. Every series also gets Argument, so a range series offers Value,
            // ValueEnd and Argument.
            if (series is IStiFinancialSeries)
            {
                control.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueOpen"));
                control.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueClose"));
                control.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueLow"));
                control.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueHigh"));
            }
            else
            {
                control.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValue"));

                if (series is IStiRangeSeries)
                    control.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd"));
            }

            control.cbItem.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterItemArgument"));
            control.cbItem.Text = item;

            control.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            control.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            // Separators cannot be hit-tested, so they only split the conditions into visual
            // groups, mostly pairs.
            control.cbCondition.Items.Add(new StiMenuItemSeparator() { IsHitTestVisible = false });
            control.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
            control.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
            control.cbCondition.Items.Add(new StiMenuItemSeparator() { IsHitTestVisible = false });
            control.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
            control.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            control.cbCondition.Items.Add(new StiMenuItemSeparator() { IsHitTestVisible = false });
            control.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
            control.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
            control.cbCondition.Items.Add(new StiMenuItemSeparator() { IsHitTestVisible = false });
            control.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
            control.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            control.cbCondition.Text = condition;

            control.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"));
            control.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeNumeric"));
            control.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"));
            control.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"));
            control.cbDataType.Text = dataType;

            // dataType is already localized text, so it is compared with the localized DateTime
            // name and not with the enum.
            if (dataType == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
            {
                var currentCultureInfo = Thread.CurrentThread.CurrentCulture;
                try
                {
                    // Parses with en-US so the stored string is read in the same format
                    // AddConditions writes. If parsing throws, the picker keeps its existing date,
                    // and finally restores the thread culture in every case.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
                    control.dtpValue.CurrentlySelectedDate = DateTime.Parse(value);
                }
                catch { }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = currentCultureInfo;
                }
            }
            else
                control.tbValue.Text = value;

            // The row becomes part of the panel, and only the rows in the panel are read back into
            // the collection.
            panelConditions.Children.Add(control);
        }

        internal void AddConditions()
        {
            // The collection is rebuilt from scratch, so deleted rows drop out and the order
            // follows the panel.
            conditions.Clear();

            // The cast in foreach expects every child of the panel to be a condition row.
            foreach (StiCloudChartConditionZoneControl control in panelConditions.Children)
            {
                // Argument is the fallback when the row's text matches none of the localized item
                // names.
                var item = StiFilterItem.Argument;
                if (control.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValue"))
                    item = StiFilterItem.Value;

                else if (control.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueEnd"))
                    item = StiFilterItem.ValueEnd;

                else if (control.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemArgument"))
                    item = StiFilterItem.Argument;

                else if (control.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueOpen"))
                    item = StiFilterItem.ValueOpen;

                else if (control.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueClose"))
                    item = StiFilterItem.ValueClose;

                else if (control.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueLow"))
                    item = StiFilterItem.ValueLow;

                else if (control.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValueHigh"))
                    item = StiFilterItem.ValueHigh;

                // Maps the localized combo text back to enum values, the reverse of Build.
                StiFilterCondition condition = StiFilterHelper.ConvertStringToCondition(control.cbCondition.Text);
                StiFilterDataType dataType = StiFilterHelper.ConvertStringToDataType(control.cbDataType.Text);

                string value;
                // Dates are written as en-US short dates, so 3 March 2024 becomes "3/3/2024". With
                // no date selected, GetValueOrDefault gives DateTime.MinValue, which is written as
                // "1/1/0001".
                if (dataType == StiFilterDataType.DateTime)
                {
                    var currentCultureInfo = Thread.CurrentThread.CurrentCulture;
                    try
                    {
                        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
                        value = control.dtpValue.CurrentlySelectedDate.GetValueOrDefault().ToShortDateString();
                    }
                    finally
                    {
                        // Restores the caller's culture even if reading the picker throws.
                        Thread.CurrentThread.CurrentCulture = currentCultureInfo;
                    }
                }
                else
                    value = control.tbValue.Text;

                // The constructor takes its arguments as color, item, dataType, condition, value,
                // which differs from the order AddLevel uses.
                conditions.Add(new StiChartCondition(StiColorHelper.WpfColorToColor(control.colorBoxColor.SelectedColor), item, dataType, condition, value));
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Adds a default row: white, Argument, EqualTo, String, with an empty value. The
        /// collection itself changes only when AddConditions runs.
        /// </summary>
        private void ButtonAdd_Click(object sender, RoutedEventArgs e)
        {
            AddLevel(Colors.White, StiLocalization.Get("PropertyEnum", "StiFilterItemArgument"),
                StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"),
                StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"), string.Empty);
        }
        #endregion

        #region ControlLoad
        public StiCloudChartConditionsCollectionControl()
        {
            InitializeComponent();

            // In the designer the constructor returns before localizing, so the button keeps its
            // XAML content there.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            Localize();
        }
        #endregion
    }
}
