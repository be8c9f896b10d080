/*
 * Lists image formats by name; StringEnumConverter writes and reads them as names in JSON, and
 * numbering starts at 1, so no member equals 0.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Reports.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiExportImageFormat
    {
        Bmp = 1,
        Emf = 2,
        Exif = 3,
        Gif = 4,
        Icon = 5,
        Jpeg = 6,
        MemoryBmp = 7,
        Png = 8,
        Tiff = 9,
        Wmf = 10
    }
}
