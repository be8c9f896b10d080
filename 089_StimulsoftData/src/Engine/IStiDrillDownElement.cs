using System.Collections.Generic;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// An element whose data the user drills down: the filters of the current level (DrillDownFilters, taken into its
    /// data) and those saved for each level left above it (DrillDownFiltersList).
    /// </summary>
    public interface IStiDrillDownElement
    {
        int DrillDownCurrentLevel { get; set; }

        int DrillDownLevelCount { get; }

        List<StiDataFilterRule> DrillDownFilters { get; set; }

        List<List<StiDataFilterRule>> DrillDownFiltersList { get; set; }
    }
}
