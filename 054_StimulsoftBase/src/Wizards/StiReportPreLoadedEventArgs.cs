/*
 * Event data holding a local path and a cloud path for a report.
 */
using System;

namespace Stimulsoft.Base.Wizards
{
    public class StiReportPreLoadedEventArgs : EventArgs
    {
        public string Path { get; set; }
        
        public string CloudPath { get; set; }
    }
}
