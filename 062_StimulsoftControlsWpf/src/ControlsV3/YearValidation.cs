/*
 * A validation rule that accepts only text parsing as an integer from 1 to 9999; e.g. "0", "10000"
 * and "abc" fail, and a failure carries no error message.
 */
using System.Globalization;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    public class YearValidation : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            int year;

            var isValid = int.TryParse((string)value, out year);

            if (isValid && year > 0 && year <= 9999)
            {
                return new ValidationResult(true, null);

            }

            return new ValidationResult(false, null);
        }
    }
}
