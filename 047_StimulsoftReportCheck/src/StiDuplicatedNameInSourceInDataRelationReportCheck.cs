using System.Linq;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helper;

namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// Relations of the report that share one name in source; RelationsNames names them, RelationsNameInSource the
    /// shared name.
    /// </summary>
    public class StiDuplicatedNameInSourceInDataRelationReportCheck : StiCheck
    {
        public string RelationsNames { get; set; }

        public string RelationsNameInSource { get; set; }

        public override string ShortMessage => StiLocalizationExt.Get("CheckReport", "StiDuplicatedNameInSourceInDataRelationReportCheckShort");

        public override string LongMessage => string.Format(StiLocalizationExt.Get("CheckReport", "StiDuplicatedNameInSourceInDataRelationReportCheckLong"), RelationsNames, RelationsNameInSource);

        public override StiCheckStatus Status => StiCheckStatus.Warning;

        public override StiCheckObjectType ObjectType => StiCheckObjectType.Report;

        public override object ProcessCheck(StiReport report, object obj)
        {
            var group = report?.Dictionary?.Relations.Cast<StiDataRelation>()
                .Where(r => !string.IsNullOrEmpty(r.NameInSource))
                .GroupBy(r => r.NameInSource)
                .FirstOrDefault(g => g.Count() > 1);
            if (group == null) return null;

            return new StiDuplicatedNameInSourceInDataRelationReportCheck
            {
                Element = report,
                RelationsNames = string.Join(", ", group.Select(r => r.Name)),
                RelationsNameInSource = group.Key
            };
        }
    }
}
