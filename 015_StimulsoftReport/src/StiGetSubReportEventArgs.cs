#region Using directives
using System;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// The arguments of the GetSubReport event.
    /// </summary>
    public class StiGetSubReportEventArgs : EventArgs
    {
    }
}
