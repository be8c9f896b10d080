#region Using directives
using System;
#endregion

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// The arguments of the events that give tool tips.
    /// </summary>
    public class StiTooltipEventArgs : EventArgs
    {
    }
}
