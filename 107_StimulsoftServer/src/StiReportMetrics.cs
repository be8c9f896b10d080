/*
 * Saves and loads report metrics in the "report-metrics" partition, using
 * StiReportMetricHelper.Save to serialize and StiReportMetricHelper.Load to deserialize.
 */
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class StiReportMetrics : StiResource
    {
        private static StiReportMetrics resource;
        public static StiReportMetrics Resource
        {
            get
            {
                return resource ?? (resource = new StiReportMetrics());
            }
        }

        public override string PartitionKey
        {
            get
            {
                return "report-metrics";
            }
        }

        internal void SaveReportMetric(string key, StiReportMetric metric)
        {
            Save(key, StiReportMetricHelper.Save(metric));
        }

        internal StiReportMetric GetReportMetric(string key)
        {
            var bytes = Get(key);
            // Returns null when nothing is stored under the key, without calling the helper.
            return bytes == null ? null : StiReportMetricHelper.Load(bytes);
        }
    }
}
