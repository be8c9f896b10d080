using System;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters
{
    /// <summary>
    /// Carries the value picked in a parameter's drop-down (StiRequestFromUserDropDownButtonCreator.ItemChanged).
    /// </summary>
    public class StiRequestFromUserInfoValueEventArgs : EventArgs
    {
        public object NewValue { get; }

        public StiRequestFromUserInfoValueEventArgs(object newValue)
        {
            NewValue = newValue;
        }
    }
}
