/*
 * Converts a report dictionary's variables into publish-time parameter descriptions and classifies
 * parameter types as list, numeric or range. GetFrom copies each non-category variable's settings
 * into a new parameter marked for report usage, and the three static checks work only on the Type
 * passed in.
 */
namespace Stimulsoft.Report.Publish
{
    using Stimulsoft.Base;
    using Stimulsoft.Report;
    using System;
    using System.Collections.Generic;

    public class StiParametersHelper
    {
        /// <summary>
        /// Returns a new list in dictionary order, which is empty when the dictionary holds no
        /// variables or only categories.
        /// </summary>
        public static List<StiReportParameter> GetFrom(StiReport report)
        {
            List<StiReportParameter> list = new List<StiReportParameter>();
            foreach (Stimulsoft.Report.Dictionary.StiVariable variable in report.Dictionary.Variables)
            {
                // Category entries are skipped, so only real variables become parameters.
                if (!variable.IsCategory)
                {
                    StiReportParameter item = new StiReportParameter {
                        Type = variable.Type,
                        Name = variable.Name,
                        Description = variable.Description,
                        InitBy = variable.InitBy,
                        Value = variable.Value,
                        ValueObject = variable.ValueObject,
                        RequestFromUser = variable.RequestFromUser,
                        Usage = StiParameterUsageType.Report
                    };
                    list.Add(item);
                }
            }
            return list;
        }

        public static bool IsListType(Type type)
        {
            // Matches exact types only, so a subclass of one of these list types gives false.
            return (type == typeof(BoolList)) || (type == typeof(CharList)) || (type == typeof(DateTimeList)) || (type == typeof(TimeSpanList)) || (type == typeof(DecimalList)) || (type == typeof(FloatList)) || (type == typeof(DoubleList)) || (type == typeof(ByteList)) || (type == typeof(ShortList)) || (type == typeof(IntList)) || (type == typeof(LongList)) || (type == typeof(GuidList)) || (type == typeof(StringList));
        }

        public static bool IsNumericType(Type type)
        {
            // A null type gives TypeCode.Empty and so false, and an enum takes its underlying
            // integer code and counts as numeric. Char, Boolean and Nullable types fall through to
            // false.
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                case TypeCode.Decimal:
                case TypeCode.Double:
                case TypeCode.Single:
                    return true;
            }
            return false;
        }

        public static bool IsRangeType(Type type)
        {
            // This check also uses exact type equality.
            return (type == typeof(CharRange)) || (type == typeof(DateTimeRange)) || (type == typeof(TimeSpanRange)) || (type == typeof(DecimalRange)) || (type == typeof(FloatRange)) || (type == typeof(DoubleRange)) || (type == typeof(ByteRange)) || (type == typeof(ShortRange)) || (type == typeof(IntRange)) || (type == typeof(LongRange)) || (type == typeof(GuidRange)) || (type == typeof(StringRange));
        }
    }
}
