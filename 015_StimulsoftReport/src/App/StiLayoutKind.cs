#region using

using Stimulsoft.Base.Json;
using Stimulsoft.Base.Json.Converters;

#endregion

namespace Stimulsoft.Report.App
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiLayoutKind
    {
        /// <summary>
        /// Starts at one and serializes by name; later members take two to five.
        /// </summary>
        Canvas = 1,
        DockPanel,
        WrapPanel,
        HorizontalStackPanel,
        VerticalStackPanel
    }
}
