/*
 * Gives implementers a readable and writable StiRectangleGeometry, as StiElement does.
 */
using Stimulsoft.Form.Properties;

namespace Stimulsoft.Form.Elements.Base
{
    public interface IStiHaveGeometry
    {
        StiRectangleGeometry Geometry { get; set; }
    }
}
