using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Finds what takes its content from a resource of the report ("resource://Name"): the designer
    /// asks before it deletes a resource that is still used.
    /// </summary>
    public static class StiUsedResourceHelper
    {
        #region Methods
        /// <summary>
        /// Returns the file connections of the report whose data is the resource.
        /// </summary>
        public static List<PriviVel> GetDatabasesUsedResource(StiReport report, StiResource resource)
        {
            var hyperlink = StiHyperlinkProcessor.CreateResourceName(resource.Name);
            return report.Dictionary.Databases.Cast<PriviVel>()
                .Where(d => d is StiFileDatabase file && file.PathData == hyperlink)
                .ToList();
        }

        /// <summary>
        /// Returns the images of the report whose address is the resource.
        /// </summary>
        public static List<StiComponent> GetComponentsUsedResource(StiReport report, StiResource resource)
        {
            var hyperlink = StiHyperlinkProcessor.CreateResourceName(resource.Name);
            return report.GetComponents().Cast<StiComponent>()
                .Where(c => c is StiImage image && image.ImageURL?.Value == hyperlink)
                .ToList();
        }
        #endregion
    }
}
