using Stimulsoft.Base;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Describes a call options for finding bookmark.
    /// </summary>
    public class StiFindBookmarkOptions : StiObject
    {
        /// <summary>
        /// Gets or sets guid of component.
        /// </summary>
        public string ComponentGuid { get; set; }

        /// <summary>
        /// Gets or sets a bookmark text.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets a value, that indicates is the search is manual.
        /// </summary>
        [DefaultValue(false)]
        public bool IsManual { get; set; }

        /// <summary>
        /// Explicit default that mirrors the DefaultValue(false) attribute.
        /// </summary>
        public StiFindBookmarkOptions()
        {
            this.IsManual = false;
        }
    }
}
