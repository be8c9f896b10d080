// Stand-in: a data source of a GraphQL database (StiGraphQLDatabase, a web service that is not reached here). The designer's
// view data window names it; reading its data refuses.
using System;

namespace Stimulsoft.Report.Dictionary
{
    public class StiGraphQLSource : StiNoSqlSource
    {
        protected override Type GetDataAdapterType()
        {
            throw new NotSupportedException("GraphQL is not reached.");
        }

        public StiGraphQLSource()
        {
        }

        public StiGraphQLSource(string nameInSource, string name) : base(nameInSource, name)
        {
        }
    }
}
