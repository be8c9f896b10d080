using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// Gives a new instance of a report class (a drill-down copy) the resources of the report it was made from.
    /// </summary>
    public static class StiReportResourcesLoader
    {
        #region Methods
        /// <summary>
        /// Adds to the target report each resource of the source report that it does not hold by name.
        /// </summary>
        public static void LoadReportResourcesFromReport(StiReport source, StiReport target)
        {
            if (source == null || target == null)
                return;

            foreach (StiResource resource in source.Dictionary.Resources)
            {
                if (!target.Dictionary.Resources.Contains(resource.Name))
                    target.Dictionary.Resources.Add(resource);
            }
        }
        #endregion
    }
}
