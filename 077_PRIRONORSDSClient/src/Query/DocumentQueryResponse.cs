using System.Collections.Generic;
using System.Linq;
using PRIRONOR.SDS.Client.Comm;
using PRIRONOR.SDS.Client.Imp;

namespace PRIRONOR.SDS.Client.Query
{
    /// <summary>
    /// A page of a query's documents and the number of all documents that meet it.
    /// </summary>
    public class DocumentQueryResponse
    {
        private DocumentQueryResponse(IReadOnlyList<ISdsDocument> documents, uint total)
        {
            Documents = documents;
            Total = total;
        }

        public IReadOnlyList<ISdsDocument> Documents { get; }

        public uint Total { get; }

        internal static DocumentQueryResponse FromDto(QueryResponseDto dto, ISimpleHttpClient client)
        {
            var documents = dto.Documents.Select(d => (ISdsDocument)new SdsDocument(client, d)).ToList();
            return new DocumentQueryResponse(documents.AsReadOnly(), dto.Total);
        }
    }
}
