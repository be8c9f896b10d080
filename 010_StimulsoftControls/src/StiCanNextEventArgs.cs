using System;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Lets a handler tell the wizard whether its Next button is available.
    /// </summary>
    public class StiCanNextEventArgs : EventArgs
    {
        public bool CanNext { get; set; }

        public StiCanNextEventArgs(bool canNext)
        {
            this.CanNext = canNext;
        }
    }
}
