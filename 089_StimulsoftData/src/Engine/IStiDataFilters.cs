using System.Collections.Generic;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// The filters of an element's data that the designer set.
    /// </summary>
    public interface IStiDataFilters
    {
        List<StiDataFilterRule> DataFilters { get; set; }
    }
}
