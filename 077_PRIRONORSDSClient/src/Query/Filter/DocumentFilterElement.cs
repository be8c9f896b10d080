using System.Collections.Generic;

namespace PRIRONOR.SDS.Client.Query.Filter
{
    /// <summary>
    /// A filter of a query on one attribute; it gives its query parameters.
    /// </summary>
    public abstract class DocumentFilterElement
    {
        protected DocumentFilterElement(DocumentQueryAttribute attribute)
        {
            Attribute = attribute;
        }

        public DocumentQueryAttribute Attribute { get; }

        protected string ParameterName => ToParameterName(Attribute.ToString());

        internal abstract IEnumerable<KeyValuePair<string, string>> ToQueryParameters();

        internal static string ToParameterName(string name) => char.ToLowerInvariant(name[0]) + name.Substring(1);

        internal static string ToOperatorName(FilterOperator op)
        {
            switch (op)
            {
                case FilterOperator.NotEqual: return "ne";
                case FilterOperator.LessThan: return "lt";
                case FilterOperator.LessThanOrEqual: return "le";
                case FilterOperator.GreaterThan: return "gt";
                case FilterOperator.GreaterThanOrEqual: return "ge";
                default: return "eq";
            }
        }
    }
}
