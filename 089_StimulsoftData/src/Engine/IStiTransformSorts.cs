using System.Collections.Generic;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// The sorts of the data transformation of an element.
    /// </summary>
    public interface IStiTransformSorts
    {
        List<StiDataSortRule> TransformSorts { get; set; }
    }
}
