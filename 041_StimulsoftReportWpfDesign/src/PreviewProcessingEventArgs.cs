/*
 * Event data with one public Processed flag and no behaviour.
 */
using System;

namespace Stimulsoft.Report.WpfDesign
{
    public class PreviewProcessingEventArgs : EventArgs
    {
        public bool Processed;
    }
}
