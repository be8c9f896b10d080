/*
 * Lists bar code body brush kinds, which StringEnumConverter writes to JSON by name, and
 * right-angle rotations whose numeric values equal their degrees.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Form.BarCodes;

[JsonConverter(typeof(StringEnumConverter))]
public enum StiBodyBrush
{
    Empty = 1,
    Solid = 2,
    Hatch = 3,
    Gradient = 4,
    Glare = 5,
    Glass = 6,
}

internal enum StiAngle
{
    Angle0 = 0,
    Angle90 = 90,
    Angle180 = 180,
    Angle270 = 270,
}
