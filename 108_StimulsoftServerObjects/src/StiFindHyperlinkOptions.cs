using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Describes a call options for finding hyperlinks.
    /// </summary>
    public class StiFindHyperlinkOptions : StiObject
    {
        /// <summary>
        /// Link text, where "##" selects a tag search and "#" selects a bookmark search.
        /// </summary>
        public string Hyperlink { get; set; }
    }
}
