#region Using

using System.Collections.Generic;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Represents the list of images which the report keeps in files beside it while it is saved.
    /// </summary>
    public class StiReportResourcesCollection : List<StiReportResource>
    {
    }
}
