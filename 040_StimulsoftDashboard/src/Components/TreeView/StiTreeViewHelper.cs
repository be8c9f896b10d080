/*
 * Builds a tree from table rows, where each row's column values form a path from the root down.
 * Values that are equal at the same level share one node. FetchDefaultUserFilters gets the
 * element's cached data without data filters, builds this tree and turns the first top-level key
 * into equality filter rules. Format and GetValueMeterExpressions read the element's text format,
 * report culture and key meters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Services;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Functions;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.TreeView
{
    public class StiTreeViewHelper
    {
        /// <summary>
        /// Column i's value becomes a child of the node made for column i-1, and an existing
        /// sibling whose key is Equals to it is reused. For example, rows (A,X) and (A,Y) give one
        /// A with children X and Y. Returns null when the table is null or no item was added.
        /// </summary>
        public static List<StiTreeItem> FetchItems(StiDataTable dataTable, bool showBlanks, int maxRows = 0, bool isTreeView = false)
        {
            StiTreeItem rootItem = new StiTreeItem();

            if (dataTable != null)
            {
                int rowIndex = 0;

                foreach (object[] row in dataTable.Rows)
                {
                    int meterIndex = 0;
                    StiTreeItem tempItem = rootItem;

                    foreach (object data in row)
                    {
                        var isNulOrEmpty = (data == null || data == DBNull.Value) || (data is string item && string.IsNullOrEmpty(item));

                        // A skipped blank leaves tempItem where it is, so the next column attaches
                        // to the same parent. meterIndex still advances so meters stay aligned
                        // with columns.
                        if (showBlanks || !isNulOrEmpty)
                        {
                            var existedItem = tempItem.Items?.FirstOrDefault(n => Equals(n.Key, data));

                            if (existedItem == null)
                            {
                                existedItem = new StiTreeItem(data, dataTable.Meters[meterIndex]);

                                if (tempItem.Items == null)
                                    tempItem.Items = new List<StiTreeItem>();

                                tempItem.Items.Add(existedItem);
                            }

                            tempItem = existedItem;
                        }

                        meterIndex++;
                    }

                    rowIndex++;

                    //capping increases performance
                    bool breakCondition = (maxRows != 0) && (!(rowIndex < maxRows));
                    // Outside tree view this caps the rows read at maxRows, and a maxRows of 0
                    // means no cap.
                    if (!isTreeView & breakCondition)
                        break;

                    int itemCount = rootItem.Items?.Count ?? 0;

                    // Alternative break condition for when we found enough distinct items.
                    bool breakConditionAlt = (maxRows != 0) && ((!(itemCount < maxRows)) || (!(rowIndex < (maxRows * 10))));
                    // In tree view, reading stops at maxRows distinct top-level items or at
                    // maxRows*10 rows. For example, with maxRows 5 it stops at 5 roots or at row
                    // 50.
                    if (isTreeView & breakConditionAlt)
                        break;
                }
            }

            return rootItem.Items;
        }

        public static List<StiDataFilterRule> FetchDefaultUserFilters(StiTreeViewElement element)
        {
            // A default filter applies only when "show all" is off and selection is not
            // multi-item; otherwise the result is null.
            bool propagateDataFilters = element.ShowAllValue == false && element.SelectionMode != StiItemSelectionMode.MultiItem;

            if (!propagateDataFilters)
                return null;

            var meterDataTable = StiElementDataCache.GetOrCreate(element, StiDataRequestOption.TopDownFilteredWithoutDataFilters);

            var dataTreeItems = FetchItems(meterDataTable, element.ShowBlanks);
            if (dataTreeItems == null)
                return null;

            // Only the first top-level item is used, matched by equality on its meter's
            // expression.
            var dataTreeItem = dataTreeItems.FirstOrDefault();
            if (dataTreeItem == null)
                return null;

            var meter = dataTreeItem.Meter;

            var metarExpression = meter.Expression;
            return StiDataFilterCreator.CreateEqualBasedOnValue(dataTreeItem.Key, metarExpression, element).ToList();
        }

        /// <summary>
        /// A DateTime becomes a short date string unless the format is a date, time or custom
        /// format. Those formats fall through to the converter or to TextFormat.
        /// </summary>
        public static string Format(StiTreeViewElement element, object value)
        {
            // pass DateTime value as is into StiTextFormatService to allow it apply its logic to such values
            if (value is DateTime dateTimeValue && 
                element.TextFormat is not StiDateFormatService && element.TextFormat is not StiTimeFormatService && element.TextFormat is not StiCustomFormatService)
                return dateTimeValue.ToShortDateString();

            string culture = (element != null ? element.Report?.GetParsedCulture() : null);
            // Values the converter accepts for the report culture bypass TextFormat.
            if (StiExtValueConverter.IsEligable(value, culture))
                return StiExtValueConverter.Convert(value, culture);

            return element.TextFormat.Format(value);
        }

        /// <summary>
        /// Returns the key meters' expressions in their order, or null when there are no key
        /// meters.
        /// </summary>
        internal static List<string> GetValueMeterExpressions(StiTreeViewElement element)
        {
            var keyMeters = element.KeyMeters;

            if (keyMeters == null)
                return null;

            var expressions = keyMeters.Select(k => k.Expression);
            if (expressions == null)
                return null;

            return expressions.ToList();
        }
    }
}
