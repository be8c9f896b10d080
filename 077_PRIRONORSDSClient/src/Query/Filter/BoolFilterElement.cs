using System.Collections.Generic;

namespace PRIRONOR.SDS.Client.Query.Filter
{
    /// <summary>
    /// The attribute is true or false: name=true|false.
    /// </summary>
    public class BoolFilterElement : DocumentFilterElement
    {
        public BoolFilterElement(DocumentQueryAttribute attribute, bool value) : base(attribute)
        {
            Value = value;
        }

        public bool Value { get; }

        internal override IEnumerable<KeyValuePair<string, string>> ToQueryParameters()
        {
            yield return new KeyValuePair<string, string>(ParameterName, Value ? "true" : "false");
        }
    }
}
