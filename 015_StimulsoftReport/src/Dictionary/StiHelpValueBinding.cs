using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Brings a value of a binding column (as the data gave it) to the type that a variable holds
    /// such a value in, so the parameter inputs can compare it with the master variable's value:
    /// whole numbers as long, other numbers as double (decimal stays decimal), an empty value as
    /// an empty string.
    /// </summary>
    public static class StiHelpValueBinding
    {
        public static object ChangeTypeValueBinding(object value)
        {
            if (value == null || value == DBNull.Value)
                return string.Empty;

            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                    return Convert.ToInt64(value);

                case TypeCode.Single:
                    return Convert.ToDouble(value);
            }

            return value;
        }
    }
}
