using System;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Carries the components a clipboard operation of the designer works on; a handler sets Allow to false to stop it.
    /// </summary>
    public class StiAllowClipboardOperationEventArgs : EventArgs
    {
        public StiComponentsCollection Components { get; }

        public bool Allow { get; set; } = true;

        public StiAllowClipboardOperationEventArgs(StiComponentsCollection components)
        {
            Components = components;
        }
    }
}
