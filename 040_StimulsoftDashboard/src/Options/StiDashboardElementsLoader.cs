/*
 * Registers the dashboard element prototypes with the report's component services.
 */
using System.Collections.Generic;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Dashboard.Options
{
    /// <summary>
    /// Represents the loader of dashboard elements.
    /// </summary>
    public sealed class StiDashboardElementsLoader
    {
        #region Methods
        public static List<StiComponent> FetchAll()
        {
            return StiDashboardOptions.Services.Elements;
        }

        public static void Load()
        {
            // Reading the element list creates and sorts it on first access.
            StiOptions.Services.Components.AddRange(FetchAll());
        }
        #endregion
    }
}
