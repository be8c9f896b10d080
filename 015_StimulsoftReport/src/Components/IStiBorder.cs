using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Represents an interface describing a property for processing the border of the component.
    /// </summary>
    public interface IStiBorder
    {
        /// <summary>
        /// Gets or sets border of the report element.
        /// </summary>
        StiBorder Border { get; set; }
    }
}
