using System.Collections.Generic;
using PRIRONOR.CertificatePrintouts.MetaInfo;

namespace PRIRONOR.SDS.Client.Query.Filter
{
    /// <summary>
    /// The attribute compares with the version: name=op:major.minor.patch.
    /// </summary>
    public class VersionFilterElement : DocumentFilterElement
    {
        public VersionFilterElement(DocumentQueryAttribute attribute, FilterOperator op, SignificantVersion value) : base(attribute)
        {
            Operator = op;
            Value = value;
        }

        public FilterOperator Operator { get; }

        public SignificantVersion Value { get; }

        internal override IEnumerable<KeyValuePair<string, string>> ToQueryParameters()
        {
            yield return new KeyValuePair<string, string>(ParameterName, ToOperatorName(Operator) + ":" + Value);
        }
    }
}
