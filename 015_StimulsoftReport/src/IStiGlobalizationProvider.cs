/*
 * Contract reading and writing strings by property name, and listing every string.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public interface IStiGlobalizationProvider
    {
        #region Methods
        void SetString(string propertyName, string value);

        string GetString(string propertyName);

        string[] GetAllStrings();
        #endregion
    }
}
