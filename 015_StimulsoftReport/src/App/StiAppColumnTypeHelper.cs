/*
 * Maps each app database column type to a CLR type, a converted value, a default value and a
 * dictionary icon. Every method switches over the same seven column types: Int, Float, String,
 * DateTime, Boolean, Money and Binary. The methods share no state and need no call order.
 * ConvertToValue relies on GetDefaultValue as its fallback when a conversion helper throws.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.AppsDatabase;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report.Images;
using System;
using System.Drawing;

namespace Stimulsoft.Report.App
{
    public static class StiAppColumnTypeHelper
    {
        #region Methods

        /// <summary>
        /// Float maps to double and Money maps to decimal. Any enum value outside the seven cases
        /// throws NotSupportedException, with the value's name as the message.
        /// </summary>
        public static Type ConvertToType(this StiAppsColumnType type)
        {
            switch (type)
            {
                case StiAppsColumnType.Int:
                    return typeof(int);

                case StiAppsColumnType.Float:
                    return typeof(double);

                case StiAppsColumnType.String:
                    return typeof(string);

                case StiAppsColumnType.DateTime:
                    return typeof(DateTime);

                case StiAppsColumnType.Boolean:
                    return typeof(bool);

                case StiAppsColumnType.Money:
                    return typeof(decimal);

                case StiAppsColumnType.Binary:
                    return typeof(byte[]);
            }

            throw new NotSupportedException(type.ToString());
        }

        public static object ConvertToValue(object value, StiAppsColumnType type)
        {
            // Any exception raised by a TryTo helper is caught, so callers never see a conversion
            // failure. For example, if TryToInt throws for an Int column, the result is 0.
            try
            {
                switch (type)
                {
                    case StiAppsColumnType.Int:
                        return StiValueHelper.TryToInt(value);

                    case StiAppsColumnType.Float:
                        return StiValueHelper.TryToDouble(value);

                    case StiAppsColumnType.String:
                        return StiValueHelper.TryToString(value);

                    case StiAppsColumnType.DateTime:
                        return StiValueHelper.TryToDateTime(value);

                    case StiAppsColumnType.Boolean:
                        return StiValueHelper.TryToBool(value);

                    case StiAppsColumnType.Money:
                        return StiValueHelper.TryToDecimal(value);

                    case StiAppsColumnType.Binary:
                        return StiValueHelper.TryToByteArray(value);
                }
                // Types without a case are converted to string instead of throwing, unlike
                // ConvertToType.
                return StiValueHelper.TryToString(value);
            }
            catch
            {
                // The fallback depends only on the column type and not on the failed input.
                return GetDefaultValue(type);
            }
        }

        /// <summary>
        /// String, Binary and any type without a case fall through to null. The numeric and boolean
        /// defaults are boxed to the matching CLR type, so Float gives a double 0 and Money gives a
        /// decimal 0.
        /// </summary>
        private static object GetDefaultValue(StiAppsColumnType type)
        {
            switch (type)
            {
                case StiAppsColumnType.Int:
                    return 0;

                case StiAppsColumnType.Float:
                    return 0d;

                case StiAppsColumnType.DateTime:
                    // This is the current local time, so the default differs from call to call.
                    return DateTime.Now;

                case StiAppsColumnType.Boolean:
                    return false;

                case StiAppsColumnType.Money:
                    return decimal.Zero;
            }

            return null;
        }

        /// <summary>
        /// All seven known types yield null, so only an unknown enum value reaches the exception.
        /// </summary>
        public static object GetDefaultNullableValue(StiAppsColumnType type)
        {
            switch (type)
            {
                case StiAppsColumnType.String:
                case StiAppsColumnType.Int:
                case StiAppsColumnType.Float:
                case StiAppsColumnType.Money:
                case StiAppsColumnType.DateTime:
                case StiAppsColumnType.Boolean:
                case StiAppsColumnType.Binary:
                    return null;
            }
            throw new NotSupportedException(type.ToString());
        }

        public static Image ConvertToIcon(StiAppsColumnType type)
        {
            switch (type)
            {
                case StiAppsColumnType.Int:
                    return StiReportImages.Dictionary.DataColumnInt();

                case StiAppsColumnType.Float:
                    return StiReportImages.Dictionary.DataColumnFloat();

                case StiAppsColumnType.String:
                    return StiReportImages.Dictionary.DataColumnString();

                case StiAppsColumnType.DateTime:
                    return StiReportImages.Dictionary.DataColumnDateTime();

                case StiAppsColumnType.Boolean:
                    return StiReportImages.Dictionary.DataColumnBool();

                case StiAppsColumnType.Money:
                    return StiReportImages.Dictionary.DataColumnDecimal();

                case StiAppsColumnType.Binary:
                    return StiReportImages.Dictionary.DataColumnBinary();
            }
            // A type without a case gets the generic column icon instead of an exception.
            return StiReportImages.Dictionary.DataColumn();
        }
        #endregion
    }
}
