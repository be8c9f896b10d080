/*
 * Formats cell and summary values as text for dashboard components, using a shared set of default
 * format services built once in the static constructor. Each public formatting method switches to
 * the report's culture first, formats the value, falls back to value.ToString() if formatting
 * throws, and restores the saved culture in a finally block. FormatBasedOnColumnType picks a
 * default format from the runtime type of the value when the column has no format or only the
 * general one. GetDefaultFormatForColumn makes the same kind of choice from a column's data type
 * instead of from a value.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Meters;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Data.Functions;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dictionary;
using System;

namespace Stimulsoft.Dashboard.Helpers
{
    /// <summary>
    /// Provides static methods, properties and utility class methods for text format.
    /// </summary>
    public static class StiTextFormatHelper
    {
        /// <summary>
        /// Shared single instances used by every caller; changing a property on one changes
        /// formatting everywhere it is used.
        /// </summary>
        public static StiGeneralFormatService DefaultGeneralFormat { get; }

        public static StiCurrencyFormatService DefaultCurrencyFormat { get; }

        public static StiPercentageFormatService DefaultPercentageFormat { get; }

        private static StiNumberFormatService DefaultNumberFormat { get; }

        private static StiNumberFormatService DefaultIntegerFormat { get; }

        private static StiDateFormatService DefaultDateFormat { get; }

        private static StiBooleanFormatService DefaultBooleanFormat { get; }

        public static string FormatBasedOnColumnType(StiComponent component, StiTableColumn column, object value)
        {
            // Uses the format that is stored on the table column itself.
            return FormatBasedOnColumnType(component, column.TextFormat, column, value);
        }

        public static string FormatBasedOnColumnType(StiComponent component, StiFormatService formatService, IStiMeter column, object value)
        {
            // The culture is set before the try, so the finally can always restore it, including
            // on the early returns below.
            var savedCulture = StiCultureHelper.Set(component?.Report);  // Start a new culture for the number, dates and so on

            try
            {
                if (value == null) return string.Empty;
                if (column == null) return value.ToString();

                var parsedCulture = component?.Report?.GetParsedCulture();
                // Values that StiExtValueConverter accepts are converted by it and skip every
                // format service.
                if (StiExtValueConverter.IsEligable(value, parsedCulture))
                    return StiExtValueConverter.Convert(value, parsedCulture);

                if (formatService == null || formatService is StiGeneralFormatService)
                {
                    var type = value.GetType();
                    if (type != null)
                    {
                        if (type.IsDateType())
                            return DefaultDateFormat.Format(value);

                        // The money-name test runs before the integer and number branches, so a
                        // column labelled as money gets currency format even for whole numbers.
                        if (type.IsNumericType() || type.IsIntegerType())
                        {
                            if (StiMoneyNameHelper.IsMoneyName(column.Label))
                                return DefaultCurrencyFormat.Format(value);
                        }

                        // The integer check comes before the general numeric check, so
                        // whole-number types get the zero-decimal format.
                        if (type.IsIntegerType())
                            return DefaultIntegerFormat.Format(value);

                        if (type.IsNumericType())
                            return DefaultNumberFormat.Format(value);

                        if (type == typeof(bool))
                            return DefaultBooleanFormat.Format(value);
                    }
                }
                else if (formatService != null && formatService is StiTimeFormatService)
                {
                    if (value is TimeSpan)
                        return formatService.Format(value);
                    else if (value is decimal)
                    {
                        var v = (decimal)value;
                        var ts = TimeSpan.FromMilliseconds((double)v);
                        return formatService.Format(ts);
                    }
                    else if (value is string && decimal.TryParse(value as string, out var v))
                    {
                        var ts = TimeSpan.FromMilliseconds((double)v);
                        return formatService.Format(ts);
                    }
                }

                // Reached when the general branch found no matching type, or a time value was of
                // another kind; any exception here falls back to value.ToString() in the catch.
                return formatService.Format(value);
            }
            catch
            {
                return value.ToString();
            }
            finally
            {
                StiCultureHelper.Restore(savedCulture);
            }
        }

        /// <summary>
        /// Uses the given format as is, with no type-based defaults; a null format gives
        /// value.ToString().
        /// </summary>
        public static string Format(StiReport report, StiFormatService format, object value)
        {
            var savedCulture = StiCultureHelper.Set(report);  // Start a new culture for the number, dates and so on

            try
            {
                if (value == null) return string.Empty;
                if (format != null) return format.Format(value);
                return value.ToString();
            }
            catch
            {
                return value.ToString();
            }
            finally
            {
                StiCultureHelper.Restore(savedCulture);
            }
        }

        /// <summary>
        /// Always uses the shared percentage format, whatever the type of the value.
        /// </summary>
        public static string FormatAsPercentage(StiReport report, object value)
        {
            var savedCulture = StiCultureHelper.Set(report);  // Start a new culture for the number, dates and so on

            try
            {
                if (value == null) return string.Empty;

                return DefaultPercentageFormat.Format(value);
            }
            catch
            {
                return value.ToString();
            }
            finally
            {
                StiCultureHelper.Restore(savedCulture);
            }
        }

        public static string FormatAsPercentage(StiReport report, StiFormatService format, object value)
        {
            var savedCulture = StiCultureHelper.Set(report);  // Start a new culture for the number, dates and so on

            try
            {
                if (value == null) return string.Empty;

                // A missing or general format is replaced by the default percentage format; any
                // other format is used unchanged.
                if (format == null || format is StiGeneralFormatService)
                    return DefaultPercentageFormat.Format(value);

                return format.Format(value);
            }
            catch
            {
                return value.ToString();
            }
            finally
            {
                StiCultureHelper.Restore(savedCulture);
            }
        }

        /// <summary>
        /// The column's name in the data source is checked for a money name only when the cell is a
        /// StiDataColumn. The integer format is returned only when the type also passes
        /// IsNumericType. A null or unmatched type gives the general format.
        /// </summary>
        internal static StiFormatService GetDefaultFormatForColumn(IStiAppDataCell cell)
        {
            var type = StiMeterHelper.ToDataType(cell);
            if (type == null) return DefaultGeneralFormat;

            if (type.IsNumericType())
            {
                if (cell is StiDataColumn && StiMoneyNameHelper.IsMoneyName((cell as StiDataColumn).NameInSource))
                    return DefaultCurrencyFormat;

                if (type.IsIntegerType())
                    return DefaultIntegerFormat;

                return DefaultNumberFormat;
            }
            else if (type.IsDateType()) return DefaultDateFormat;
            else if (type == typeof(bool)) return DefaultBooleanFormat;
            return DefaultGeneralFormat;
        }

        static StiTextFormatHelper()
        {
            DefaultGeneralFormat = new StiGeneralFormatService();

            DefaultCurrencyFormat = new StiCurrencyFormatService();

            // The percentage format shows no decimals and uses pattern 1 for both signs. The State
            // flags mark which of these properties are set on purpose.
            var defaultPercentageFormat = new StiPercentageFormatService();
            defaultPercentageFormat.DecimalDigits = 0;
            defaultPercentageFormat.GroupSize = 100;
            defaultPercentageFormat.PositivePattern = 1;
            defaultPercentageFormat.NegativePattern = 1;
            defaultPercentageFormat.State = StiTextFormatState.DecimalDigits | StiTextFormatState.GroupSize | StiTextFormatState.PositivePattern | StiTextFormatState.NegativePattern;
            DefaultPercentageFormat = defaultPercentageFormat;

            DefaultNumberFormat = new StiNumberFormatService();

            // Integer values show no decimals, and UseLocalSetting is false so these settings are
            // used.
            DefaultIntegerFormat = new StiNumberFormatService
            {
                UseLocalSetting = false,
                DecimalDigits = 0,
            };

            DefaultDateFormat = new StiDateFormatService();

            DefaultBooleanFormat = new StiBooleanFormatService();
        }
    }
}
