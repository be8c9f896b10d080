using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Form.BarCodes;

/// <summary>
/// The shape of the modules of a QR code's body.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum StiQRCodeBodyShapeType
{
    Square,
    RoundedSquare,
    Dot,
    Circle,
    Diamond,
    Star,
    ZebraHorizontal,
    ZebraVertical,
    ZebraCross1,
    ZebraCross2
}
