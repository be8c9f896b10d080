/*
 * Presents paged query results as one lazy sequence of documents, requesting each page from a
 * client that this collection creates and owns. Enumeration sets the builder's offset to the
 * number of documents already yielded, and stops once that count reaches the reported total or a
 * page comes back empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PRIRONOR.SDS.Client.Comm;
using PRIRONOR.SDS.Client.Query.Builder;

namespace PRIRONOR.SDS.Client.Imp
{
    internal sealed class DocumentCollection : IEnumerable<ISdsDocument>, IDisposable
    {
        private readonly QueryRequestBuilder _queryRequestBuilder;
        private readonly SdsClient            _sdsClient;

        public DocumentCollection(ISimpleHttpClient httpClient, QueryRequestBuilder queryRequestBuilder)
        {
            _queryRequestBuilder = queryRequestBuilder;
            _sdsClient           = new SdsClient(httpClient);
        }

        public IEnumerator<ISdsDocument> GetEnumerator()
        {
            uint offset = 0;
            bool @continue;
            
            do
            {
                // Blocks until the page arrives. Example: after two pages of 50, the offset is
                // 100.
                var resp = Task.Run(() => _sdsClient.QueryDocuments(_queryRequestBuilder.Offset(offset).Build(), System.Threading.CancellationToken.None)).Result;
                    
                foreach (var document in resp.Documents)
                {
                    offset++;
                    yield return document;
                }

                // The empty-page check ends the loop even when the reported total is never
                // reached.
                @continue = offset < resp.Total && resp.Documents.Any();
            }
            while (@continue);
        }

        IEnumerator IEnumerable.GetEnumerator()
            => GetEnumerator();

        /// <summary>
        /// Disposes the client created in the constructor.
        /// </summary>
        public void Dispose()
            => _sdsClient.Dispose();
    }
}
