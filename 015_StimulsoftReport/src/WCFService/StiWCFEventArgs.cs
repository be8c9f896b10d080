using System;

namespace Stimulsoft.Report.WCFService
{
    /// <summary>
    /// Provides data for the StiOptions.WCFService events: the designer that asks and the request
    /// (see StiParseResultsHelper.ToServer); the handler sends the answer back through the sender's ApplyResultAfter… method.
    /// </summary>
    public class StiWCFEventArgs : EventArgs
    {
        public object Designer { get; }

        public byte[] Data { get; }

        public StiWCFEventArgs(object designer, byte[] data)
        {
            this.Designer = designer;
            this.Data = data;
        }
    }
}
