using System.Globalization;

namespace Stimulsoft.Form.Helpers
{
    /// <summary>
    /// The number format of a separator setting: Dot "1,234.56", Comma "1.234,56", None "1234.56",
    /// NoneComma "1234,56", Apostrophe "1'234.56".
    /// </summary>
    public static class StiNumberFormatHelper
    {
        public static NumberFormatInfo GetNumberFormatInfo(StiThousandSeparator separator, int[] groupSizes, int decimalDigits)
        {
            var info = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
            info.NumberGroupSizes = groupSizes;
            info.NumberDecimalDigits = decimalDigits;

            switch (separator)
            {
                case StiThousandSeparator.Dot:
                    info.NumberGroupSeparator = ",";
                    info.NumberDecimalSeparator = ".";
                    break;

                case StiThousandSeparator.Comma:
                    info.NumberGroupSeparator = ".";
                    info.NumberDecimalSeparator = ",";
                    break;

                case StiThousandSeparator.NoneComma:
                    info.NumberGroupSeparator = string.Empty;
                    info.NumberDecimalSeparator = ",";
                    break;

                case StiThousandSeparator.Apostrophe:
                    info.NumberGroupSeparator = "'";
                    info.NumberDecimalSeparator = ".";
                    break;

                default:
                    info.NumberGroupSeparator = string.Empty;
                    info.NumberDecimalSeparator = ".";
                    break;
            }

            return info;
        }
    }
}
