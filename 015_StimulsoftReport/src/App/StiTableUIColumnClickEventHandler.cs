#region using

using Stimulsoft.Base.Json;
using Stimulsoft.Base.Json.Converters;

#endregion

namespace Stimulsoft.Report.App
{
    /// <summary>
    /// Handlers get the sender and a StiTableUIColumnClickEventArgs instance.
    /// </summary>
    public delegate void StiTableUIColumnClickEventHandler(object sender, StiTableUIColumnClickEventArgs e);
}
