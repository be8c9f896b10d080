using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Form.BarCodes;

/// <summary>
/// The shape of the inner squares (eye balls) of a QR code's three position marks.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum StiQRCodeEyeBallShapeType
{
    Square,
    Dots,
    Circle,
    Round,
    Round1,
    Round3,
    Star,
    ZebraHorizontal,
    ZebraVertical
}
