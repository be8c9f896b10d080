using Stimulsoft.Base;
using Newtonsoft.Json;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Represents an interface describing a property for splitting a text into parts, the width of each part is adjusted automatically according to its maximum possible width.
    /// </summary>
    public interface IStiAutoWidth
    {
        /// <summary>
        /// Gets or sets a value indicating whether to split text into parts, the width of each part will be adjusted automatically according to its maximum possible width.
        /// </summary>
        bool AutoWidth { get; set; }
    }
}
