using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using PRIRONOR.SDS.Client.Models;
using PRIRONOR.SDS.Client.Query;

namespace PRIRONOR.SDS.Client
{
    /// <summary>
    /// The client of the document service's REST API.
    /// </summary>
    public interface ISdsClient : IDisposable
    {
        Task<ISdsDocument> GetDocument(string documentId, uint? revision = null, string requestId = null, CancellationToken cancellationToken = default);

        Task<ISdsDocument> TryGetDocument(string documentId, uint? revision = null, string requestId = null, CancellationToken cancellationToken = default);

        Task<bool> CheckDocumentExists(string documentId, uint? revision = null, string requestId = null, CancellationToken cancellationToken = default);

        Task<DocumentFileContent> GetDocumentFileContent(string documentId, string role, uint? revision = null, string requestId = null, CancellationToken cancellationToken = default);

        Task AddFileToDocument(string documentId, string role, Stream fileContent, string mimeType, string name, uint? revision = null, string requestId = null, CancellationToken cancellationToken = default);

        Task<DocumentFileContent> TryGetDocumentFileContent(string documentId, string role, uint? revision = null, string requestId = null, CancellationToken cancellationToken = default);

        Task<bool> CheckDocumentFileExists(string documentId, string role, uint? revision = null, string requestId = null, CancellationToken cancellationToken = default);

        Task<DocumentQueryResponse> QueryDocuments(DocumentQueryRequest request, CancellationToken cancellationToken, string requestId = null);

        Task<ISdsTacSession> BeginTacSession(string callerId, CancellationToken cancellationToken, string requestId = null);
    }
}
