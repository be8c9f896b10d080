using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PRIRONOR.SDS.Client.Query.Filter;

namespace PRIRONOR.SDS.Client.Query
{
    /// <summary>
    /// A query for documents: the page (offset and limit), the sort keys and the filters, sent as the query string of the
    /// documents' address.
    /// </summary>
    public class DocumentQueryRequest
    {
        public uint Offset { get; set; }

        public uint Limit { get; set; } = 20;

        public IList<DocumentQuerySortElement> Sort { get; } = new List<DocumentQuerySortElement>();

        public IList<DocumentFilterElement> Filter { get; } = new List<DocumentFilterElement>();

        /// <summary>
        /// offset=…&amp;limit=…[&amp;sort=key,-key][&amp;filter parameters], each value escaped.
        /// </summary>
        public string BuildQueryString()
        {
            var parameters = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("offset", Offset.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("limit", Limit.ToString(CultureInfo.InvariantCulture))
            };
            if (Sort.Count > 0)
                parameters.Add(new KeyValuePair<string, string>("sort", string.Join(",", Sort.Select(s => s.ToQueryValue()))));
            foreach (var element in Filter)
                parameters.AddRange(element.ToQueryParameters());

            return string.Join("&", parameters.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value ?? string.Empty)));
        }
    }
}
