/*
 * Globalization contract: a settable culture, plus lookups of strings and objects by name.
 */
#region Using directives

using System.Globalization;

#endregion

namespace Stimulsoft.Report
{
    public interface IStiGlobalizationManager
    {
        #region Properties
        CultureInfo Culture { get; set; }
        #endregion

        #region Methods
        string GetString(string name);

        /// <summary>
        /// The result is typed as object, so callers must cast it.
        /// </summary>
        object GetObject(string name);
        #endregion
    }
}
