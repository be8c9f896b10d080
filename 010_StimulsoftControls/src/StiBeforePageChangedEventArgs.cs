using System;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Data of the event raised before the wizard shows another page.
    /// </summary>
    public class StiBeforePageChangedEventArgs : EventArgs
    {
    }
}
