/*
 * Event data that carries four read-only counts of errors, warnings, information messages and
 * rendering messages, each set once by the constructor.
 */
using System;

namespace ObtaFen.Components
{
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
