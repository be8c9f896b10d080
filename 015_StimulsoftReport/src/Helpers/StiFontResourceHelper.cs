#region Using directives
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report.Dictionary;
#endregion

namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// The fonts that a report holds in its resources, which the designer's font editors list beside the installed
    /// fonts.
    /// </summary>
    public static class StiFontResourceHelper
    {
        #region Methods
        /// <summary>
        /// Returns the resources of the report that hold a font (of one of the font kinds, with content).
        /// </summary>
        public static List<StiResource> GetAllFonts(StiReport report)
        {
            if (report == null)
                return new List<StiResource>();

            return report.Dictionary.Resources.Cast<StiResource>()
                .Where(resource => resource.Content != null && resource.Type.ToString().StartsWith("Font"))
                .ToList();
        }
        #endregion
    }
}
