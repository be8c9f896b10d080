namespace Stimulsoft.Form.Localization
{
    /// <summary>
    /// The texts of the forms in the language loaded: the base layer's localization.
    /// </summary>
    public static class StiLocalization
    {
        public static string Get(string category, string key)
        {
            return Stimulsoft.Base.Localization.StiLocalization.Get(category, key);
        }
    }
}
