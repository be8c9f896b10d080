using System;

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Carries what the designer pasted: the components (a collection) or a text.
    /// </summary>
    public class StiPastedEventArgs : EventArgs
    {
        public object Value { get; }

        public StiPastedEventArgs(object value)
        {
            Value = value;
        }
    }
}
