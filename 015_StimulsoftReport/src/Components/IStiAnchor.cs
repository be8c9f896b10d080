using Newtonsoft.Json;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Specifies the anchoring behavior of report elements.
    /// These values are used to anchor an element against the borders of its parent container.
    /// The resulting anchor, defines anchoring rule of the element.
    /// </summary>
    public interface IStiAnchor
    {
        /// <summary>
        /// Gets or sets the value that indicates whether and how a report element is anchored to the borders of its parent container.
        /// </summary>
        StiAnchorMode Anchor { get; set; }
    }
}
