/*
 * Turns a list box element's cached data table into label/value items and derives the element's
 * default filters from them. FetchDefaultUserFilters drives the flow: it checks whether a default
 * applies, resolves the filter column, loads the data through StiElementDataCache, calls
 * FetchItems, picks the initial items and makes one equality filter per item. Labels are formatted
 * through Format, while values stay raw so they can be compared and filtered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Functions;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.ListBox
{
    public static class StiListBoxHelper
    {
        /// <summary>
        /// Returns null rather than an empty array when there is no table, no rows or neither a key
        /// nor a name meter; rows whose key is null are always dropped.
        /// </summary>
        public static StiListBoxItem[] FetchItems(StiListBoxElement listBoxElement, StiDataTable dataTable, bool showBlanks)
        {
            if (dataTable == null || dataTable == StiDataTable.NullTable || dataTable.Rows.Count == 0)
                return null;

            var nameMeter = GetNameMeterIndex(dataTable);
            var keyMeter = GetKeyMeterIndex(dataTable);

            if (nameMeter == -1 && keyMeter == -1)
                return null;

            // A missing meter borrows the other's column; for example, with only a name meter at
            // index 0 both indexes become 0, so each item's value is the raw name cell and its
            // label is that cell formatted.
            if (keyMeter == -1)
                keyMeter = nameMeter;

            if (nameMeter == -1)
                nameMeter = keyMeter;

            var items = new List<StiListBoxItem>();

            foreach (var row in dataTable.Rows)
            {
                var keyValue = row[keyMeter];

                if (keyValue != null)
                {
                    var nameValue = row[nameMeter];

                    if (showBlanks || !IsBlank(nameValue))
                        items.Add(new StiListBoxItem(Format(listBoxElement, nameValue), keyValue));
                }
            }

            return items.ToArray();
        }

        public static bool IsBlank(object data)
        {
            return data == null 
                || data == DBNull.Value 
                || (data is string && string.IsNullOrEmpty((string) data));
        }

        public static List<StiDataFilterRule> FetchDefaultUserFilters(StiListBoxElement listBoxElement)
        {
            // With no initial value, both show-all mode and multiple selection mean nothing is
            // preselected, so no filter is produced.
            bool hasInitialValue = !string.IsNullOrEmpty(listBoxElement.InitialValue);
            
            if (listBoxElement.ShowAllValue && !hasInitialValue)
                return null;
            
            if (listBoxElement.SelectionMode == StiItemSelectionMode.Multiple && !hasInitialValue)
                return null;
            
            var columnName = GetKeyMeterExpression(listBoxElement);
            if (columnName == null) 
                return null;
            
            var dataTable = StiElementDataCache.GetOrCreate(listBoxElement, StiDataRequestOption.All);
            var items = FetchItems(listBoxElement, dataTable, listBoxElement.ShowBlanks);
            
            if (items == null || items.Length == 0)
                return null;
            
            // Each chosen item becomes an equality filter on the key column, compared against the
            // item's raw value.
            return FetchInitialValues(listBoxElement, items)
                .Select(c => StiDataFilterCreator.CreateEqualBasedOnValue(c.Value, columnName, listBoxElement))
                .ToList();
        }
        
        private static List<StiListBoxItem> FetchInitialValues(StiListBoxElement element, StiListBoxItem[] items)
        {
            // Matching is on the string form of each item's value; in single mode only the first
            // match is kept, and when nothing matches the list is empty, so no filter is applied.
            if (!string.IsNullOrEmpty(element.InitialValue))
            {
                var initialValues = GetInitialValues(element);
                var filtered = items.Where(i => initialValues.Contains(i.Value?.ToString()));
                
                if (element.SelectionMode == StiItemSelectionMode.Single && filtered.Any())
                    return new List<StiListBoxItem> { filtered.FirstOrDefault() };
                
                return filtered.ToList();
            }
            // Without an initial value the first item becomes the default.
            return new List<StiListBoxItem> { items.FirstOrDefault() };
        }
        
        internal static List<string> GetInitialValues(StiListBoxElement element)
        {
            if (string.IsNullOrEmpty(element.InitialValue))
                return new List<string>();
            
            // The initial value is parsed as a report expression first, then split on semicolons;
            // for example "A; B;C" with MaxSelectedItems 2 gives "A" and "B", while 0 or less
            // means no cap.
            var parsedValue = StiReportParser.Parse(element.InitialValue, element.Report, true);
            var values = parsedValue.Split(';').Select(s => s.Trim());
            
            if (element.MaxSelectedItems > 0)
                values = values.Take(element.MaxSelectedItems);
            
            return values.ToList();
        }

        public static int GetNameMeterIndex(StiDataTable table)
        {
            if (table == null)
                return -1;

            // Only the first meter of that kind counts; -1 means the table has none.
            var nameMeter = table.Meters.FirstOrDefault(f => f is StiNameListBoxMeter);

            if (nameMeter == null)
                return -1;

            return table.Meters.IndexOf(nameMeter);
        }

        public static int GetKeyMeterIndex(StiDataTable table)
        {
            if (table == null)
                return -1;

            var keyMeter = table.Meters.FirstOrDefault(f => f is StiKeyListBoxMeter);

            if (keyMeter == null)
                return -1;

            return table.Meters.IndexOf(keyMeter);
        }

        public static string GetKeyMeterExpression(StiListBoxElement listBoxElement)
        {
            // The key meter's expression takes priority, with the name meter as a fallback; null
            // stops default filtering.
            if (listBoxElement.KeyMeter != null)
                return listBoxElement.KeyMeter.Expression;

            if (listBoxElement.NameMeter != null)
                return listBoxElement.NameMeter.Expression;

            return null;
        }

        public static string Format(StiListBoxElement listBoxElement, object value)
        {
            // Dates become short date strings unless a date, time or custom format is set, since
            // those formats handle dates themselves.
            if (value is DateTime && 
                !(listBoxElement.TextFormat is StiDateFormatService) && !(listBoxElement.TextFormat is StiTimeFormatService)
                && !(listBoxElement.TextFormat is StiCustomFormatService))
                return ((DateTime)value).ToShortDateString();

            var culture = listBoxElement?.Report?.GetParsedCulture();

            // Values that the extended converter accepts for the report culture are converted
            // there before the element's own text format is used.
            if (StiExtValueConverter.IsEligable(value, culture))
                return StiExtValueConverter.Convert(value, culture);

            return listBoxElement.TextFormat.Format(value);
        }
    }
}
