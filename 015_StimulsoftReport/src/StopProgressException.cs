using System;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Thrown from the progress handler of a save or load of a document when the user stops it in
    /// the progress window; the viewer's save and load dialogs catch it and end quietly.
    /// </summary>
    public class StopProgressException : Exception
    {
        public StopProgressException()
        {
        }
    }
}
