using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// The base of the checks of a data relation: the element is the relation.
    /// </summary>
    public abstract class StiDataRelationCheck : StiCheck
    {
        public override StiCheckObjectType ObjectType => StiCheckObjectType.Relation;

        public override string ElementName => (Element as StiDataRelation)?.Name;

        /// <summary>
        /// Returns the problem found in the relation (the text that the check keeps), or null.
        /// </summary>
        protected abstract string Check(StiDataRelation relation);

        /// <summary>
        /// Returns a new check of the same kind for the relation, with the problem found.
        /// </summary>
        protected abstract StiDataRelationCheck Create(string found);

        public override object ProcessCheck(StiReport report, object obj)
        {
            var relation = obj as StiDataRelation;
            var found = relation != null ? Check(relation) : null;
            if (found == null) return null;

            var check = Create(found);
            check.Element = relation;
            return check;
        }
    }
}
