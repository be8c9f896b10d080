using System;

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The progress of an export: the page Value of Maximum, in the pass CurrentPass of MaximumPass.
    /// </summary>
    public class StiExportingEventArgs : EventArgs
    {
        #region Properties
        public int Value { get; }

        public int Maximum { get; }

        public int CurrentPass { get; }

        public int MaximumPass { get; }
        #endregion

        public StiExportingEventArgs(int value, int maximum, int currentPass, int maximumPass)
        {
            this.Value = value;
            this.Maximum = maximum;
            this.CurrentPass = currentPass;
            this.MaximumPass = maximumPass;
        }
    }
}
