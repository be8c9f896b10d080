using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// The point of a rectangle around which text is rotated. Some callers name the points
    /// vertical part first (TopLeft); those names stand for the same points.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiRotationMode
    {
        LeftTop,
        LeftCenter,
        LeftBottom,
        CenterTop,
        CenterCenter,
        CenterBottom,
        RightTop,
        RightCenter,
        RightBottom,

        TopLeft = LeftTop,
        CenterLeft = LeftCenter,
        BottomLeft = LeftBottom,
        TopCenter = CenterTop,
        BottomCenter = CenterBottom,
        TopRight = RightTop,
        CenterRight = RightCenter,
        BottomRight = RightBottom
    }
}
