using System;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Data of the event raised after a grid column of an app data table has been moved to another display position.
    /// </summary>
    public class StiAppsColumnReorderEventArgs : EventArgs
    {
    }
}
