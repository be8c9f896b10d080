/*
 * Builds combo box items from a dashboard data table and derives the element's default user
 * filters from them. FetchDefaultUserFilters reads the element's cached data and passes it to
 * FetchItems. It picks the starting items through FetchInitialValues and GetInitialValues, then
 * turns each one into an equality filter on the key meter expression. FetchItems finds the key and
 * name columns by meter type and formats labels through Format. StiComboBoxItem pairs a display
 * label with its underlying value.
 */
using Stimulsoft.Base;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Dashboard.Components.ComboBox
{
    public static class StiComboBoxHelper
    {
        /// <summary>
        /// Returns null when the table is missing or empty, or has neither a key nor a name meter
        /// column. It returns an empty array when every row is skipped.
        /// </summary>
        public static StiComboBoxItem[] FetchItems(StiComboBoxElement comboBoxElement, StiDataTable dataTable, bool showBlanks)
        {
            if (dataTable == null || dataTable == StiDataTable.NullTable || dataTable.Rows.Count == 0)
                return null;

            var nameMeterIndex = GetNameMeterIndex(dataTable);
            var keyMeterIndex = GetKeyMeterIndex(dataTable);

            if (nameMeterIndex == -1 && keyMeterIndex == -1)
                return null;

            // If only one meter exists, its column supplies both value and label. For example, a
            // table with just a name meter at index 0 uses index 0 for both.
            if (keyMeterIndex == -1)
                keyMeterIndex = nameMeterIndex;

            if (nameMeterIndex == -1)
                nameMeterIndex = keyMeterIndex;

            var items = new List<StiComboBoxItem>();
            foreach (var dataRow in dataTable.Rows)
            {
                // The value comes from the key column, and rows whose key is null are dropped even
                // when showBlanks is true.
                var nameData = dataRow[keyMeterIndex];
                if (nameData == null)
                    continue;

                var nameLabel = dataRow[nameMeterIndex];

                // Labels that are null, DBNull or an empty string are kept only when showBlanks is
                // set.
                if (showBlanks || !IsBlank(nameLabel))
                {
                    var name = Format(comboBoxElement, nameLabel);
                    items.Add(new StiComboBoxItem(name, nameData));
                }
            }

            return items.ToArray();
        }

        public static bool IsBlank(object data)
        {
            return data == null || data == DBNull.Value || ((data is string) && string.IsNullOrEmpty(data as string));
        }

        public static List<StiDataFilterRule> FetchDefaultUserFilters(StiComboBoxElement comboBoxElement)
        {
            // True when InitialValue has text.
            var emptyInitialValue = !string.IsNullOrEmpty(comboBoxElement.InitialValue);

            // Without an initial value, an element that shows an all-values entry or allows
            // multiple selection gets no default filter.
            if (comboBoxElement.ShowAllValue && !emptyInitialValue)
                return null;

            if (comboBoxElement.SelectionMode == StiItemSelectionMode.Multiple && !emptyInitialValue)
                return null;

            // Prefers the key meter expression and falls back to the name meter's; the result is
            // null when neither meter is set.
            var columnName = GetKeyMeterExpression(comboBoxElement);
            if (columnName == null)
                return null;

            var table = StiElementDataCache.GetOrCreate(comboBoxElement, StiDataRequestOption.All);
            var items = FetchItems(comboBoxElement, table, comboBoxElement.ShowBlanks);

            if (items == null || items.Length == 0)
                return null;

            var initialValues = FetchInitialValues(comboBoxElement, items);

            // Builds one equality filter per chosen item's Value against columnName. An initial
            // value that matches no item yields an empty list rather than null.
            return initialValues.Select(c => StiDataFilterCreator.CreateEqualBasedOnValue(c.Value, columnName, comboBoxElement)).ToList();
        }

        /// <summary>
        /// Matches items by comparing Value.ToString() with the parsed initial strings. Single mode
        /// keeps only the first match, and other modes keep all matches in item order. With no
        /// InitialValue, the first item becomes the default.
        /// </summary>
        private static List<StiComboBoxItem> FetchInitialValues(StiComboBoxElement element, StiComboBoxItem[] items)
        {
            if (!string.IsNullOrEmpty(element.InitialValue))
            {
                var initialValues = GetInitialValues(element);

                var filteredItems = items.Where(i => initialValues.Contains(i.Value?.ToString()));

                if (element.SelectionMode == StiItemSelectionMode.Single && filteredItems.Any())
                {
                    return new List<StiComboBoxItem>() { filteredItems.FirstOrDefault() };
                }
                else
                {
                    return filteredItems.ToList();
                }
            }
            else
            {
                return new List<StiComboBoxItem> { items.FirstOrDefault() };
            }
        }

        internal static List<string> GetInitialValues(StiComboBoxElement element)
        {
            if (string.IsNullOrEmpty(element.InitialValue))
                return new List<string>();

            // The text is run through StiReportParser with the element's report before it is
            // split.
            var value = StiReportParser.Parse(element.InitialValue, element.Report, true, null, true, false);

            // Entries are split on semicolons and trimmed, so "A; B;C" gives A, B and C. A
            // MaxSelectedItems above zero caps the count; with a value of 2, only A and B remain.
            var items = value.Split(';').Select(s => s.Trim());
            if (element.MaxSelectedItems > 0)
                items = items.Take(element.MaxSelectedItems);

            return items.ToList();
        }

        private static int GetNameMeterIndex(StiDataTable table)
        {
            if (table == null)
                return -1;

            // Gives the position of the first meter of this type in Meters, or -1 if there is
            // none.
            var nameMeter = table.Meters.FirstOrDefault(f => f is StiNameComboBoxMeter);

            return nameMeter == null ? -1 : table.Meters.IndexOf(nameMeter);
        }

        private static int GetKeyMeterIndex(StiDataTable table)
        {
            if (table == null)
                return -1;

            var keyMeter = table.Meters.FirstOrDefault(f => f is StiKeyComboBoxMeter);

            return keyMeter == null ? -1 : table.Meters.IndexOf(keyMeter);
        }

        public static string GetKeyMeterExpression(StiComboBoxElement comboBoxElement)
        {
            return comboBoxElement.KeyMeter != null ? comboBoxElement.KeyMeter.Expression : comboBoxElement.NameMeter?.Expression;
        }

        private static string Format(StiComboBoxElement comboBoxElement, object value)
        {
            var textFormat = comboBoxElement as IStiTextFormat;

            // DateTime values are shortened to the date part unless the element's text format is a
            // date, time or custom format service.
            if (value is DateTime && !(textFormat.TextFormat is Stimulsoft.Report.Components.TextFormats.StiDateFormatService) && !(textFormat.TextFormat is Stimulsoft.Report.Components.TextFormats.StiTimeFormatService) && !(textFormat.TextFormat is Stimulsoft.Report.Components.TextFormats.StiCustomFormatService))
            {
                return ((DateTime)value).ToShortDateString();
            }

            var language = comboBoxElement?.Report?.GetParsedCulture();
            // Other values accepted by StiExtValueConverter for the report culture are converted
            // by it. Anything else falls back to the element's text format.
            if (Stimulsoft.Data.Functions.StiExtValueConverter.IsEligable(value, language))
            {
                return Stimulsoft.Data.Functions.StiExtValueConverter.Convert(value, language);
            }

            return textFormat.TextFormat.Format(value);
        }
    }

    /// <summary>
    /// Checked starts as true. ToString shows Label, or the value's text when Label is null.
    /// </summary>
    public class StiComboBoxItem
    {
        public bool Checked { get; set; } = true;

        public string Label { get; set; }

        public override string ToString()
        {
            return Label == null ? Value?.ToString() : Label;
        }

        /// <summary>
        /// A label-only item uses the label string as its value too.
        /// </summary>
        public StiComboBoxItem(string label) : this(label, label)
        {
        }

        public StiComboBoxItem(string label, object value)
        {
            this.Label = label;
            this.Value = value;
        }

        public object Value { get; set; }
    }
}
