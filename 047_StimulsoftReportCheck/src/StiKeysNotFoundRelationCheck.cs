using System.Linq;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helper;

namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// A relation whose key columns are not found in its parent or child data source; Columns names them.
    /// </summary>
    public class StiKeysNotFoundRelationCheck : StiDataRelationCheck
    {
        public string Columns { get; set; }

        public override string ShortMessage => StiLocalizationExt.Get("CheckDataRelation", "StiKeysNotFoundRelationCheckShort");

        public override string LongMessage => string.Format(StiLocalizationExt.Get("CheckDataRelation", "StiKeysNotFoundRelationCheckLong"), ElementName, Columns);

        public override StiCheckStatus Status => StiCheckStatus.Error;

        protected override string Check(StiDataRelation relation)
        {
            var lost = (relation.ParentColumns ?? new string[0]).Where(c => relation.ParentSource?.Columns[c] == null)
                .Concat((relation.ChildColumns ?? new string[0]).Where(c => relation.ChildSource?.Columns[c] == null)).ToArray();
            return lost.Length > 0 ? string.Join(", ", lost) : null;
        }

        protected override StiDataRelationCheck Create(string found) => new StiKeysNotFoundRelationCheck { Columns = found };
    }
}
