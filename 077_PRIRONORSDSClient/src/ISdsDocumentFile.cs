using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace PRIRONOR.SDS.Client
{
    /// <summary>
    /// A file of a document: its role, type, name and size, and its content.
    /// </summary>
    public interface ISdsDocumentFile
    {
        string DocumentId { get; }
        uint DocumentRevision { get; }
        string Role { get; }
        string Type { get; }
        string Name { get; }
        long Size { get; }
        Uri ResourceUri { get; }

        Task<Stream> DownloadContent(string requestId = null, CancellationToken cancellationToken = default);

        Task DownloadToFile(string filePath, string requestId = null, CancellationToken cancellationToken = default);
    }
}
