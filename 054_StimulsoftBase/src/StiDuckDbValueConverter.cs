/*
 * Converts DuckDB.NET time-only and date-only values to TimeSpan and DateTime by finding their
 * types by full name and using reflection. The first value of each kind stores its Type together
 * with the Ticks property or ToDateTime method in static fields. Later values then match by
 * comparing types. Null, DBNull and all other values are returned unchanged.
 */
using System;
using System.Data.Common;

namespace Stimulsoft.Base;

internal static class StiDuckDbValueConverter
{
    private const string TimeOnlyTypeName = "DuckDB.NET.Native.DuckDBTimeOnly";

    private const string DateOnlyTypeName = "DuckDB.NET.Native.DuckDBDateOnly";

    private static Type timeOnlyType;

    private static System.Reflection.PropertyInfo timeOnlyTicks;

    private static Type dateOnlyType;

    private static System.Reflection.MethodInfo dateOnlyToDateTime;

    internal static object Convert(object value)
    {
        if (value == null || value is DBNull)
        {
            return value;
        }

        var type = value.GetType();

        if (type == timeOnlyType)
        {
            return new TimeSpan((long)timeOnlyTicks.GetValue(value));
        }

        if (type == dateOnlyType)
        {
            return dateOnlyToDateTime.Invoke(value, null);
        }

        // Reached only until the cache is filled, after which the cheaper type comparisons above
        // return first.
        if (type.FullName == TimeOnlyTypeName)
        {
            timeOnlyTicks = type.GetProperty("Ticks");
            timeOnlyType = type;

            return new TimeSpan((long)timeOnlyTicks.GetValue(value));
        }

        if (type.FullName == DateOnlyTypeName)
        {
            dateOnlyToDateTime = type.GetMethod("ToDateTime");
            dateOnlyType = type;

            return dateOnlyToDateTime.Invoke(value, null);
        }

        return value;
    }
}
