using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using PRIRONOR.Certificates;
using PRIRONOR.CertificatePrintouts.MetaInfo;
using PRIRONOR.SDS.Client.Models;

namespace PRIRONOR.SDS.Client
{
    /// <summary>
    /// A document of the document service (one revision), with its files.
    /// </summary>
    public interface ISdsDocument
    {
        string DocumentId { get; }
        uint Revision { get; }
        string ParentDocumentId { get; }
        string Type { get; }
        string CustomerId { get; }
        string CustomerName { get; }
        string TechnicianId { get; }
        string TechnicianName { get; }
        string ServiceProviderId { get; }
        CertificateLanguage? Language { get; }
        bool Canceled { get; }
        string ConfigVersion { get; }
        string ServiceTool { get; }
        DateTime ReportDate { get; }
        DateTime Created { get; }
        string CreatedBy { get; }
        SignificantVersion? ModelVersion { get; }
        PrintoutPackageId? PrintoutId { get; }
        IReadOnlyCollection<string> Tags { get; }
        IReadOnlyCollection<Device> Devices { get; }
        IReadOnlyDictionary<string, ISdsDocumentFile> Files { get; }
        IReadOnlyCollection<DocumentRevision> Revisions { get; }

        IEnumerable<ISdsDocument> FetchChildren();

        Task AddFile(string role, Stream content, string mimeType, string fileName, string requestId = null, CancellationToken cancellationToken = default);

        Task AddTags(string[] tags, string requestId = null, CancellationToken cancellationToken = default);

        Task AddTag(string tag, string requestId = null, CancellationToken cancellationToken = default);

        Task RemoveTags(string[] tags, string requestId = null, CancellationToken cancellationToken = default);

        Task RemoveTag(string tag, string requestId = null, CancellationToken cancellationToken = default);
    }
}
