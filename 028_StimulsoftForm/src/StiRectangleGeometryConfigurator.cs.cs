using Stimulsoft.Form.Properties;

namespace Stimulsoft.Form
{
    /// <summary>
    /// Configures geometry for <see cref="IStiRectangleContainer"/>.
    /// </summary>
    public interface IStiHaveGeometry
    {
        /// <summary>
        /// Gets or sets geometry for this instance.
        /// </summary>
        StiRectangleGeometry Geometry { get; set; }
    }
}
