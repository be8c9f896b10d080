/*
 * Identifies the twelve export set kinds; StringEnumConverter makes JSON carry each one as its
 * name, and numbering starts at 1, leaving 0 unnamed.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Server.Reports.Objects
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiExportSetIdent
    {
        Pdf = 1,
        Xps = 2,
        PowerPoint = 3,
        Html = 4,
        Text = 5,
        RichText = 6,
        Word = 7,
        OpenDocumentWriter = 8,
        Excel = 9,
        OpenDocumentCalc = 10,
        Data = 11,
        Image = 12
    }
}
