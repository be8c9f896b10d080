/*
 * Accumulates paging, sort order and filters for a document query and turns them into a
 * DocumentQueryRequest. The paging setters overwrite earlier values, while sort and filter calls
 * append. Build copies the current state into a new request each time it is called.
 */
using System;
using System.Collections.Generic;

namespace PRIRONOR.SDS.Client.Query.Builder
{
    public class QueryRequestBuilder
    {
        private uint _offset;
        private uint? _limit;

        private readonly List<DocumentQuerySortElement> _sort = new List<DocumentQuerySortElement>();

        private readonly List<Filter.DocumentFilterElement> _filter = new List<Filter.DocumentFilterElement>();

        public QueryRequestBuilder Offset(uint offsetCount)
        {
            _offset = offsetCount;
            return this;
        }

        public QueryRequestBuilder Limit(uint limit)
        {
            // Values above 100 throw, so a request asks for at most 100 documents; 0 is accepted.
            if (limit > 100) throw new ArgumentOutOfRangeException(nameof(limit));
            _limit = limit;
            return this;
        }

        public QueryRequestBuilder OrderBy(DocumentSortAttribute attribute)
        {
            return OrderBy(attribute, SortDirection.Ascending);
        }

        public QueryRequestBuilder OrderByDescending(DocumentSortAttribute attribute)
        {
            return OrderBy(attribute, SortDirection.Descending);
        }

        /// <summary>
        /// Sort elements keep the order in which they were added.
        /// </summary>
        public QueryRequestBuilder OrderBy(DocumentSortAttribute attribute, SortDirection direction)
        {
            _sort.Add(new DocumentQuerySortElement
            {
                Direction = direction,
                SortBy = attribute
            });
            return this;
        }

        /// <summary>
        /// Runs the callback on a fresh QueryFilterBuilder and appends its elements, so several
        /// FilterBy calls add up.
        /// </summary>
        public QueryRequestBuilder FilterBy(Action<QueryFilterBuilder> buildFilterAction)
        {
            if (buildFilterAction == null) throw new ArgumentNullException(nameof(buildFilterAction));
            var builder = new QueryFilterBuilder();
            buildFilterAction.Invoke(builder);
            foreach (var filterElement in builder.FilterElements)
            {
                _filter.Add(filterElement);
            }
            return this;
        }

        public DocumentQueryRequest Build()
        {
            // An unset limit becomes 20 and an unset offset stays 0, so Build() on a new builder
            // gives Limit 20 and Offset 0.
            var request = new DocumentQueryRequest 
            {
                Limit = _limit ?? 20,
                Offset = _offset
            };
            foreach (var sortElement in _sort)
            {
                request.Sort.Add(sortElement);
            }
            foreach (var filterElement in _filter)
            {
                request.Filter.Add(filterElement);
            }
            return request;
        }
    }
}
