// Stand-in: the Silverlight code's bridge to its host's WCF service, which is not reached here. No WCF service is
// used (UseWCFService is false), so the Silverlight designer calls its host page's handler, or nothing without one;
// a request handed to the bridge is not sent.
namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        public static class Silverlight
        {
            public static class WCFService
            {
                public static bool UseWCFService => false;

                public static void InvokeWCFTestConnection(object sender, string data)
                {
                }

                public static void InvokeWCFOpenReportScript(object sender, string report)
                {
                }

                public static void InvokeWCFSaveReportScript(object sender, string report)
                {
                }
            }
        }
    }
}
