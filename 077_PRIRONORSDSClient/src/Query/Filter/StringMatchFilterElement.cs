using System.Collections.Generic;

namespace PRIRONOR.SDS.Client.Query.Filter
{
    /// <summary>
    /// The attribute matches the text: name=op:value (eq, starts, ends, contains).
    /// </summary>
    public class StringMatchFilterElement : DocumentFilterElement
    {
        public StringMatchFilterElement(DocumentQueryAttribute attribute, StringFilterOperator op, string value) : base(attribute)
        {
            Operator = op;
            Value = value;
        }

        public StringFilterOperator Operator { get; }

        public string Value { get; }

        internal override IEnumerable<KeyValuePair<string, string>> ToQueryParameters()
        {
            var op = Operator == StringFilterOperator.StartsWith ? "starts"
                : Operator == StringFilterOperator.EndsWith ? "ends"
                : Operator == StringFilterOperator.Contains ? "contains" : "eq";
            yield return new KeyValuePair<string, string>(ParameterName, op + ":" + Value);
        }
    }
}
