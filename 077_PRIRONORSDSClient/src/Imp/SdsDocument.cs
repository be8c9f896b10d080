/*
 * Presents one stored document as a read-only object and sends the calls that change it on the
 * server. The constructor validates the wrapped DocumentDto and derives the parsed values once;
 * plain values are read straight from the DTO on each access. The mutating methods each send one
 * HTTP request through the shared ISimpleHttpClient and map the status code to a normal return or
 * an exception. They leave this object's Tags and Files unchanged. FetchChildren hands a
 * parent-filtered query to DocumentCollection instead of sending a request itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using PRIRONOR.Certificates;
using PRIRONOR.CertificatePrintouts.MetaInfo;
using PRIRONOR.SDS.Client.Comm;
using PRIRONOR.SDS.Client.Exceptions;
using PRIRONOR.SDS.Client.Models;
using PRIRONOR.SDS.Client.Query.Builder;
using PRIRONOR.ValueMap;
using PRIRONOR.ValueMap.EnumConverting;
using Newtonsoft.Json;

namespace PRIRONOR.SDS.Client.Imp
{
    internal class SdsDocument : ISdsDocument
    {
        /// <summary>
        /// Created once and shared by all instances; converts the DTO's language string into a
        /// CertificateLanguage.
        /// </summary>
        private static readonly IEnumConverter<CertificateLanguage> LangConverter =
            CachedEnumConverter.Create<CertificateLanguage>(StringCase.Lower);

        private readonly ISimpleHttpClient _httpClient;
        private readonly DocumentDto _documentDto;

        internal SdsDocument(ISimpleHttpClient httpClient, DocumentDto documentDto)
        {
            _httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
            // Assigned before the ID and type checks and before Files is built, since DocumentId
            // and Revision read through this field.
            _documentDto = documentDto ?? throw new ArgumentNullException(nameof(documentDto));
            // DocumentId and Type are the only values the constructor requires; an empty one
            // throws ArgumentException with no message.
            if (string.IsNullOrEmpty(documentDto.DocumentId)) throw new ArgumentException(null, nameof(documentDto));
            if (string.IsNullOrEmpty(documentDto.Type)) throw new ArgumentException(null, nameof(documentDto));

            // Model version, printout and language are optional: a missing or unparsable value
            // leaves the property null rather than throwing.
            if (!string.IsNullOrEmpty(documentDto.ModelVersion) &&
                SignificantVersion.TryParse(documentDto.ModelVersion, out var modelVersion))
            {
                ModelVersion = modelVersion;
            }
            // PrintoutId needs both a name and a parsable version; a name without a version leaves
            // it null.
            if (!string.IsNullOrEmpty(documentDto.PrintoutName) && !string.IsNullOrEmpty(documentDto.PrintoutVersion) &&
                SignificantVersion.TryParse(documentDto.PrintoutVersion, out var printoutVersion))
            {
                PrintoutId = new PrintoutPackageId(documentDto.PrintoutName, printoutVersion);
            }

            if (!string.IsNullOrEmpty(documentDto.Language) && LangConverter.TryConvertToEnum(documentDto.Language, out var language))
            {
                Language = language;
            }

            // AsReadOnly wraps the DTO's lists without copying them, so these views follow any
            // later change to those lists.
            Tags = documentDto.Tags.AsReadOnly();
            Devices = documentDto.Devices.AsReadOnly();
            // Files is keyed by role ignoring case, so "PDF" and "pdf" hit the same entry. Two
            // files whose roles match that way make ToDictionary throw ArgumentException, and a
            // null role throws ArgumentNullException.
            Files =
                new ReadOnlyDictionary<string, ISdsDocumentFile>(documentDto.Files.ToDictionary(
                    x => x.Role,
                    x => (ISdsDocumentFile) new SdsDocumentFile(x, _httpClient, DocumentId, Revision),
                    StringComparer.InvariantCultureIgnoreCase));
            Revisions = documentDto.Revisions.AsReadOnly();
        }

        public string DocumentId => _documentDto.DocumentId;

        public uint Revision => (uint) _documentDto.Revision;

        public string ParentDocumentId => _documentDto.ParentDocumentId;

        public string Type => _documentDto.Type;

        public string CustomerId => _documentDto.CustomerId;

        public string CustomerName => _documentDto.CustomerName;

        public string TechnicianId => _documentDto.TechnicianId;

        public string TechnicianName => _documentDto.TechnicianName;

        public string ServiceProviderId => _documentDto.ServiceProviderId;

        /// <summary>
        /// Null when the DTO had no language or had one the converter did not recognise.
        /// </summary>
        public CertificateLanguage? Language { get; }

        public bool Canceled => _documentDto.Canceled;

        public string ConfigVersion => _documentDto.ConfigVersion;

        public string ServiceTool => _documentDto.ServiceTool;

        public DateTime ReportDate => _documentDto.ReportDate;

        public DateTime Created => _documentDto.Created;

        public string CreatedBy => _documentDto.CreatedBy;

        public SignificantVersion? ModelVersion { get; }

        public PrintoutPackageId? PrintoutId { get; }

        public IReadOnlyCollection<string> Tags { get; }

        public IReadOnlyCollection<Device> Devices { get; }

        public IReadOnlyDictionary<string, ISdsDocumentFile> Files { get; }

        public IReadOnlyCollection<DocumentRevision> Revisions { get; }

        /// <summary>
        /// Builds a query with limit 100 and offset 0, filtered on this document's ID and revision
        /// (for example the revision 3 is sent as "3"), and leaves running it to
        /// DocumentCollection.
        /// </summary>
        public IEnumerable<ISdsDocument> FetchChildren() => new DocumentCollection(_httpClient,
            new QueryRequestBuilder().Limit(100).Offset(0).FilterBy(b => b.Parent(DocumentId, Revision)));

        /// <summary>
        /// Uploads content as the file for role with a PUT to docs/{DocumentId}/files/{role}. The
        /// role must be non-empty and match RoleRegex, which also keeps it a single path segment.
        /// fileName and requestId are sent as headers only when they are non-empty.
        /// </summary>
        public async Task AddFile(string role, Stream content, string mimeType, string fileName, string requestId = null,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // An empty role or MIME type throws ArgumentNullException, just as a null one does.
            if (string.IsNullOrEmpty(role)) throw new ArgumentNullException(nameof(role));
            if (content == null) throw new ArgumentNullException(nameof(content));
            if (string.IsNullOrEmpty(mimeType)) throw new ArgumentNullException(nameof(mimeType));
            if (!SdsApiConstants.RoleRegex.IsMatch(role))
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                    Errors.InvalidRoleName, role));

            // Disposing the request at the end of the block also disposes its StreamContent, and
            // with it the caller's stream.
            using (var request = new HttpRequestMessage(HttpMethod.Put, new Uri($"docs/{DocumentId}/files/{role}", UriKind.Relative))
            {
                Content = new StreamContent(content)
                {
                    Headers =
                    {
                        ContentType = new MediaTypeHeaderValue(mimeType)
                    }
                }
            })
            {
                if (!string.IsNullOrEmpty(fileName)) request.Headers.Add(SdsApiConstants.FileNameHeaderName, fileName);
                if (!string.IsNullOrEmpty(requestId)) request.Headers.Add(SdsApiConstants.RequestIdHeaderName, requestId);
                var response = await _httpClient.SendAsync(request, cancellationToken).ConfigureAwait(false);
                // Only 200 counts as success. 404 means the document was not found, 409 means the
                // role already holds a file, and any other status throws an unexpected-response
                // exception.
                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                        break;
                    case HttpStatusCode.NotFound:
                        throw ClientExceptionBuilder.BuildDocumentNotFoundException(DocumentId);
                    case HttpStatusCode.Conflict:
                        throw ClientExceptionBuilder.BuildFileRoleAlreadyExistsException(DocumentId, role);
                    default:
                        throw ClientExceptionBuilder.BuildUnexpectedResponseException(response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Posts the tags as a JSON array, e.g. ["a","b"], to docs/{DocumentId}/tags. A null or
        /// empty array throws ArgumentNullException; success is 200 only, and 404 is reported as a
        /// missing document.
        /// </summary>
        public async Task AddTags(string[] tags, string requestId = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (tags == null || tags.Length == 0) throw new ArgumentNullException(nameof(tags));
            var json = JsonConvert.SerializeObject(tags);
            using (var request =
                new HttpRequestMessage(HttpMethod.Post, new Uri($"docs/{DocumentId}/tags", UriKind.Relative))
                {
                    Content = new StringContent(json)
                })
            {
                var response = await _httpClient.SendAsync(request, cancellationToken).ConfigureAwait(false);
                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                        break;
                    case HttpStatusCode.NotFound:
                        throw ClientExceptionBuilder.BuildDocumentNotFoundException(DocumentId);
                    default:
                        throw ClientExceptionBuilder.BuildUnexpectedResponseException(response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Wraps one non-empty tag in an array and delegates to AddTags, so the status handling is
        /// the same.
        /// </summary>
        public Task AddTag(string tag, string requestId = null, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(tag)) throw new ArgumentNullException(nameof(tag));
            return AddTags(new []{tag}, requestId, cancellationToken);
        }

        /// <summary>
        /// Sends the same JSON array body as AddTags but with DELETE, and here success is 204 No
        /// Content rather than 200.
        /// </summary>
        public async Task RemoveTags(string[] tags, string requestId = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (tags == null || tags.Length == 0) throw new ArgumentNullException(nameof(tags));
            var json = JsonConvert.SerializeObject(tags);
            using (var request =
                new HttpRequestMessage(HttpMethod.Delete, new Uri($"docs/{DocumentId}/tags", UriKind.Relative))
                {
                    Content = new StringContent(json)
                })
            {
                var response = await _httpClient.SendAsync(request, cancellationToken).ConfigureAwait(false);
                switch (response.StatusCode)
                {
                    case HttpStatusCode.NoContent:
                        break;
                    case HttpStatusCode.NotFound:
                        throw ClientExceptionBuilder.BuildDocumentNotFoundException(DocumentId);
                    default:
                        throw ClientExceptionBuilder.BuildUnexpectedResponseException(response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Single-tag form of RemoveTags; a null or empty tag throws before any request is sent.
        /// </summary>
        public Task RemoveTag(string tag, string requestId = null, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(tag)) throw new ArgumentNullException(nameof(tag));
            return RemoveTags(new []{tag}, requestId, cancellationToken);
        }
    }
}
