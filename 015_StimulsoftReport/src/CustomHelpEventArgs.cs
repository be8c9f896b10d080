#region Using directives
using System;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// The arguments of the event that runs a custom help.
    /// </summary>
    public class CustomHelpEventArgs : EventArgs
    {
    }
}
