namespace Stimulsoft.Database
{
    /// <summary>
    /// A builder that writes the SQL on one line without indents: the names and expressions that
    /// the syntax tree gives as plain text (SimpleSQL).
    /// </summary>
    public class SQLBuilderFast : SQLBuilder
    {
        protected override void NewLineInternal()
        {
            WriteSymbol(" ");
        }

        public override void AddIndent(double AIndent)
        {
        }

        public override void EndIndent()
        {
        }

        public SQLBuilderFast(UpdatablePersistent AParent)
            : base(AParent)
        {
        }
    }
}
