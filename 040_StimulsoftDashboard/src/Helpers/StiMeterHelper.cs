/*
 * Converts dashboard meters and dictionary cells into the meter or column types that each
 * dashboard element expects, and decides along the way whether an expression should carry an
 * aggregate function. Most nested classes offer two paths. A StiMeter overload returns the meter
 * itself when it already has the target type, and otherwise builds a new one carrying its Key and
 * Label. An IStiAppDataCell overload builds a fresh meter from the cell's expression and alias.
 * Value-like targets get totals through the private ToTotalExpression overloads, while grouping
 * targets get a plain or function-stripped expression, and Table, Cards, Text and region-map
 * values copy all properties through a Report-mode JSON round trip before adjusting the
 * expression.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Meters;
using Stimulsoft.Data;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Functions;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Cards;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Components.ComboBox;
using Stimulsoft.Dashboard.Components.DatePicker;
using Stimulsoft.Dashboard.Components.Gauge;
using Stimulsoft.Dashboard.Components.Indicator;
using Stimulsoft.Dashboard.Components.ListBox;
using Stimulsoft.Dashboard.Components.NumberBox;
using Stimulsoft.Dashboard.Components.OnlineMap;
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Dashboard.Components.Progress;
using Stimulsoft.Dashboard.Components.RangeSelector;
using Stimulsoft.Dashboard.Components.RegionMap;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Components.Text;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Dashboard.Components.TreeViewBox;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.CrossTab.Core;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using System;
using System.Linq;

namespace Stimulsoft.Dashboard.Helpers
{
    /// <summary>
    /// Holds no state: every member is static and works only on its arguments, so calls need no
    /// particular order. The private helpers in this outer class build expression text and labels,
    /// and the nested classes, one per element kind, share them.
    /// </summary>
    internal static class StiMeterHelper
    {
        #region DefaultMetersMethods
        /// <summary>
        /// Chooses a default aggregate from the type of the column the expression refers to, then
        /// hands the expression and that function name to StiExpressionHelper.ReplaceFunction and
        /// returns its result. It does not check whether the expression already has a function.
        /// Callers that want to keep an explicit function must test first, as the Table and Cards
        /// converters do by calling it only for dimension or sparklines sources.
        /// </summary>
        private static String SwitchToDefaultFunction(IStiDashboard dashboard, String expression)
        {
            var function = GetDefaultFunctionFromExpression(dashboard, expression);
            return StiExpressionHelper.ReplaceFunction(expression, function);
        }

        /// <summary>
        /// The first matching check decides the result. A numeric column gives "Sum", a time column
        /// "SumTime" and a date column "AvgDate". Anything else falls back to "Count", including an
        /// expression in which none of the three checks finds a column.
        /// </summary>
        private static String GetDefaultFunctionFromExpression(IStiDashboard dashboard, String expression)
        {
            if (StiDataExpressionHelper.IsNumericDataColumnInExpression(dashboard, expression)) return "Sum";
            if (StiDataExpressionHelper.IsTimeDataColumnInExpression(dashboard, expression)) return "SumTime";
            if (StiDataExpressionHelper.IsDateDataColumnInExpression(dashboard, expression)) return "AvgDate";
            return "Count";
        }
        #endregion

        #region Converting
        /// <summary>
        /// Builds the same total as ToTotalExpression, except that a date-typed data column is
        /// wrapped in First. For example, a numeric column yields Sum(...), a date column yields
        /// First(...) rather than the Count(...) that the non-numeric branch would produce, and a
        /// variable keeps its bare name. Only the gauge converters use this date-aware variant.
        /// </summary>
        private static String ToTotalDateTimeExpression(IStiAppDataCell cell)
        {
            var totalExpression = ToTotalExpression(cell);
            var dataColumn = cell as StiDataColumn;

            // In this branch the total computed above is discarded, and only the plain column
            // reference from ToExpression is reused inside First.
            if (dataColumn != null && dataColumn.IsDateType())
                totalExpression = $"First({ToExpression(dataColumn)})";

            return totalExpression;
        }

        /// <summary>
        /// Data columns get Sum when their type is numeric and Count for every other type. Any
        /// other cell, such as a variable, is returned as its bare name with no aggregate. A null
        /// cell yields null through the null-conditional call.
        /// </summary>
        private static String ToTotalExpression(IStiAppDataCell cell)
        {
            var dataColumn = cell as StiDataColumn;
            if (dataColumn != null)
                return dataColumn.IsNumericType()
                    ? ToSumExpression(dataColumn)
                    : ToCountExpression(dataColumn);

            return cell?.GetName();
        }

        /// <summary>
        /// Keeps an expression that already contains a function, and otherwise wraps it in Count
        /// without looking at the column type. Example: "Orders.Price" becomes
        /// "Count(Orders.Price)" here, while the dashboard overload below gives "Sum(Orders.Price)"
        /// when Price is numeric. Chart, gauge, indicator and progress conversions from existing
        /// meters use this overload.
        /// </summary>
        private static String ToTotalExpression(StiMeter meter)
        {
            if (StiExpressionHelper.IsFunctionPresent(meter.Expression)) return meter.Expression;
            return ToCountExpression(meter.Expression);
        }

        /// <summary>
        /// Applies the same rule as the overload above, but consults the dashboard's dictionary so
        /// that a numeric column is summed rather than counted. An expression with a function
        /// present is still returned untouched, whatever its column type.
        /// </summary>
        private static String ToTotalExpression(StiMeter meter, IStiDashboard dashboard)
        {
            if (StiExpressionHelper.IsFunctionPresent(meter.Expression)) return meter.Expression;

            // A non-numeric or unresolved column takes the Count branch below. Only a numeric
            // column falls through to Sum.
            var isMeasureColumn = StiDataExpressionHelper.IsNumericDataColumnInExpression(dashboard, meter.Expression);
            if (!isMeasureColumn) return ToCountExpression(meter.Expression);

            return ToSumExpression(meter.Expression);
        }

        /// <summary>
        /// Wraps the column reference built by ToExpression in Sum.
        /// </summary>
        private static String ToSumExpression(StiDataColumn dataColumn)
        {
            var expression = ToExpression(dataColumn);
            return $"Sum({expression})";
        }

        /// <summary>
        /// Plain text wrapper: "A.B" becomes "Sum(A.B)". The input is not parsed, so an expression
        /// that already has a function ends up nested inside Sum.
        /// </summary>
        private static String ToSumExpression(String expression) => $"Sum({expression})";

        /// <summary>
        /// Wraps the column reference built by ToExpression in Count.
        /// </summary>
        private static String ToCountExpression(StiDataColumn dataColumn)
        {
            var expression = ToExpression(dataColumn);
            return $"Count({expression})";
        }

        /// <summary>
        /// Plain text wrapper with the same behaviour as the Sum version: "A.B" becomes
        /// "Count(A.B)", and nothing is parsed.
        /// </summary>
        private static String ToCountExpression(String expression) => $"Count({expression})";

        /// <summary>
        /// Data columns are referenced by their data source name plus column name, and other cells
        /// by their name alone. The final text is whatever Funcs.ToExpression produces. Unlike
        /// ToTotalExpression, this dereferences the cell directly, so it expects a non-null cell.
        /// </summary>
        private static String ToExpression(IStiAppDataCell cell)
        {
            var dataColumn = cell as StiDataColumn;
            return dataColumn != null ?
                Funcs.ToExpression(dataColumn.DataSource.Name, dataColumn.Name) :
                Funcs.ToExpression(cell.GetName());
        }

        /// <summary>
        /// Uses the alias from IStiAppAlias when the cell implements it, and falls back to its
        /// name. Every Label built from a cell in the nested classes comes from here, so a null
        /// cell leaves the label null.
        /// </summary>
        public static String ToAlias(IStiAppDataCell cell)
        {
            var aliasCell = cell as IStiAppAlias;
            if (aliasCell != null)
                return aliasCell.GetAlias();

            return cell?.GetName();
        }

        /// <summary>
        /// Returns the .NET type of a data column or a variable, and null for any other cell or for
        /// null input.
        /// </summary>
        public static Type ToDataType(IStiAppDataCell cell)
        {
            var dataColumn = cell as StiDataColumn;
            if (dataColumn != null) return dataColumn.Type;

            var variable = cell as StiVariable;
            if (variable != null) return variable.Type;

            return null;
        }
        #endregion

        /// <summary>
        /// Chart meters fall into two groups. Value-like meters (value, end, open, close, low,
        /// high, weight) receive an aggregated expression. Argument, X, Y, X-value, Y-value,
        /// series, sort-by and indicator-value meters built from an existing meter have their
        /// expression passed through StiExpressionHelper.RemoveFunction, and those built from a
        /// cell take the plain column reference.
        /// </summary>
        internal static class Chart
        {
            #region Meters
            /// <summary>
            /// Returns the same instance when the meter is already a StiValueChartMeter, so later
            /// changes by the caller affect the original. Otherwise the new meter keeps Key and
            /// Label and gets the Count-or-existing-function total. Its series type is the one
            /// requested, or ClusteredColumn when the caller passes none.
            /// </summary>
            internal static StiValueChartMeter GetValue(StiMeter meter, StiChartSeriesType? seriesType = null)
            {
                if (meter is StiValueChartMeter) return meter as StiValueChartMeter;

                return new StiValueChartMeter
                {
                    Key = meter.Key,
                    Expression = ToTotalExpression(meter),
                    Label = meter.Label,
                    SeriesType = seriesType ?? StiChartSeriesType.ClusteredColumn
                };
            }

            /// <summary>
            /// The end, open, close, low and high conversions that follow use the same
            /// reuse-or-build rule as GetValue. They differ only in the target type and set no
            /// series type.
            /// </summary>
            internal static StiEndValueChartMeter GetEndValue(StiMeter meter)
            {
                if (meter is StiEndValueChartMeter) return meter as StiEndValueChartMeter;

                return new StiEndValueChartMeter
                {
                    Key = meter.Key,
                    Expression = ToTotalExpression(meter),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// Like GetEndValue: an existing StiOpenValueChartMeter is returned as is, and any
            /// other meter is rebuilt with a total expression.
            /// </summary>
            internal static StiOpenValueChartMeter GetOpenValue(StiMeter meter)
            {
                if (meter is StiOpenValueChartMeter) return meter as StiOpenValueChartMeter;

                return new StiOpenValueChartMeter
                {
                    Key = meter.Key,
                    Expression = ToTotalExpression(meter),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// Like GetEndValue, for the close value of a series.
            /// </summary>
            internal static StiCloseValueChartMeter GetCloseValue(StiMeter meter)
            {
                if (meter is StiCloseValueChartMeter) return meter as StiCloseValueChartMeter;

                return new StiCloseValueChartMeter
                {
                    Key = meter.Key,
                    Expression = ToTotalExpression(meter),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// Like GetEndValue, for the low value of a series.
            /// </summary>
            internal static StiLowValueChartMeter GetLowValue(StiMeter meter)
            {
                if (meter is StiLowValueChartMeter) return meter as StiLowValueChartMeter;

                return new StiLowValueChartMeter
                {
                    Key = meter.Key,
                    Expression = ToTotalExpression(meter),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// Like GetEndValue, for the high value of a series.
            /// </summary>
            internal static StiHighValueChartMeter GetHighValue(StiMeter meter)
            {
                if (meter is StiHighValueChartMeter) return meter as StiHighValueChartMeter;

                return new StiHighValueChartMeter
                {
                    Key = meter.Key,
                    Expression = ToTotalExpression(meter),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// Gives a newly added cell the series type of the element's first value meter, so it
            /// joins with the same series type as the values already present. A null or empty
            /// Values list yields ClusteredColumn. The element itself must be non-null, because
            /// Values is read from it directly.
            /// </summary>
            internal static StiValueChartMeter GetValue(IStiAppDataCell cell, StiChartElement element)
            {
                return new StiValueChartMeter
                {
                    Expression = ToTotalExpression(cell),
                    SeriesType = element.Values?.Count > 0 ? element.Values.FirstOrDefault().SeriesType : StiChartSeriesType.ClusteredColumn,
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// Gantt start values use the plain column reference with no aggregate, unlike
            /// GetValue, and the series type is fixed to Gantt.
            /// </summary>
            internal static StiValueChartMeter GetGanttStartValue(IStiAppDataCell cell)
            {
                return new StiValueChartMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell),
                    SeriesType = StiChartSeriesType.Gantt
                };
            }

            /// <summary>
            /// Pairs with GetGanttStartValue. This meter is also unaggregated, but no series type
            /// is set on the end meter.
            /// </summary>
            internal static StiEndValueChartMeter GetGanttEndValue(IStiAppDataCell cell)
            {
                return new StiEndValueChartMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// Cell-based overloads set no Key. They fill only Expression and Label and leave every
            /// other property at what the meter's constructor sets.
            /// </summary>
            internal static StiEndValueChartMeter GetEndValue(IStiAppDataCell cell)
            {
                return new StiEndValueChartMeter
                {
                    Expression = ToTotalExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// Aggregates the cell like GetEndValue(IStiAppDataCell): Sum for numeric data columns,
            /// Count for other data columns, and the bare name for other cells.
            /// </summary>
            internal static StiCloseValueChartMeter GetCloseValue(IStiAppDataCell cell)
            {
                return new StiCloseValueChartMeter
                {
                    Expression = ToTotalExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// Same aggregation as the other cell-based value meters, for the low value.
            /// </summary>
            internal static StiLowValueChartMeter GetLowValue(IStiAppDataCell cell)
            {
                return new StiLowValueChartMeter
                {
                    Expression = ToTotalExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// Same aggregation as the other cell-based value meters, for the high value.
            /// </summary>
            internal static StiHighValueChartMeter GetHighValue(IStiAppDataCell cell)
            {
                return new StiHighValueChartMeter
                {
                    Expression = ToTotalExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// Weight meters are treated as values: an existing one is reused, and any other meter
            /// is rebuilt with a total expression.
            /// </summary>
            internal static StiWeightChartMeter GetWeight(StiMeter meter)
            {
                if (meter is StiWeightChartMeter) return meter as StiWeightChartMeter;

                return new StiWeightChartMeter
                {
                    Key = meter.Key,
                    Expression = ToTotalExpression(meter),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// A weight built from a cell gets the same Sum-or-Count total as a value built from a
            /// cell.
            /// </summary>
            internal static StiWeightChartMeter GetWeight(IStiAppDataCell cell)
            {
                return new StiWeightChartMeter
                {
                    Expression = ToTotalExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// Reuses an existing StiArgumentChartMeter, and otherwise passes the expression
            /// through RemoveFunction, so an argument taken from a value meter no longer carries
            /// that value's aggregate. Key and Label are carried over.
            /// </summary>
            internal static StiArgumentChartMeter GetArgument(StiMeter meter)
            {
                if (meter is StiArgumentChartMeter) return meter as StiArgumentChartMeter;

                return new StiArgumentChartMeter
                {
                    Key = meter.Key,
                    Expression = StiExpressionHelper.RemoveFunction(meter.Expression),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// Argument meters built from a cell take the bare column reference, so nothing has to
            /// be removed.
            /// </summary>
            internal static StiArgumentChartMeter GetArgument(IStiAppDataCell cell)
            {
                return new StiArgumentChartMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// Produces exactly the same argument meter as GetArgument(IStiAppDataCell).
            /// </summary>
            internal static StiArgumentChartMeter GetX(IStiAppDataCell cell)
            {
                return new StiArgumentChartMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// Identical to GetArgument(StiMeter), including returning an existing
            /// StiArgumentChartMeter itself.
            /// </summary>
            internal static StiArgumentChartMeter GetX(StiMeter meter)
            {
                if (meter is StiArgumentChartMeter) return meter as StiArgumentChartMeter;

                return new StiArgumentChartMeter
                {
                    Key = meter.Key,
                    Expression = StiExpressionHelper.RemoveFunction(meter.Expression),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// Unlike GetValue(cell, element), the Y value here is the bare column reference, with
            /// no aggregate and no series type.
            /// </summary>
            internal static StiValueChartMeter GetY(IStiAppDataCell cell)
            {
                return new StiValueChartMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// An existing StiValueChartMeter is returned untouched, with any aggregate it has.
            /// Only meters of other types have their function removed.
            /// </summary>
            internal static StiValueChartMeter GetY(StiMeter meter)
            {
                if (meter is StiValueChartMeter) return meter as StiValueChartMeter;

                return new StiValueChartMeter
                {
                    Key = meter.Key,
                    Expression = StiExpressionHelper.RemoveFunction(meter.Expression),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// X values built from a cell use the plain reference with no aggregate.
            /// </summary>
            internal static StiXChartMeter GetXValue(IStiAppDataCell cell)
            {
                return new StiXChartMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// Reuses an existing StiXChartMeter. Any other meter keeps Key and Label and has its
            /// expression passed through RemoveFunction.
            /// </summary>
            internal static StiXChartMeter GetXValue(StiMeter meter)
            {
                if (meter is StiXChartMeter) return meter as StiXChartMeter;

                return new StiXChartMeter
                {
                    Key = meter.Key,
                    Expression = StiExpressionHelper.RemoveFunction(meter.Expression),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// Y values built from a cell use the plain reference with no aggregate.
            /// </summary>
            internal static StiYChartMeter GetYValue(IStiAppDataCell cell)
            {
                return new StiYChartMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// Reuses an existing StiYChartMeter. Any other meter keeps Key and Label and has its
            /// expression passed through RemoveFunction.
            /// </summary>
            internal static StiYChartMeter GetYValue(StiMeter meter)
            {
                if (meter is StiYChartMeter) return meter as StiYChartMeter;

                return new StiYChartMeter
                {
                    Key = meter.Key,
                    Expression = StiExpressionHelper.RemoveFunction(meter.Expression),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// Series meters group rows, so an expression taken over from another meter is passed
            /// through RemoveFunction. An existing series meter is returned as is.
            /// </summary>
            internal static StiSeriesChartMeter GetSeries(StiMeter meter)
            {
                if (meter is StiSeriesChartMeter) return meter as StiSeriesChartMeter;

                return new StiSeriesChartMeter
                {
                    Key = meter.Key,
                    Expression = StiExpressionHelper.RemoveFunction(meter.Expression),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// Sort-by meters follow the series rule: reuse, or rebuild with the function removed.
            /// </summary>
            internal static StiSortByChartMeter GetSortBy(StiMeter meter)
            {
                if (meter is StiSortByChartMeter) return meter as StiSortByChartMeter;

                return new StiSortByChartMeter
                {
                    Key = meter.Key,
                    Expression = StiExpressionHelper.RemoveFunction(meter.Expression),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// A series built from a cell uses the bare column reference.
            /// </summary>
            internal static StiSeriesChartMeter GetSeries(IStiAppDataCell cell)
            {
                return new StiSeriesChartMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// A sort-by meter built from a cell uses the bare column reference.
            /// </summary>
            internal static StiSortByChartMeter GetSortBy(IStiAppDataCell cell)
            {
                return new StiSortByChartMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// Indicator values are handled like arguments rather than like totals, so an
            /// expression taken over from another meter has its function removed.
            /// </summary>
            internal static StiIndicatorValueChartMeter GetIndicatorValue(StiMeter meter)
            {
                if (meter is StiIndicatorValueChartMeter) return meter as StiIndicatorValueChartMeter;

                return new StiIndicatorValueChartMeter
                {
                    Key = meter.Key,
                    Expression = StiExpressionHelper.RemoveFunction(meter.Expression),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// An indicator value built from a cell uses the bare column reference.
            /// </summary>
            internal static StiIndicatorValueChartMeter GetIndicatorValue(IStiAppDataCell cell)
            {
                return new StiIndicatorValueChartMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }
            #endregion
        }

        /// <summary>
        /// Combo-box meters copy the expression verbatim from meters and take the bare reference
        /// from cells. No aggregate is added or removed in either direction.
        /// </summary>
        internal static class ComboBox
        {
            #region Meters
            /// <summary>
            /// An existing name meter is returned itself, and any other meter is rebuilt with the
            /// same Key, Expression and Label.
            /// </summary>
            internal static StiNameComboBoxMeter GetName(StiMeter meter)
            {
                if (meter is StiNameComboBoxMeter) return meter as StiNameComboBoxMeter;

                return new StiNameComboBoxMeter
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label
                };
            }

            /// <summary>
            /// Name meters built from a cell get the bare column reference and the cell's alias.
            /// </summary>
            internal static StiNameComboBoxMeter GetName(IStiAppDataCell cell)
            {
                return new StiNameComboBoxMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// The key meter follows the same verbatim rule as the name meter.
            /// </summary>
            internal static StiKeyComboBoxMeter GetKey(StiMeter meter)
            {
                if (meter is StiKeyComboBoxMeter) return meter as StiKeyComboBoxMeter;

                return new StiKeyComboBoxMeter
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label
                };
            }

            /// <summary>
            /// Key meters built from a cell get the bare column reference and the cell's alias.
            /// </summary>
            internal static StiKeyComboBoxMeter GetKey(IStiAppDataCell cell)
            {
                return new StiKeyComboBoxMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }
            #endregion
        }

        /// <summary>
        /// Builds filter rules, each with a newly generated key and an EqualTo condition. The
        /// starting value is placed in both Value and Value2, so a user who switches to a two-value
        /// condition begins with a matching pair.
        /// </summary>
        internal static class DataFilter
        {
            #region Filter
            /// <summary>
            /// The starting value depends on the column type: the current date for date types, "0"
            /// for numeric types, and an empty string when the column or its type is null or of any
            /// other kind.
            /// </summary>
            internal static StiDataFilterRule GetFilter(StiDataColumn dataColumn)
            {
                var value = "";
                if (dataColumn?.Type != null)
                {
                    // Quoting each slash makes it a literal character instead of the culture's
                    // date separator, and the invariant culture fixes the calendar. The text is
                    // therefore two-digit month, two-digit day and four-digit year separated by
                    // slashes on any machine.
                    if (dataColumn.Type.IsDateType())
                        value = DateTime.Now.ToString("MM'/'dd'/'yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    else if (dataColumn.Type.IsNumericType())
                        value = "0";
                }
                // The path is the column reference built by ToExpression, with no aggregate.
                return new StiDataFilterRule
                {
                    Key = StiKeyHelper.GenerateKey(),
                    Condition = StiDataFilterCondition.EqualTo,
                    Path = ToExpression(dataColumn),
                    Value = value,
                    Value2 = value
                };
            }

            /// <summary>
            /// Works from a table column rather than a dictionary column. It resolves the data
            /// column named in the column's expression through the element's page, and the rule's
            /// path is that expression after RemoveFunction.
            /// </summary>
            internal static StiDataFilterRule GetFilter(StiTableColumn column, StiElement element)
            {
                // The page is converted with as, so a page of another type reaches the helper as
                // null.
                var dataColumn = StiDataExpressionHelper.GetDataColumnFromExpression(element.Page as Stimulsoft.Dashboard.Components.StiDashboard, column.Expression);
                string value = "";
                // A column that cannot be resolved, or that has no data type, leaves the starting
                // value empty, as in the overload above.
                if (dataColumn?.GetDataType() != null)
                {
                    if (dataColumn.GetDataType().IsDateType())
                        value = DateTime.Now.ToString("MM'/'dd'/'yyyy", System.Globalization.CultureInfo.InvariantCulture);
                    else if (dataColumn.GetDataType().IsNumericType())
                        value = "0";
                }
                // Apart from the path, the rule matches what the first overload builds: a new key,
                // EqualTo, and the same value in both slots.
                return new StiDataFilterRule
                {
                    Key = StiKeyHelper.GenerateKey(),
                    Condition = StiDataFilterCondition.EqualTo,
                    Path = StiExpressionHelper.RemoveFunction(column.Expression),
                    Value = value,
                    Value2 = value
                };
            }
            #endregion
        }

        /// <summary>
        /// Date-picker values keep an existing meter's expression as it is and take the bare
        /// reference from a cell.
        /// </summary>
        internal static class DatePicker
        {
            #region Meters
            /// <summary>
            /// Reuses an existing date-picker value meter, and otherwise copies Key, Expression and
            /// Label unchanged.
            /// </summary>
            internal static StiValueDatePickerMeter GetValue(StiMeter meter)
            {
                if (meter is StiValueDatePickerMeter) return meter as StiValueDatePickerMeter;

                return new StiValueDatePickerMeter
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label
                };
            }

            /// <summary>
            /// A date-picker value built from a cell gets the bare column reference and the cell's
            /// alias.
            /// </summary>
            internal static StiValueDatePickerMeter GetValue(IStiAppDataCell cell)
            {
                return new StiValueDatePickerMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }
            #endregion
        }

        /// <summary>
        /// Number-box values follow the same verbatim rule as date-picker values.
        /// </summary>
        internal static class NumberBox
        {
            #region Meters
            /// <summary>
            /// Reuses an existing number-box value meter, and otherwise copies Key, Expression and
            /// Label unchanged.
            /// </summary>
            internal static StiValueNumberBoxMeter GetValue(StiMeter meter)
            {
                if (meter is StiValueNumberBoxMeter) return meter as StiValueNumberBoxMeter;

                return new StiValueNumberBoxMeter
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label
                };
            }

            /// <summary>
            /// A number-box value built from a cell gets the bare column reference and the cell's
            /// alias.
            /// </summary>
            internal static StiValueNumberBoxMeter GetValue(IStiAppDataCell cell)
            {
                return new StiValueNumberBoxMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }
            #endregion
        }

        /// <summary>
        /// All three range-selector kinds, including Value, pass an existing meter's expression
        /// through RemoveFunction and take a cell's expression plain, so nothing built here carries
        /// a new aggregate.
        /// </summary>
        internal static class RangeSelector
        {
            #region Meters
            /// <summary>
            /// Reuses an existing range-selector argument, and otherwise keeps Key and Label and
            /// removes the function.
            /// </summary>
            internal static StiArgumentRangeSelectorMeter GetArgument(StiMeter meter)
            {
                if (meter is StiArgumentRangeSelectorMeter) return meter as StiArgumentRangeSelectorMeter;

                return new StiArgumentRangeSelectorMeter
                {
                    Key = meter.Key,
                    Expression = StiExpressionHelper.RemoveFunction(meter.Expression),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// A range-selector argument built from a cell gets the bare column reference.
            /// </summary>
            internal static StiArgumentRangeSelectorMeter GetArgument(IStiAppDataCell cell)
            {
                return new StiArgumentRangeSelectorMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// Unlike chart and gauge values, the range-selector value is not totalled: an existing
            /// meter's expression has its function removed.
            /// </summary>
            internal static StiValueRangeSelectorMeter GetValue(StiMeter meter)
            {
                if (meter is StiValueRangeSelectorMeter) return meter as StiValueRangeSelectorMeter;

                return new StiValueRangeSelectorMeter
                {
                    Key = meter.Key,
                    Expression = StiExpressionHelper.RemoveFunction(meter.Expression),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// A range-selector value built from a cell gets the bare column reference.
            /// </summary>
            internal static StiValueRangeSelectorMeter GetValue(IStiAppDataCell cell)
            {
                return new StiValueRangeSelectorMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// Reuses an existing range-selector series, and otherwise removes the function from
            /// the copied expression.
            /// </summary>
            internal static StiSeriesRangeSelectorMeter GetSeries(StiMeter meter)
            {
                if (meter is StiSeriesRangeSelectorMeter) return meter as StiSeriesRangeSelectorMeter;

                return new StiSeriesRangeSelectorMeter
                {
                    Key = meter.Key,
                    Expression = StiExpressionHelper.RemoveFunction(meter.Expression),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// A range-selector series built from a cell gets the bare column reference.
            /// </summary>
            internal static StiSeriesRangeSelectorMeter GetSeries(IStiAppDataCell cell)
            {
                return new StiSeriesRangeSelectorMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }
            #endregion
        }

        /// <summary>
        /// Gauge series are unaggregated, while gauge values and targets are totals. The cell-based
        /// value and target use the date-aware total, so a date column becomes First(...) instead
        /// of Count(...).
        /// </summary>
        internal static class Gauge
        {
            #region Meters
            /// <summary>
            /// Reuses an existing gauge series, and otherwise removes the function from the copied
            /// expression.
            /// </summary>
            internal static StiSeriesGaugeMeter GetSeries(StiMeter meter)
            {
                if (meter is StiSeriesGaugeMeter) return meter as StiSeriesGaugeMeter;

                return new StiSeriesGaugeMeter
                {
                    Key = meter.Key,
                    Expression = StiExpressionHelper.RemoveFunction(meter.Expression),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// A gauge series built from a cell gets the bare column reference.
            /// </summary>
            internal static StiSeriesGaugeMeter GetSeries(IStiAppDataCell cell)
            {
                return new StiSeriesGaugeMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// Value and target meters built from other meters keep an existing function or are
            /// wrapped in Count. The date-aware rule applies only to cells.
            /// </summary>
            internal static StiValueGaugeMeter GetValue(StiMeter meter)
            {
                if (meter is StiValueGaugeMeter) return meter as StiValueGaugeMeter;

                return new StiValueGaugeMeter
                {
                    Key = meter.Key,
                    Expression = ToTotalExpression(meter),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// The target follows the same reuse-or-total rule as the value.
            /// </summary>
            internal static StiTargetGaugeMeter GetTarget(StiMeter meter)
            {
                if (meter is StiTargetGaugeMeter) return meter as StiTargetGaugeMeter;

                return new StiTargetGaugeMeter
                {
                    Key = meter.Key,
                    Expression = ToTotalExpression(meter),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// Example: a numeric column gives Sum(...), a date column First(...), a text column
            /// Count(...), and a variable its bare name.
            /// </summary>
            internal static StiValueGaugeMeter GetValue(IStiAppDataCell cell)
            {
                return new StiValueGaugeMeter
                {
                    Expression = ToTotalDateTimeExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// The target uses the same date-aware total as the value, so both sides of a gauge
            /// aggregate the same way for the same column.
            /// </summary>
            internal static StiTargetGaugeMeter GetTarget(IStiAppDataCell cell)
            {
                return new StiTargetGaugeMeter
                {
                    Expression = ToTotalDateTimeExpression(cell),
                    Label = ToAlias(cell)
                };
            }
            #endregion
        }

        /// <summary>
        /// Indicator meters split like gauge meters, but the cell-based value and target use the
        /// plain ToTotalExpression. A date column therefore becomes Count(...) here, not
        /// First(...).
        /// </summary>
        internal static class Indicator
        {
            #region Meters
            /// <summary>
            /// Reuses an existing indicator series, and otherwise removes the function from the
            /// copied expression.
            /// </summary>
            internal static StiSeriesIndicatorMeter GetSeries(StiMeter meter)
            {
                if (meter is StiSeriesIndicatorMeter) return meter as StiSeriesIndicatorMeter;

                return new StiSeriesIndicatorMeter
                {
                    Key = meter.Key,
                    Expression = StiExpressionHelper.RemoveFunction(meter.Expression),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// An indicator series built from a cell gets the bare column reference.
            /// </summary>
            internal static StiSeriesIndicatorMeter GetSeries(IStiAppDataCell cell)
            {
                return new StiSeriesIndicatorMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// Reuses an existing indicator value, and otherwise keeps an existing function or
            /// wraps the expression in Count.
            /// </summary>
            internal static StiValueIndicatorMeter GetValue(StiMeter meter)
            {
                if (meter is StiValueIndicatorMeter) return meter as StiValueIndicatorMeter;

                return new StiValueIndicatorMeter
                {
                    Key = meter.Key,
                    Expression = ToTotalExpression(meter),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// An indicator value built from a cell is a total: Sum for numeric columns and Count
            /// for other data columns.
            /// </summary>
            internal static StiValueIndicatorMeter GetValue(IStiAppDataCell cell)
            {
                return new StiValueIndicatorMeter
                {
                    Expression = ToTotalExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// The target follows the same reuse-or-total rule as the value.
            /// </summary>
            internal static StiTargetIndicatorMeter GetTarget(StiMeter meter)
            {
                if (meter is StiTargetIndicatorMeter) return meter as StiTargetIndicatorMeter;

                return new StiTargetIndicatorMeter
                {
                    Key = meter.Key,
                    Expression = ToTotalExpression(meter),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// A target built from a cell is aggregated exactly like an indicator value built from
            /// a cell.
            /// </summary>
            internal static StiTargetIndicatorMeter GetTarget(IStiAppDataCell cell)
            {
                return new StiTargetIndicatorMeter
                {
                    Expression = ToTotalExpression(cell),
                    Label = ToAlias(cell)
                };
            }
            #endregion
        }

        /// <summary>
        /// List-box meters mirror the combo-box ones: expressions are copied verbatim or taken
        /// plain, with no aggregate changes.
        /// </summary>
        internal static class ListBox
        {
            #region Meters
            /// <summary>
            /// Reuses an existing list-box name meter, and otherwise copies Key, Expression and
            /// Label unchanged.
            /// </summary>
            internal static StiNameListBoxMeter GetName(StiMeter meter)
            {
                if (meter is StiNameListBoxMeter) return meter as StiNameListBoxMeter;

                return new StiNameListBoxMeter
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label
                };
            }

            /// <summary>
            /// A name built from a cell gets the bare column reference and the cell's alias.
            /// </summary>
            internal static StiNameListBoxMeter GetName(IStiAppDataCell cell)
            {
                return new StiNameListBoxMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// The key meter follows the same verbatim rule as the name meter.
            /// </summary>
            internal static StiKeyListBoxMeter GetKey(StiMeter meter)
            {
                if (meter is StiKeyListBoxMeter) return meter as StiKeyListBoxMeter;

                return new StiKeyListBoxMeter
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label
                };
            }

            /// <summary>
            /// A key built from a cell gets the bare column reference and the cell's alias.
            /// </summary>
            internal static StiKeyListBoxMeter GetKey(IStiAppDataCell cell)
            {
                return new StiKeyListBoxMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }
            #endregion
        }

        /// <summary>
        /// Online-map meters never touch functions. Existing meters are reused or rebuilt with the
        /// expression copied verbatim, and cells give the bare column reference, for coordinates,
        /// locations, GIS data and location values alike.
        /// </summary>
        internal static class OnlineMap
        {
            #region Meters
            /// <summary>
            /// Reuses an existing latitude meter, and otherwise copies Key, Expression and Label.
            /// </summary>
            internal static StiLatitudeMapMeter GetLatitude(StiMeter meter)
            {
                if (meter is StiLatitudeMapMeter) return meter as StiLatitudeMapMeter;

                return new StiLatitudeMapMeter
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label
                };
            }

            /// <summary>
            /// Reuses an existing longitude meter, and otherwise copies Key, Expression and Label.
            /// </summary>
            internal static StiLongitudeMapMeter GetLongitude(StiMeter meter)
            {
                if (meter is StiLongitudeMapMeter) return meter as StiLongitudeMapMeter;

                return new StiLongitudeMapMeter
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label
                };
            }

            /// <summary>
            /// Reuses an existing location meter, and otherwise copies Key, Expression and Label.
            /// </summary>
            internal static StiLocationMapMeter GetLocation(StiMeter meter)
            {
                if (meter is StiLocationMapMeter) return meter as StiLocationMapMeter;

                return new StiLocationMapMeter
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label
                };
            }

            /// <summary>
            /// Reuses an existing GIS meter, and otherwise copies Key, Expression and Label.
            /// </summary>
            internal static StiGisMapMeter GetGis(StiMeter meter)
            {
                if (meter is StiGisMapMeter) return meter as StiGisMapMeter;

                return new StiGisMapMeter
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label
                };
            }

            /// <summary>
            /// The GIS colour meter follows the same verbatim copy rule.
            /// </summary>
            internal static StiGisMapColorMeter GetGisColor(StiMeter meter)
            {
                if (meter is StiGisMapColorMeter) return meter as StiGisMapColorMeter;

                return new StiGisMapColorMeter
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label
                };
            }

            /// <summary>
            /// The GIS line-size meter follows the same verbatim copy rule.
            /// </summary>
            internal static StiGisMapLineSizeMeter GetGisLineSize(StiMeter meter)
            {
                if (meter is StiGisMapLineSizeMeter) return meter as StiGisMapLineSizeMeter;

                return new StiGisMapLineSizeMeter
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label
                };
            }

            /// <summary>
            /// The GIS description meter follows the same verbatim copy rule.
            /// </summary>
            internal static StiGisMapDescriptionMeter GetGisDescription(StiMeter meter)
            {
                if (meter is StiGisMapDescriptionMeter) return meter as StiGisMapDescriptionMeter;

                return new StiGisMapDescriptionMeter
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label
                };
            }

            /// <summary>
            /// Location values are copied verbatim, so an expression without an aggregate stays
            /// without one, unlike region-map values.
            /// </summary>
            internal static StiLocationValueMapMeter GetLocationValue(StiMeter meter)
            {
                if (meter is StiLocationValueMapMeter) return meter as StiLocationValueMapMeter;

                return new StiLocationValueMapMeter
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label
                };
            }

            /// <summary>
            /// The location colour meter follows the same verbatim copy rule.
            /// </summary>
            internal static StiLocationColorMapMeter GetLocationColorMeter(StiMeter meter)
            {
                if (meter is StiLocationColorMapMeter) return meter as StiLocationColorMapMeter;

                return new StiLocationColorMapMeter
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label
                };
            }

            /// <summary>
            /// The location argument meter follows the same verbatim copy rule.
            /// </summary>
            internal static StiLocationArgumentMapMeter GetLocationArgument(StiMeter meter)
            {
                if (meter is StiLocationArgumentMapMeter) return meter as StiLocationArgumentMapMeter;

                return new StiLocationArgumentMapMeter
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label
                };
            }

            /// <summary>
            /// Cell-based map meters from here on fill only Expression, with the bare reference,
            /// and Label.
            /// </summary>
            internal static StiLatitudeMapMeter GetLatitude(IStiAppDataCell cell)
            {
                return new StiLatitudeMapMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// A longitude built from a cell gets the bare column reference and the cell's alias.
            /// </summary>
            internal static StiLongitudeMapMeter GetLongitude(IStiAppDataCell cell)
            {
                return new StiLongitudeMapMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// A location built from a cell gets the bare column reference and the cell's alias.
            /// </summary>
            internal static StiLocationMapMeter GetLocation(IStiAppDataCell cell)
            {
                return new StiLocationMapMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// A GIS meter built from a cell gets the bare column reference and the cell's alias.
            /// </summary>
            internal static StiGisMapMeter GetGis(IStiAppDataCell cell)
            {
                return new StiGisMapMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// A GIS colour built from a cell gets the bare column reference and the cell's alias.
            /// </summary>
            internal static StiGisMapColorMeter GetGisColor(IStiAppDataCell cell)
            {
                return new StiGisMapColorMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// A GIS line size built from a cell gets the bare column reference and the cell's
            /// alias.
            /// </summary>
            internal static StiGisMapLineSizeMeter GetGisLineSize(IStiAppDataCell cell)
            {
                return new StiGisMapLineSizeMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// A GIS description built from a cell gets the bare column reference and the cell's
            /// alias.
            /// </summary>
            internal static StiGisMapDescriptionMeter GetGisDescription(IStiAppDataCell cell)
            {
                return new StiGisMapDescriptionMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// A location value built from a cell is not totalled, unlike
            /// RegionMap.GetValue(IStiAppDataCell).
            /// </summary>
            internal static StiLocationValueMapMeter GetLocationValue(IStiAppDataCell cell)
            {
                return new StiLocationValueMapMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// A location colour built from a cell gets the bare column reference and the cell's
            /// alias.
            /// </summary>
            internal static StiLocationColorMapMeter GetLocationColorMeter(IStiAppDataCell cell)
            {
                return new StiLocationColorMapMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// A location argument built from a cell gets the bare column reference and the cell's
            /// alias.
            /// </summary>
            internal static StiLocationArgumentMapMeter GetLocationArgument(IStiAppDataCell cell)
            {
                return new StiLocationArgumentMapMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }
            #endregion
        }

        /// <summary>
        /// Pivot conversions move meters between the column, row and summary areas. The Get helpers
        /// further down read each pivot-specific setting from whichever pivot type the source is,
        /// and fall back to fixed defaults, so a row moved to columns keeps its format, top-N,
        /// totals, sort direction and expand expression.
        /// </summary>
        internal static class Pivot
        {
            #region Meters
            /// <summary>
            /// A new pivot column copies Key, Expression and Label unchanged and takes its other
            /// settings from the helpers. Alignment and size come from the meter's IStiHorAlignment
            /// and IStiTableColumnSize interfaces and default to right alignment and a new
            /// StiTableColumnSize. Because an existing StiPivotColumn returns early, the helpers
            /// matter when a row or summary is converted.
            /// </summary>
            internal static StiPivotColumn GetColumn(StiMeter meter)
            {
                if (meter is StiPivotColumn) return meter as StiPivotColumn;

                return new StiPivotColumn
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label,
                    TextFormat = GetFormat(meter),
                    TopN = GetTopN(meter),
                    HorAlignment = (meter as IStiHorAlignment)?.HorAlignment ?? StiHorAlignment.Right,
                    Size = (meter as IStiTableColumnSize)?.Size ?? new StiTableColumnSize(),
                    TotalLabel = GetTotalLabel(meter),
                    ShowTotal = GetShowTotal(meter),
                    SortDirection = GetSortDirection(meter),
                    ExpandExpression = GetExpandExpression(meter),
                };
            }

            /// <summary>
            /// Mirror of GetColumn for the row area. A column converted to a row keeps the same
            /// settings, with the same right-alignment and new-size defaults.
            /// </summary>
            internal static StiPivotRow GetRow(StiMeter meter)
            {
                if (meter is StiPivotRow) return meter as StiPivotRow;

                return new StiPivotRow
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label,
                    TextFormat = GetFormat(meter),
                    TopN = GetTopN(meter),
                    HorAlignment = (meter as IStiHorAlignment)?.HorAlignment ?? StiHorAlignment.Right,
                    Size = (meter as IStiTableColumnSize)?.Size ?? new StiTableColumnSize(),
                    TotalLabel = GetTotalLabel(meter),
                    ShowTotal = GetShowTotal(meter),
                    SortDirection = GetSortDirection(meter),
                    ExpandExpression = GetExpandExpression(meter),
                };
            }

            /// <summary>
            /// Matches on interfaces, so any meter implementing IStiPivotRow or IStiPivotColumn
            /// supplies its own flag. A meter that implements neither, such as a summary, defaults
            /// to showing totals.
            /// </summary>
            internal static Boolean GetShowTotal(StiMeter meter)
            {
                if (meter is IStiPivotRow) return (meter as IStiPivotRow).ShowTotal;
                if (meter is IStiPivotColumn) return (meter as IStiPivotColumn).ShowTotal;
                return true;
            }

            /// <summary>
            /// Unlike GetShowTotal, this matches the concrete row and column classes. Anything else
            /// defaults to ascending order.
            /// </summary>
            internal static StiSortDirection GetSortDirection(StiMeter meter)
            {
                if (meter is StiPivotRow) return (meter as StiPivotRow).SortDirection;
                if (meter is StiPivotColumn) return (meter as StiPivotColumn).SortDirection;
                return StiSortDirection.Asc;
            }

            /// <summary>
            /// Matches the concrete row and column classes. Any other source gets an empty string,
            /// not null.
            /// </summary>
            internal static String GetExpandExpression(StiMeter meter)
            {
                if (meter is StiPivotRow) return (meter as StiPivotRow).ExpandExpression;
                if (meter is StiPivotColumn) return (meter as StiPivotColumn).ExpandExpression;
                return "";
            }

            /// <summary>
            /// Matches the interfaces, as GetShowTotal does. Any other source gets an empty string.
            /// </summary>
            internal static String GetTotalLabel(StiMeter meter)
            {
                if (meter is IStiPivotRow) return (meter as IStiPivotRow).TotalLabel;
                if (meter is IStiPivotColumn) return (meter as IStiPivotColumn).TotalLabel;
                return "";
            }

            /// <summary>
            /// Summaries aggregate like chart values: an existing function is kept, and otherwise
            /// the expression is wrapped in Count. The text format comes from GetFormat, so a
            /// column or row moved into the summary area keeps its format.
            /// </summary>
            internal static StiPivotSummary GetSummary(StiMeter meter)
            {
                if (meter is StiPivotSummary) return meter as StiPivotSummary;

                return new StiPivotSummary
                {
                    Key = meter.Key,
                    Expression = ToTotalExpression(meter),
                    Label = meter.Label,
                    TextFormat = GetFormat(meter)
                };
            }

            /// <summary>
            /// Same as the overload above, except that a numeric column without a function becomes
            /// Sum(...) instead of Count(...).
            /// </summary>
            internal static StiPivotSummary GetSummary(StiMeter meter, IStiDashboard dashboard)
            {
                if (meter is StiPivotSummary) return meter as StiPivotSummary;

                return new StiPivotSummary
                {
                    Key = meter.Key,
                    Expression = ToTotalExpression(meter, dashboard),
                    Label = meter.Label,
                    TextFormat = GetFormat(meter)
                };
            }

            /// <summary>
            /// Cell-based pivot columns and rows get only Expression and Label. Format, top-N,
            /// totals and sorting stay at whatever the constructor sets.
            /// </summary>
            internal static StiPivotColumn GetColumn(IStiAppDataCell cell)
            {
                return new StiPivotColumn
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// A row built from a cell gets the bare column reference and the cell's alias.
            /// </summary>
            internal static StiPivotRow GetRow(IStiAppDataCell cell)
            {
                return new StiPivotRow
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// A summary built from a cell is a total: Sum for numeric data columns and Count for
            /// other data columns.
            /// </summary>
            internal static StiPivotSummary GetSummary(IStiAppDataCell cell)
            {
                return new StiPivotSummary
                {
                    Expression = ToTotalExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// The first match wins, in the order column, row, summary. For any other meter the
            /// result is a new StiGeneralFormatService, a separate instance on each call.
            /// </summary>
            internal static StiFormatService GetFormat(StiMeter meter)
            {
                if (meter is StiPivotColumn) return (meter as StiPivotColumn).TextFormat;
                if (meter is StiPivotRow) return (meter as StiPivotRow).TextFormat;
                if (meter is StiPivotSummary) return (meter as StiPivotSummary).TextFormat;
                return new StiGeneralFormatService();
            }

            /// <summary>
            /// Only columns and rows supply a top-N setting. Summaries and other meters get a new
            /// StiDataTopN on each call.
            /// </summary>
            internal static StiDataTopN GetTopN(StiMeter meter)
            {
                if (meter is StiPivotColumn) return (meter as StiPivotColumn).TopN;
                if (meter is StiPivotRow) return (meter as StiPivotRow).TopN;
                return new StiDataTopN();
            }
            #endregion
        }
    
        /// <summary>
        /// Progress meters follow the indicator pattern: series unaggregated, and value and target
        /// as totals that are not date-aware.
        /// </summary>
        internal static class Progress
        {
            #region Meters
            /// <summary>
            /// Reuses an existing progress series, and otherwise removes the function from the
            /// copied expression.
            /// </summary>
            internal static StiSeriesProgressMeter GetSeries(StiMeter meter)
            {
                if (meter is StiSeriesProgressMeter) return meter as StiSeriesProgressMeter;

                return new StiSeriesProgressMeter
                {
                    Key = meter.Key,
                    Expression = StiExpressionHelper.RemoveFunction(meter.Expression),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// A progress series built from a cell gets the bare column reference.
            /// </summary>
            internal static StiSeriesProgressMeter GetSeries(IStiAppDataCell cell)
            {
                return new StiSeriesProgressMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// Reuses an existing progress value, and otherwise keeps an existing function or wraps
            /// the expression in Count.
            /// </summary>
            internal static StiValueProgressMeter GetValue(StiMeter meter)
            {
                if (meter is StiValueProgressMeter) return meter as StiValueProgressMeter;

                return new StiValueProgressMeter
                {
                    Key = meter.Key,
                    Expression = ToTotalExpression(meter),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// A progress value built from a cell gets Sum for numeric data columns and Count for
            /// other data columns.
            /// </summary>
            internal static StiValueProgressMeter GetValue(IStiAppDataCell cell)
            {
                return new StiValueProgressMeter
                {
                    Expression = ToTotalExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// The target follows the same reuse-or-total rule as the value.
            /// </summary>
            internal static StiTargetProgressMeter GetTarget(StiMeter meter)
            {
                if (meter is StiTargetProgressMeter) return meter as StiTargetProgressMeter;

                return new StiTargetProgressMeter
                {
                    Key = meter.Key,
                    Expression = ToTotalExpression(meter),
                    Label = meter.Label
                };
            }

            /// <summary>
            /// A target built from a cell is aggregated exactly like a progress value built from a
            /// cell.
            /// </summary>
            internal static StiTargetProgressMeter GetTarget(IStiAppDataCell cell)
            {
                return new StiTargetProgressMeter
                {
                    Expression = ToTotalExpression(cell),
                    Label = ToAlias(cell)
                };
            }
            #endregion
        }
    
        /// <summary>
        /// Region-map key, name, group and colour meters are copied verbatim. The value meter is
        /// the exception: it is cloned through JSON and given a type-based default function.
        /// </summary>
        internal static class RegionMap
        {
            #region Meters
            /// <summary>
            /// Reuses an existing key meter, and otherwise copies Key, Expression and Label.
            /// </summary>
            internal static StiKeyMapMeter GetKey(StiMeter meter)
            {
                if (meter is StiKeyMapMeter) return meter as StiKeyMapMeter;

                return new StiKeyMapMeter
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label
                };
            }

            /// <summary>
            /// Reuses an existing name meter, and otherwise copies Key, Expression and Label.
            /// </summary>
            internal static StiNameMapMeter GetName(StiMeter meter)
            {
                if (meter is StiNameMapMeter) return meter as StiNameMapMeter;

                return new StiNameMapMeter
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label
                };
            }

            /// <summary>
            /// Reuses an existing group meter, and otherwise copies Key, Expression and Label.
            /// </summary>
            internal static StiGroupMapMeter GetGroup(StiMeter meter)
            {
                if (meter is StiGroupMapMeter) return meter as StiGroupMapMeter;

                return new StiGroupMapMeter
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label
                };
            }

            /// <summary>
            /// Always builds a new meter, even from an existing StiValueMapMeter, by saving the
            /// source in Report mode and loading that JSON into the clone. The expression is then
            /// run through SwitchToDefaultFunction whether or not it already has a function. A
            /// numeric column gets "Sum", a time column "SumTime", a date column "AvgDate" and
            /// anything else "Count".
            /// </summary>
            internal static StiValueMapMeter GetValue(StiMeter meter, IStiDashboard dashboard)
            {
                var clone = new StiValueMapMeter();
                clone.LoadFromJsonObject(meter.SaveToJsonObject(StiJsonSaveMode.Report));
                // The switch reads clone.Expression, so it has to come after the load that fills
                // it.
                clone.Expression = SwitchToDefaultFunction(dashboard, clone.Expression);
                return clone;
            }

            /// <summary>
            /// Reuses an existing colour meter, and otherwise copies Key, Expression and Label.
            /// </summary>
            internal static StiColorMapMeter GetColor(StiMeter meter)
            {
                if (meter is StiColorMapMeter) return meter as StiColorMapMeter;

                return new StiColorMapMeter
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label
                };
            }

            /// <summary>
            /// A key built from a cell gets the bare column reference and the cell's alias.
            /// </summary>
            internal static StiKeyMapMeter GetKey(IStiAppDataCell cell)
            {
                return new StiKeyMapMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// A name built from a cell gets the bare column reference and the cell's alias.
            /// </summary>
            internal static StiNameMapMeter GetName(IStiAppDataCell cell)
            {
                return new StiNameMapMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// A value built from a cell is totalled with Sum or Count by the column type. Unlike
            /// the meter overload, it never yields SumTime or AvgDate.
            /// </summary>
            internal static StiValueMapMeter GetValue(IStiAppDataCell cell)
            {
                return new StiValueMapMeter
                {
                    Expression = ToTotalExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// A group built from a cell gets the bare column reference and the cell's alias.
            /// </summary>
            internal static StiGroupMapMeter GetGroup(IStiAppDataCell cell)
            {
                return new StiGroupMapMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// A colour built from a cell gets the bare column reference and the cell's alias.
            /// </summary>
            internal static StiColorMapMeter GetColor(IStiAppDataCell cell)
            {
                return new StiColorMapMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }
            #endregion
        }
    
        /// <summary>
        /// Table columns change kind by copying all serialised properties into a new column of the
        /// target class. The expression is then adjusted so that dimension and sparklines columns
        /// hold no measure function and measure-style columns hold one.
        /// </summary>
        internal static class Table
        {
            #region Columns
            /// <summary>
            /// Reuses a meter that is already a StiTableColumn. Otherwise the result is a measure
            /// column when the meter implements IStiMeasureMeter and a dimension column when it
            /// does not. The source's Report-mode JSON is then loaded into the result, and the
            /// expression is left exactly as serialised.
            /// </summary>
            internal static StiTableColumn GetColumn(StiMeter meter)
            {
                // The as-casts to StiTableColumn give both branches of the conditional one common
                // type, which the ?? operator needs.
                var column = meter as StiTableColumn ?? (meter is IStiMeasureMeter ?
                    new StiMeasureColumn() as StiTableColumn :
                    new StiDimensionColumn() as StiTableColumn);

                column.LoadFromJsonObject(meter.SaveToJsonObject(StiJsonSaveMode.Report));
                return column;
            }

            /// <summary>
            /// Always returns a new column. If Funcs.IsMeasureFunction recognises the expression,
            /// it goes through RemoveFunction, and otherwise it stays as loaded.
            /// </summary>
            internal static StiDimensionColumn GetDimension(StiTableColumn tableColumn)
            {
                var column = new StiDimensionColumn();
                column.LoadFromJsonObject(tableColumn.SaveToJsonObject(StiJsonSaveMode.Report));

                if (Funcs.IsMeasureFunction(column.Expression))
                    column.Expression = StiExpressionHelper.RemoveFunction(column.Expression);

                return column;
            }

            /// <summary>
            /// The text format and horizontal alignment come from helpers keyed on the cell, and
            /// the expression is the bare reference.
            /// </summary>
            internal static StiDimensionColumn GetDimension(IStiAppDataCell cell)
            {
                return new StiDimensionColumn
                {
                    TextFormat = StiTextFormatHelper.GetDefaultFormatForColumn(cell),
                    Expression = ToExpression(cell),
                    HorAlignment = StiTableAlignmentHelper.GetHorAlign(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// Only dimension and sparklines sources get a default function, because those are the
            /// kinds whose expressions GetDimension and GetSparklines strip. A source that is
            /// already measure-style keeps its function.
            /// </summary>
            internal static StiMeasureColumn GetMeasure(StiTableColumn tableColumn, IStiDashboard dashboard)
            {
                var column = new StiMeasureColumn();
                column.LoadFromJsonObject(tableColumn.SaveToJsonObject(StiJsonSaveMode.Report));

                if (tableColumn is StiDimensionColumn || tableColumn is StiSparklinesColumn)
                    column.Expression = SwitchToDefaultFunction(dashboard, column.Expression);

                return column;
            }

            /// <summary>
            /// A measure built from a cell uses the Sum-or-Count total, with the cell's default
            /// format and alignment.
            /// </summary>
            internal static StiMeasureColumn GetMeasure(IStiAppDataCell cell)
            {
                return new StiMeasureColumn
                {
                    TextFormat = StiTextFormatHelper.GetDefaultFormatForColumn(cell),
                    Expression = ToTotalExpression(cell),
                    HorAlignment = StiTableAlignmentHelper.GetHorAlign(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// Data bars use a narrower choice than SwitchToDefaultFunction: numeric columns get
            /// "Sum" and every other column "First". A date or text column therefore shows its
            /// first value rather than an average or a count.
            /// </summary>
            internal static StiDataBarsColumn GetDataBars(StiTableColumn tableColumn, IStiDashboard dashboard)
            {
                var column = new StiDataBarsColumn();
                column.LoadFromJsonObject(tableColumn.SaveToJsonObject(StiJsonSaveMode.Report));

                if (tableColumn is StiDimensionColumn || tableColumn is StiSparklinesColumn)
                {
                    var function = StiDataExpressionHelper.IsNumericDataColumnInExpression(dashboard, column.Expression) ? "Sum" : "First";
                    column.Expression = StiExpressionHelper.ReplaceFunction(column.Expression, function);
                }

                return column;
            }

            /// <summary>
            /// The colour scale applies the same rule as GetMeasure: only dimension and sparklines
            /// sources get a default function.
            /// </summary>
            internal static StiColorScaleColumn GetColorScale(StiTableColumn tableColumn, IStiDashboard dashboard)
            {
                var column = new StiColorScaleColumn();
                column.LoadFromJsonObject(tableColumn.SaveToJsonObject(StiJsonSaveMode.Report));

                if (tableColumn is StiDimensionColumn || tableColumn is StiSparklinesColumn)
                    column.Expression = SwitchToDefaultFunction(dashboard, column.Expression);

                return column;
            }

            /// <summary>
            /// Sparklines take raw values, so a measure function is removed exactly as in
            /// GetDimension.
            /// </summary>
            internal static StiSparklinesColumn GetSparklines(StiTableColumn tableColumn)
            {
                var column = new StiSparklinesColumn();
                column.LoadFromJsonObject(tableColumn.SaveToJsonObject(StiJsonSaveMode.Report));

                if (Funcs.IsMeasureFunction(column.Expression))
                    column.Expression = StiExpressionHelper.RemoveFunction(column.Expression);

                return column;
            }

            /// <summary>
            /// A bubble column applies the same default-function rule as GetMeasure.
            /// </summary>
            internal static StiBubbleColumn GetBubble(StiTableColumn tableColumn, IStiDashboard dashboard)
            {
                var column = new StiBubbleColumn();
                column.LoadFromJsonObject(tableColumn.SaveToJsonObject(StiJsonSaveMode.Report));

                if (tableColumn is StiDimensionColumn || tableColumn is StiSparklinesColumn)
                    column.Expression = SwitchToDefaultFunction(dashboard, column.Expression);

                return column;
            }

            /// <summary>
            /// An indicator column applies the same default-function rule as GetMeasure.
            /// </summary>
            internal static StiIndicatorColumn GetIndicator(StiTableColumn tableColumn, IStiDashboard dashboard)
            {
                var column = new StiIndicatorColumn();
                column.LoadFromJsonObject(tableColumn.SaveToJsonObject(StiJsonSaveMode.Report));

                if (tableColumn is StiDimensionColumn || tableColumn is StiSparklinesColumn)
                    column.Expression = SwitchToDefaultFunction(dashboard, column.Expression);

                // This is set after loading, so the centred alignment replaces whatever alignment
                // came from the source column.
                column.HorAlignment = StiHorAlignment.Center;
                return column;
            }
            #endregion
        }
    
        /// <summary>
        /// Text elements take measure meters only. Both overloads produce a StiTextMeasureMeter.
        /// </summary>
        internal static class Text
        {
            #region Meters
            /// <summary>
            /// Always returns a new meter cloned through Report-mode JSON, even from an existing
            /// text meter, and leaves the expression exactly as loaded, with no function added or
            /// removed.
            /// </summary>
            internal static StiTextMeasureMeter GetMeter(StiMeter meter)
            {
                var textMeter = new StiTextMeasureMeter();
                textMeter.LoadFromJsonObject(meter.SaveToJsonObject(StiJsonSaveMode.Report));
                return textMeter;
            }

            /// <summary>
            /// A meter built from a cell is totalled: Sum for numeric data columns, Count for other
            /// data columns, and the bare name for other cells.
            /// </summary>
            internal static StiTextMeasureMeter GetMeter(IStiAppDataCell cell)
            {
                return new StiTextMeasureMeter
                {
                    Expression = ToTotalExpression(cell),
                    Label = ToAlias(cell)
                };
            }
            #endregion
        }
    
        /// <summary>
        /// Cards columns follow the Table rules one to one, using the cards column classes, so the
        /// same expression adjustments apply when a cards column changes kind.
        /// </summary>
        internal static class Cards
        {
            #region Columns
            /// <summary>
            /// Reuses a meter that is already a StiCardsColumn. Otherwise the result is a measure
            /// or dimension cards column chosen by IStiMeasureMeter, loaded from the source's
            /// Report-mode JSON with the expression unchanged.
            /// </summary>
            internal static StiCardsColumn GetColumn(StiMeter meter)
            {
                var column = meter as StiCardsColumn ?? (meter is IStiMeasureMeter ?
                    new StiMeasureCardsColumn() as StiCardsColumn :
                    new StiDimensionCardsColumn() as StiCardsColumn);

                column.LoadFromJsonObject(meter.SaveToJsonObject(StiJsonSaveMode.Report));
                return column;
            }

            /// <summary>
            /// A dimension built from a cell takes the cell's default format and alignment and the
            /// bare column reference.
            /// </summary>
            internal static StiDimensionCardsColumn GetDimension(IStiAppDataCell cell)
            {
                return new StiDimensionCardsColumn
                {
                    TextFormat = StiTextFormatHelper.GetDefaultFormatForColumn(cell),
                    Expression = ToExpression(cell),
                    HorAlignment = StiTableAlignmentHelper.GetHorAlign(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// Always returns a new column. A measure function recognised by
            /// Funcs.IsMeasureFunction is removed through RemoveFunction.
            /// </summary>
            internal static StiDimensionCardsColumn GetDimension(StiCardsColumn cardsColumn)
            {
                var column = new StiDimensionCardsColumn();
                column.LoadFromJsonObject(cardsColumn.SaveToJsonObject(StiJsonSaveMode.Report));

                if (Funcs.IsMeasureFunction(column.Expression))
                    column.Expression = StiExpressionHelper.RemoveFunction(column.Expression);

                return column;
            }

            /// <summary>
            /// Only dimension and sparklines cards sources get a default function. Other sources
            /// keep their expression as loaded.
            /// </summary>
            internal static StiMeasureCardsColumn GetMeasure(StiCardsColumn cardsColumn, IStiDashboard dashboard)
            {
                var column = new StiMeasureCardsColumn();
                column.LoadFromJsonObject(cardsColumn.SaveToJsonObject(StiJsonSaveMode.Report));

                if (cardsColumn is StiDimensionCardsColumn || cardsColumn is StiSparklinesCardsColumn)
                    column.Expression = SwitchToDefaultFunction(dashboard, column.Expression);

                return column;
            }

            /// <summary>
            /// A measure built from a cell uses the Sum-or-Count total, with the cell's default
            /// format and alignment.
            /// </summary>
            internal static StiMeasureCardsColumn GetMeasure(IStiAppDataCell cell)
            {
                return new StiMeasureCardsColumn
                {
                    TextFormat = StiTextFormatHelper.GetDefaultFormatForColumn(cell),
                    Expression = ToTotalExpression(cell),
                    HorAlignment = StiTableAlignmentHelper.GetHorAlign(cell),
                    Label = ToAlias(cell)
                };
            }

            /// <summary>
            /// Same choice as Table.GetDataBars: "Sum" for a numeric column and "First" otherwise,
            /// applied only to dimension or sparklines sources.
            /// </summary>
            internal static StiDataBarsCardsColumn GetDataBars(StiCardsColumn cardsColumn, IStiDashboard dashboard)
            {
                var column = new StiDataBarsCardsColumn();
                column.LoadFromJsonObject(cardsColumn.SaveToJsonObject(StiJsonSaveMode.Report));

                if (cardsColumn is StiDimensionCardsColumn || cardsColumn is StiSparklinesCardsColumn)
                {
                    var function = StiDataExpressionHelper.IsNumericDataColumnInExpression(dashboard, column.Expression) ? "Sum" : "First";
                    column.Expression = StiExpressionHelper.ReplaceFunction(column.Expression, function);
                }

                return column;
            }

            /// <summary>
            /// A colour scale applies the same default-function rule as GetMeasure.
            /// </summary>
            internal static StiColorScaleCardsColumn GetColorScale(StiCardsColumn cardsColumn, IStiDashboard dashboard)
            {
                var column = new StiColorScaleCardsColumn();
                column.LoadFromJsonObject(cardsColumn.SaveToJsonObject(StiJsonSaveMode.Report));

                if (cardsColumn is StiDimensionCardsColumn || cardsColumn is StiSparklinesCardsColumn)
                    column.Expression = SwitchToDefaultFunction(dashboard, column.Expression);

                return column;
            }

            /// <summary>
            /// Sparklines take raw values, so a measure function is removed, as for dimension cards
            /// columns.
            /// </summary>
            internal static StiSparklinesCardsColumn GetSparklines(StiCardsColumn cardsColumn)
            {
                var column = new StiSparklinesCardsColumn();
                column.LoadFromJsonObject(cardsColumn.SaveToJsonObject(StiJsonSaveMode.Report));

                if (Funcs.IsMeasureFunction(column.Expression))
                    column.Expression = StiExpressionHelper.RemoveFunction(column.Expression);

                return column;
            }

            /// <summary>
            /// A bubble column applies the same default-function rule as GetMeasure.
            /// </summary>
            internal static StiBubbleCardsColumn GetBubble(StiCardsColumn cardsColumn, IStiDashboard dashboard)
            {
                var column = new StiBubbleCardsColumn();
                column.LoadFromJsonObject(cardsColumn.SaveToJsonObject(StiJsonSaveMode.Report));

                if (cardsColumn is StiDimensionCardsColumn || cardsColumn is StiSparklinesCardsColumn)
                    column.Expression = SwitchToDefaultFunction(dashboard, column.Expression);

                return column;
            }

            /// <summary>
            /// An indicator column applies the same default-function rule as GetMeasure.
            /// </summary>
            internal static StiIndicatorCardsColumn GetIndicator(StiCardsColumn cardsColumn, IStiDashboard dashboard)
            {
                var column = new StiIndicatorCardsColumn();
                column.LoadFromJsonObject(cardsColumn.SaveToJsonObject(StiJsonSaveMode.Report));

                if (cardsColumn is StiDimensionCardsColumn || cardsColumn is StiSparklinesCardsColumn)
                    column.Expression = SwitchToDefaultFunction(dashboard, column.Expression);

                // This is set after loading, so the centred alignment replaces whatever alignment
                // came from the source cards column.
                column.HorAlignment = StiHorAlignment.Center;
                return column;
            }
            #endregion
        }
    
        /// <summary>
        /// Tree-view keys are copied verbatim from meters, or taken as the bare reference from
        /// cells.
        /// </summary>
        internal static class TreeView
        {
            #region Meters
            /// <summary>
            /// Reuses an existing tree-view key meter, and otherwise copies Key, Expression and
            /// Label.
            /// </summary>
            internal static StiKeyTreeViewMeter GetKey(StiMeter meter)
            {
                if (meter is StiKeyTreeViewMeter) return meter as StiKeyTreeViewMeter;

                return new StiKeyTreeViewMeter
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label
                };
            }

            /// <summary>
            /// A key built from a cell gets the bare column reference and the cell's alias.
            /// </summary>
            internal static StiKeyTreeViewMeter GetKey(IStiAppDataCell cell)
            {
                return new StiKeyTreeViewMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }
            #endregion
        }
    
        /// <summary>
        /// Tree-view-box keys follow the same verbatim rule as tree-view keys.
        /// </summary>
        internal static class TreeViewBox
        {
            #region Meters
            /// <summary>
            /// Reuses an existing tree-view-box key meter, and otherwise copies Key, Expression and
            /// Label.
            /// </summary>
            internal static StiKeyTreeViewBoxMeter GetKey(StiMeter meter)
            {
                if (meter is StiKeyTreeViewBoxMeter) return meter as StiKeyTreeViewBoxMeter;

                return new StiKeyTreeViewBoxMeter
                {
                    Key = meter.Key,
                    Expression = meter.Expression,
                    Label = meter.Label
                };
            }

            /// <summary>
            /// A key built from a cell gets the bare column reference and the cell's alias.
            /// </summary>
            internal static StiKeyTreeViewBoxMeter GetKey(IStiAppDataCell cell)
            {
                return new StiKeyTreeViewBoxMeter
                {
                    Expression = ToExpression(cell),
                    Label = ToAlias(cell)
                };
            }
            #endregion
        }
    }
}
