namespace Stimulsoft.Data.Functions
{
    /// <summary>
    /// Turns the extended values of the data functions (values that carry their own text in the
    /// culture of the report) into text. The data functions written so far return plain values
    /// (numbers, dates, strings), which the elements format with their text formats, so no value is
    /// eligible here.
    /// </summary>
    public static class StiExtValueConverter
    {
        #region Methods
        public static bool IsEligable(object value, string culture)
        {
            return false;
        }

        public static string Convert(object value, string culture)
        {
            return value?.ToString();
        }
        #endregion
    }
}
