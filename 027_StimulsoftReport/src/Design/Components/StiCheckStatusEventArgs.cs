using System;

namespace Stimulsoft.Report.Design.Components
{
    /// <summary>
    /// Carries the counts of the messages of each kind that a check of the report found.
    /// </summary>
    public class StiCheckStatusEventArgs : EventArgs
    {
        #region Properties
        public int Errors { get; }

        public int Warnings { get; }

        public int InformationMessages { get; }

        public int RenderingMessages { get; }
        #endregion

        #region Constructors
        public StiCheckStatusEventArgs(int errors, int warnings, int informationMessages, int renderingMessages)
        {
            this.Errors = errors;
            this.Warnings = warnings;
            this.InformationMessages = informationMessages;
            this.RenderingMessages = renderingMessages;
        }
        #endregion
    }
}
