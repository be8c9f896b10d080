using System.Collections.Generic;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// The sorts that the user chose in the viewer for an element's data.
    /// </summary>
    public interface IStiUserSorts
    {
        List<StiDataSortRule> UserSorts { get; set; }
    }
}
