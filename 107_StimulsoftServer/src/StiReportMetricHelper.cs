/*
 * Turns a report metric into a byte array by packing its string form, and turns such bytes back
 * into a metric, either filling one the caller supplies or a new one. If the bytes unpack to an
 * empty string, the metric is left as it was.
 */
using Stimulsoft.Base.Helpers;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    public static class StiReportMetricHelper
    {
        public static byte[] Save(StiReportMetric metric)
        {
            return CydeRoer.PackToBytes(metric.SaveToString(), true);
        }

        public static void Load(StiReportMetric metric, byte[] datas)
        {
            var content = CydeRoer.UnpackToString(datas);
            if (string.IsNullOrEmpty(content))
                return;
            metric.LoadFromString(content);
        }

        public static StiReportMetric Load(byte[] datas)
        {
            var metric = new StiReportMetric();
            Load(metric, datas);
            return metric;
        }
    }
}
