/*
 * Layout kinds numbered 1 (Canvas) to 5, written to JSON by name rather than number; 0 has no
 * member.
 */
#region using

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

#endregion

namespace Stimulsoft.Report.App
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiLayoutKind
    {
        Canvas = 1,
        DockPanel,
        WrapPanel,
        HorizontalStackPanel,
        VerticalStackPanel
    }
}
