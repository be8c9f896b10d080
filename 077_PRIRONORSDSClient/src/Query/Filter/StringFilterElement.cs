using System.Collections.Generic;

namespace PRIRONOR.SDS.Client.Query.Filter
{
    /// <summary>
    /// The attribute equals the text: name=value.
    /// </summary>
    public class StringFilterElement : DocumentFilterElement
    {
        public StringFilterElement(DocumentQueryAttribute attribute, string value) : base(attribute)
        {
            Value = value;
        }

        public string Value { get; }

        internal override IEnumerable<KeyValuePair<string, string>> ToQueryParameters()
        {
            yield return new KeyValuePair<string, string>(ParameterName, Value);
        }
    }
}
