using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helper;

namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// A relation without a name; DataSources names its parent and child data sources.
    /// </summary>
    public class StiNoNameDataRelationCheck : StiDataRelationCheck
    {
        public string DataSources { get; set; }

        public override string ShortMessage => StiLocalizationExt.Get("CheckDataRelation", "StiNoNameDataRelationCheckShort");

        public override string LongMessage => string.Format(StiLocalizationExt.Get("CheckDataRelation", "StiNoNameDataRelationCheckLong"), DataSources);

        public override StiCheckStatus Status => StiCheckStatus.Warning;

        protected override string Check(StiDataRelation relation)
        {
            if (!string.IsNullOrWhiteSpace(relation.Name)) return null;
            return relation.ParentSource?.Name + " - " + relation.ChildSource?.Name;
        }

        protected override StiDataRelationCheck Create(string found) => new StiNoNameDataRelationCheck { DataSources = found };
    }
}
