using System.Drawing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A component of an application screen whose background is a color (its background color may
    /// also be given by an expression).
    /// </summary>
    public interface IStiBackgroundColor
    {
        /// <summary>
        /// Gets or sets the background color of the component.
        /// </summary>
        Color BackgroundColor { get; set; }
    }
}
