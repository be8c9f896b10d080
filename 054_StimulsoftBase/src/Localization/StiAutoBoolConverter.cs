namespace Stimulsoft.Base.Localization
{
    /// <summary>
    /// Converts the values of StiAutoBool (Auto, True, False) to and from their (localized) text.
    /// </summary>
    public class StiAutoBoolConverter : StiEnumConverter
    {
        public StiAutoBoolConverter()
        {
            this.Type = typeof(StiAutoBool);
        }
    }
}
