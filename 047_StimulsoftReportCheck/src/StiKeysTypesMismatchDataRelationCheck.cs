using System.Collections.Generic;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helper;

namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// A relation whose parent and child key columns are of different types; Columns names the pairs.
    /// </summary>
    public class StiKeysTypesMismatchDataRelationCheck : StiDataRelationCheck
    {
        public string Columns { get; set; }

        public override string ShortMessage => StiLocalizationExt.Get("CheckDataRelation", "StiKeysTypesMismatchDataRelationCheckShort");

        public override string LongMessage => string.Format(StiLocalizationExt.Get("CheckDataRelation", "StiKeysTypesMismatchDataRelationCheckLong"), ElementName, Columns);

        public override StiCheckStatus Status => StiCheckStatus.Warning;

        protected override string Check(StiDataRelation relation)
        {
            var pairs = new List<string>();
            var parents = relation.ParentColumns ?? new string[0];
            var children = relation.ChildColumns ?? new string[0];
            for (var index = 0; index < parents.Length && index < children.Length; index++)
            {
                var parent = relation.ParentSource?.Columns[parents[index]];
                var child = relation.ChildSource?.Columns[children[index]];
                if (parent != null && child != null && parent.Type != child.Type)
                    pairs.Add(parents[index] + " - " + children[index]);
            }
            return pairs.Count > 0 ? string.Join(", ", pairs) : null;
        }

        protected override StiDataRelationCheck Create(string found) => new StiKeysTypesMismatchDataRelationCheck { Columns = found };
    }
}
