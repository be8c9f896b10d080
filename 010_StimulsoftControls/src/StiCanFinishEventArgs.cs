using System;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Lets a handler tell the wizard whether its Finish button is available.
    /// </summary>
    public class StiCanFinishEventArgs : EventArgs
    {
        public bool CanFinish { get; set; }

        public StiCanFinishEventArgs(bool canFinish)
        {
            this.CanFinish = canFinish;
        }
    }
}
