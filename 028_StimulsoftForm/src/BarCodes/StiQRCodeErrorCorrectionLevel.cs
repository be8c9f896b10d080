using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Form.BarCodes;

/// <summary>
/// The error correction level of a QR code, from the lowest (Level1) to the highest.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum StiQRCodeErrorCorrectionLevel
{
    Level1,
    Level2,
    Level3,
    Level4
}
