using System.IO;
using System.Threading;
using System.Threading.Tasks;
using PRIRONOR.SDS.Client.Models;

namespace PRIRONOR.SDS.Client
{
    /// <summary>
    /// A TAC session: the files and meta data of a document are put together in it, then accepted as a new document or
    /// revision, or cancelled.
    /// </summary>
    public interface ISdsTacSession
    {
        string TacToken { get; }

        bool IsAlive { get; }

        Task UploadFile(string role, Stream fileContent, string fileName, string mimeType, string requestId = null, CancellationToken cancellationToken = default);

        Task UploadFile(string role, string filePath, string mimeType = null, string fileName = null, string requestId = null, CancellationToken cancellationToken = default);

        Task UploadPdfReport(string filePath, string fileName = null, string requestId = null, CancellationToken cancellationToken = default);

        Task UploadMainXml(string filePath, string fileName = null, string requestId = null, CancellationToken cancellationToken = default);

        Task UploadTransformedXml(string filePath, string fileName = null, string requestId = null, CancellationToken cancellationToken = default);

        Task ImportFileFromAnotherDocument(string role, DocumentFileImportRequest documentFileImportRequest, string requestId = null, CancellationToken cancellationToken = default);

        Task SetDocument(DocumentMeta documentMetadata, string requestId = null, CancellationToken cancellationToken = default);

        Task<bool> CheckExists(string requestId = null, CancellationToken cancellationToken = default);

        Task<DocumentId> AcceptChanges(string requestId = null, CancellationToken cancellationToken = default);

        Task<DocumentId> AcceptChanges(AcceptTacAction action, string requestId = null, CancellationToken cancellationToken = default);

        Task CancelChanges(string requestId = null, CancellationToken cancellationToken = default);
    }
}
