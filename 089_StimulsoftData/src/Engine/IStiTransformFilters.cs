using System.Collections.Generic;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// The filters of the data transformation of an element.
    /// </summary>
    public interface IStiTransformFilters
    {
        List<StiDataFilterRule> TransformFilters { get; set; }
    }
}
