/*
 * Accepts only strings that parse as an integer from 1 to 9999; "0", "10000", "abc" and null all
 * fail, and no error content is given.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    using System.Globalization;
    using System.Windows.Controls;

    public class YearValidation : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (int.TryParse((string)value, out int result))
            if (result > 0 && result <= 9999)
                return new ValidationResult(true, null);

            return new ValidationResult(false, null);
        }
    }
}
