using System;
using System.Collections.Generic;
using System.Globalization;

namespace PRIRONOR.SDS.Client.Query.Filter
{
    /// <summary>
    /// The attribute compares with the date and time: name=op:yyyy-MM-ddTHH:mm:ssZ (in UTC).
    /// </summary>
    public class DateFilterElement : DocumentFilterElement
    {
        public DateFilterElement(DocumentQueryAttribute attribute, FilterOperator op, DateTime value) : base(attribute)
        {
            Operator = op;
            Value = value;
        }

        public FilterOperator Operator { get; }

        public DateTime Value { get; }

        internal override IEnumerable<KeyValuePair<string, string>> ToQueryParameters()
        {
            yield return new KeyValuePair<string, string>(ParameterName,
                ToOperatorName(Operator) + ":" + Value.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture));
        }
    }
}
