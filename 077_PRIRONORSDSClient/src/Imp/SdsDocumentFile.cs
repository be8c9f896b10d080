namespace PRIRONOR.SDS.Client.Imp
{
    using System;
    using System.IO;
    using System.Net;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;

    using PRIRONOR.SDS.Client.Comm;
    using PRIRONOR.SDS.Client.Exceptions;

    /// <summary>
    /// SDS document file
    /// </summary>
    internal class SdsDocumentFile : ISdsDocumentFile
    {
        #region Fields

        /// <summary>
        /// The communication client
        /// </summary>
        private readonly ISimpleHttpClient _client;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SdsDocumentFile"/> class.
        /// </summary>
        /// <param name="dto">The dto describing the file.</param>
        /// <param name="httpClient">The communication client.</param>
        /// <param name="documentId">The document identifier.</param>
        /// <param name="revision">The document revision.</param>
        /// <exception cref="ArgumentNullException">
        /// DTO cannot be null
        /// or
        /// httpClient cannot be null
        /// or
        /// role cannot be null or empty
        /// or
        /// documentId cannot be null
        /// </exception>
        internal SdsDocumentFile(
            DocumentFileDto dto,
            ISimpleHttpClient httpClient,
            string documentId,
            uint revision)
        {
            // The DTO is checked first because its Role is read before any other field is stored.
            if (dto == null)
            {
                throw new ArgumentNullException(nameof(dto));
            }

            // A null client is rejected here rather than on the first download, so a bad file
            // object cannot be built at all.
            this._client = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
            // An empty role would produce a path ending in "/files/" with no role, so it is
            // refused as if it were null.
            if (string.IsNullOrEmpty(dto.Role))
            {
                // The parameter name is the DTO and the message names Role, since the fault is
                // inside the DTO rather than in a separate argument.
                throw new ArgumentNullException(nameof(dto), nameof(dto.Role));
            }

            // The revision needs no check because uint cannot be negative; zero is kept and sent
            // as "revision=0".
            this.DocumentId = documentId ?? throw new ArgumentNullException(nameof(documentId));
            this.DocumentRevision = revision;
            this.Role = dto.Role;
            this.Type = dto.Type;
            this.Name = dto.Name;
            this.Size = dto.Size;
        }

        #endregion

        #region Interface Implementations

        #region ISdsDocumentFile

        /// <summary>
        /// Gets the document identifier
        /// </summary>
        public string DocumentId { get; }

        /// <summary>
        /// Gets the document revision the file belongs to
        /// </summary>
        public uint DocumentRevision { get; }

        /// <summary>
        /// Gets the role of the file
        /// </summary>
        public string Role { get; }

        /// <summary>
        /// Gets the MIME type
        /// </summary>
        public string Type { get; }

        /// <summary>
        /// Gets the file's name
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the file's size
        /// </summary>
        public long Size { get; }

        /// <summary>
        /// Gets the resource URI.
        /// </summary>
        public Uri ResourceUri =>
            new Uri(this._client.BaseUri, SdsPathFactory.GetDocumentFileUri(this.DocumentId, this.Role, this.DocumentRevision));

        /// <summary>
        /// Downloads the file content in form of stream
        /// </summary>
        /// <param name="requestId">The optional tracing ID.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>
        /// The task containing the file's content in form of stream. You should dispose it after use.
        /// </returns>
        /// <exception cref="InternalServerErrorException">Server responded with 'InternalServerError' HTTP status code</exception>
        /// <exception cref="UnexpectedResponseException">Server responded with unexpected HTTP status code</exception>
        public async Task<Stream> DownloadContent(string requestId = null, CancellationToken cancellationToken = default)
        {
            // The revision is always passed, so the request is pinned to the revision this file
            // was read from, never the latest one.
            var requestUri = SdsPathFactory.GetDocumentFileUri(this.DocumentId, this.Role, this.DocumentRevision);
            using var request = new HttpRequestMessage(HttpMethod.Get, requestUri);
            if (!string.IsNullOrEmpty(requestId))
            {
                request.Headers.Add("X-Request-ID", requestId);
            }

            // The response is not disposed here because the returned stream reads from its
            // content; the caller owns that stream.
            var response = await this._client.SendAsync(request, cancellationToken).ConfigureAwait(false);
            switch (response.StatusCode)
            {
                case HttpStatusCode.OK:
                    // Only 200 yields content; every other code, including 404, ends in an
                    // exception.
                    return await response.Content.ReadAsStreamAsync().ConfigureAwait(false);

                // A 500 gets its own exception type so callers can tell server failure from other
                // unexpected codes.
                case HttpStatusCode.InternalServerError:
                    throw ClientExceptionBuilder.BuildInternalServerErrorException();

                default:
                    throw ClientExceptionBuilder.BuildUnexpectedResponseException(response.StatusCode);
            }
        }

        /// <summary>
        /// Downloads the SDS document file content to the specified file.
        /// </summary>
        /// <param name="filePath">The path to the destination file.</param>
        /// <param name="requestId">The optional tracing ID.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>The task.</returns>
        /// <exception cref="IOException">On failed access to destination file</exception>
        /// <exception cref="InternalServerErrorException">Server responded with 'InternalServerError' HTTP status code</exception>
        /// <exception cref="UnexpectedResponseException">Server responded with unexpected HTTP status code</exception>
        public async Task DownloadToFile(string filePath, string requestId = null, CancellationToken cancellationToken = default)
        {
            // An empty path is reported as ArgumentNullException, matching how null is reported.
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            // The target file is created, or truncated, before the download starts, so a failed
            // request leaves an empty or partial file behind. FileShare.Read lets other readers
            // open it during the copy.
            using var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.Read);
            // This is disposed before the file stream, because using declarations dispose in
            // reverse order.
            using var documentFileStream = await this.DownloadContent(requestId, cancellationToken).ConfigureAwait(false);
            // 81920 is the usual CopyToAsync buffer size; it is passed only because the overload
            // that takes a cancellation token also requires it.
            await documentFileStream.CopyToAsync(fileStream, 81920, cancellationToken).ConfigureAwait(false);
        }

        #endregion

        #endregion
    }
}
