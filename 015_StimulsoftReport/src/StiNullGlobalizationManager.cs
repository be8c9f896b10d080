using System.Globalization;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The globalization manager of a report that has none: it holds no texts and no objects,
    /// so the report keeps the texts of its template.
    /// </summary>
    public class StiNullGlobalizationManager : IStiGlobalizationManager
    {
        #region Properties
        public CultureInfo Culture { get; set; }
        #endregion

        #region Methods
        public string GetString(string name)
        {
            return null;
        }

        public object GetObject(string name)
        {
            return null;
        }
        #endregion
    }
}
