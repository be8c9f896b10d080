using System;

namespace Stimulsoft.Report.SL
{
    /// <summary>
    /// Carries the value picked in a request-from-user drop-down (null when none is).
    /// </summary>
    public class StiRequestFromUserInfoValueEventArgs : EventArgs
    {
        public object NewValue { get; }

        public StiRequestFromUserInfoValueEventArgs(object newValue)
        {
            this.NewValue = newValue;
        }
    }
}
