using System;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Data of the event raised before the wizard finishes.
    /// </summary>
    public class StiBeforeFinishEventArgs : EventArgs
    {
    }
}
