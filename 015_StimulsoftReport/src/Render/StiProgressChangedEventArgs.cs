#region Using directives
using System;
#endregion

namespace Stimulsoft.Report.Render
{
    /// <summary>
    /// Carries the progress of a long job: the current value and the maximum.
    /// </summary>
    public class StiProgressChangedEventArgs : EventArgs
    {
        #region Properties
        public int Value { get; }

        public int Maximum { get; }
        #endregion

        #region this
        public StiProgressChangedEventArgs(int value, int maximum)
        {
            this.Value = value;
            this.Maximum = maximum;
        }
        #endregion
    }
}
