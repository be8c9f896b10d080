using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Specifies the shape of a button.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiButtonShapeType
    {
        /// <summary>
        /// The button has a rectangular shape.
        /// </summary>
        Rectangle,

        /// <summary>
        /// The button has a circular shape.
        /// </summary>
        Circle
    }
}
