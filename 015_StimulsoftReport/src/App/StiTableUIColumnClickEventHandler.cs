/*
 * Handler signature for table column clicks, taking the sender and a
 * StiTableUIColumnClickEventArgs.
 */
#region using

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

#endregion

namespace Stimulsoft.Report.App
{
    public delegate void StiTableUIColumnClickEventHandler(object sender, StiTableUIColumnClickEventArgs e);
}
