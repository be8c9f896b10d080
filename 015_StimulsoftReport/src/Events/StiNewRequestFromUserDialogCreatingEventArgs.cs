using System;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Provides data for the NewRequestFromUserDialogCreating event: the variable whose input is
    /// created on the parameters panel and the width of the input, which a handler may change.
    /// </summary>
    public class StiNewRequestFromUserDialogCreatingEventArgs : EventArgs
    {
        #region Properties
        public StiVariable Variable { get; }

        public int Width { get; set; }
        #endregion

        public StiNewRequestFromUserDialogCreatingEventArgs(StiVariable variable, int width)
        {
            this.Variable = variable;
            this.Width = width;
        }
    }
}
