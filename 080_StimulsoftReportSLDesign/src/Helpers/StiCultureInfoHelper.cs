using System.Globalization;
using System.Linq;

namespace Stimulsoft.Report.SLDesign.Helpers
{
    /// <summary>
    /// The names of the cultures that the globalization editor offers.
    /// </summary>
    public static class StiCultureInfoHelper
    {
        #region Methods
        /// <summary>
        /// A list given through the designer options replaces the specific cultures of the framework.
        /// </summary>
        public static string[] GetCultures()
        {
            var cultures = StiOptions.Designer.InvokeGetCulturesListForGlobalizationEditor() ?? CultureInfo.GetCultures(CultureTypes.SpecificCultures);
            return cultures.Select(c => c.Name).ToArray();
        }
        #endregion
    }
}
