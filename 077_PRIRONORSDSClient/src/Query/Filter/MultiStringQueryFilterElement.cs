using System.Collections.Generic;
using System.Linq;

namespace PRIRONOR.SDS.Client.Query.Filter
{
    /// <summary>
    /// The attribute is one of the texts: the parameter once for each.
    /// </summary>
    public class MultiStringQueryFilterElement : DocumentFilterElement
    {
        public MultiStringQueryFilterElement(DocumentQueryAttribute attribute, string[] values) : base(attribute)
        {
            Values = values ?? new string[0];
        }

        public string[] Values { get; }

        internal override IEnumerable<KeyValuePair<string, string>> ToQueryParameters()
        {
            return Values.Select(v => new KeyValuePair<string, string>(ParameterName, v));
        }
    }
}
