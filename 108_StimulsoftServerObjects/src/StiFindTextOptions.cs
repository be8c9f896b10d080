using Stimulsoft.Base;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Describes a call options for finding text.
    /// </summary>
    public class StiFindTextOptions : StiObject
    {
        /// <summary>
        /// Gets or sets a text to find.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Indicates the search for text with case sensitivity.
        /// </summary>        
        [DefaultValue(false)]
        public bool MatchCase { get; set; }

        /// <summary>
        /// Indicates the search for whole words only.
        /// </summary>
        [DefaultValue(false)]
        public bool MatchWholeWord { get; set; }

        /// <summary>
        /// Indicates to search direction.
        /// </summary>
        [DefaultValue(StiFindDirection.Down)]
        public StiFindDirection Direction { get; set; }

        /// <summary>
        /// Gets or sets the start index.
        /// </summary>
        public long? StartPageIndex { get; set; }

        /// <summary>
        /// Gets or sets the end index.
        /// </summary>
        public long? EndPageIndex { get; set; }

        /// <summary>
        /// Sets the values declared by the DefaultValue attributes, so serializers that skip
        /// default values round-trip them correctly.
        /// </summary>
        public StiFindTextOptions()
        {
            MatchCase = false;
            this.MatchWholeWord = false;
            this.Direction = StiFindDirection.Down;
        }
    }
}
