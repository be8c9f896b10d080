namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The master component of a data component (the data band, the chart): JSON keeps it by its name, and the component
    /// is found by that name when the master is asked for first, once the whole report is loaded.
    /// </summary>
    internal static class StiMasterComponentHelper
    {
        /// <summary>
        /// Gives the master component: where a name read from JSON waits and the report is known, the report's component
        /// of that name (kept, and the name dropped); else the component kept.
        /// </summary>
        public static StiComponent GetMasterComponent(StiReport report, ref string jsonMasterComponentName, ref StiComponent masterComponent)
        {
            if (jsonMasterComponentName != null && report != null)
            {
                masterComponent = report.GetComponentByName(jsonMasterComponentName);
                jsonMasterComponentName = null;
            }
            return masterComponent;
        }
    }
}
