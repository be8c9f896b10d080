using System.Collections.Generic;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// The filters that the user chose in an element (a selection in a list or a table); they filter
    /// the data of the other elements of the dashboard.
    /// </summary>
    public interface IStiUserFilters
    {
        List<StiDataFilterRule> UserFilters { get; set; }
    }
}
