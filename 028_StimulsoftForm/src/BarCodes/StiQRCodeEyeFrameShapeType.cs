using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Form.BarCodes;

/// <summary>
/// The shape of the frames (eye frames) of a QR code's three position marks.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum StiQRCodeEyeFrameShapeType
{
    Square,
    Dots,
    Circle,
    Round,
    Round1,
    Round3
}
