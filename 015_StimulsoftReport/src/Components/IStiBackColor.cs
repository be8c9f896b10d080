using System.Drawing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Represents an interface describing a property for processing the background color of the component.
    /// </summary>
    public interface IStiBackColor
    {
        /// <summary>
        /// Gets or sets a background color of an element.
        /// </summary>
        Color BackColor { get; set; }
    }
}
