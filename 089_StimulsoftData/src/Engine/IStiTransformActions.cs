using System.Collections.Generic;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// The actions of the data transformation of an element.
    /// </summary>
    public interface IStiTransformActions
    {
        List<StiDataActionRule> TransformActions { get; set; }
    }
}
