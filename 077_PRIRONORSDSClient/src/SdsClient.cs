using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using PRIRONOR.SDS.Client.Comm;
using PRIRONOR.SDS.Client.Exceptions;
using PRIRONOR.SDS.Client.Imp;
using PRIRONOR.SDS.Client.Models;
using PRIRONOR.SDS.Client.Query;
using Newtonsoft.Json;

namespace PRIRONOR.SDS.Client
{
    /// <summary>
    /// Client for the SDS REST API.
    /// </summary>
    public class SdsClient : ISdsClient, IDisposable
    {
        /// <summary>
        /// This client is owned by SdsClient and disposed with it. That includes a client passed to
        /// the internal constructor, so a test double is disposed too.
        /// </summary>
        private readonly ISimpleHttpClient _client;

        /// <summary>
        /// Initializes a new instance of the <see cref="SdsClient"/> class.
        /// </summary>
        /// <param name="serverUri">The base URI of the SDS REST server.</param>
        public SdsClient(Uri serverUri)
        {
            _client = new SimpleHttpClient(serverUri);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SdsClient"/> class.
        /// Internal, but accessible from unit tests.
        /// </summary>
        /// <param name="client">SDS communication client.</param>
        internal SdsClient(ISimpleHttpClient client)
        {
            // The public constructor creates its own client. Only this injected path needs a null
            // check, because a null client would fail later on the first request.
            _client = client ?? throw new ArgumentNullException(nameof(client));
        }

        /// <summary>
        /// Gets the most recent document with the given ID.
        /// If no such document exists, <see cref="SdsException"/> is thrown.
        /// </summary>
        /// <param name="documentId">The document ID to look for.</param>
        /// <param name="revision">Specific revision to retrieve, or null for the most recent one.</param>
        /// <param name="requestId">Optional Request ID, which is used for tracing.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The most recent document with the given ID</returns>
        /// <exception cref="ArgumentNullException"><paramref name="documentId"/> is null.</exception>
        /// <exception cref="SdsException">Server returned some unexpected response</exception>
        /// <exception cref="TaskCanceledException">The task has been canceled by <paramref name="cancellationToken"/></exception>
        /// <seealso cref="TryGetDocument"/> 
        public async Task<ISdsDocument> GetDocument(string documentId, uint? revision = null, string requestId = null, CancellationToken cancellationToken = default)
        {
            // The Try variant does all validation and HTTP handling. This method only turns its
            // null into a not-found exception.
            var document = await TryGetDocument(documentId, revision, requestId, cancellationToken).ConfigureAwait(false);
            if (document == null)
                throw ClientExceptionBuilder.BuildDocumentNotFoundException(documentId);
            return document;
        }

        /// <summary>
        /// Gets the most recent document with the given ID.
        /// Returns null if no such document exists.
        /// </summary>
        /// <param name="documentId">The document ID to look for.</param>
        /// <param name="revision">Specific revision to retrieve, or null for the most recent one.</param>
        /// <param name="requestId">Optional Request ID, which is used for tracing.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The most recent document with the given ID, or null</returns>
        /// <exception cref="ArgumentNullException"><paramref name="documentId"/> is null.</exception>
        /// <exception cref="SdsException">Server returned some unexpected response</exception>
        /// <exception cref="TaskCanceledException">The task has been canceled by <paramref name="cancellationToken"/></exception>
        /// <seealso cref="GetDocument"/>
        public async Task<ISdsDocument> TryGetDocument(string documentId, uint? revision = null, string requestId = null, CancellationToken cancellationToken = default)
        {
            // The empty string is rejected as well as null, and both raise ArgumentNullException.
            // Callers catching ArgumentException still see it.
            if (string.IsNullOrEmpty(documentId))
                throw new ArgumentNullException(nameof(documentId));

            using (var request = new HttpRequestMessage(HttpMethod.Get, SdsPathFactory.GetDocumentUri(documentId, revision)))
            {
                // The tracing header is added only when a non-empty ID is given, so an empty
                // requestId behaves like null.
                if (!string.IsNullOrEmpty(requestId))
                    request.Headers.Add("X-Request-ID", requestId);

                // ConfigureAwait(false) keeps continuations off the caller's synchronisation
                // context. This avoids deadlocks when a UI or ASP.NET caller blocks on the task.
                var response = await _client.SendAsync(request, cancellationToken).ConfigureAwait(false);

                switch (response.StatusCode)
                {
                case HttpStatusCode.OK:
                    {
                        var msgJson = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        // The whole body is buffered as a string before deserialising, which suits
                        // small JSON documents. File content uses the stream path below instead.
                        var msg = JsonConvert.DeserializeObject<DocumentDto>(msgJson);

                        // The returned document is given the same underlying client that this
                        // instance disposes in Dispose.
                        return new SdsDocument(_client, msg);
                    }
                // 404 is the only status that maps to "absent". Every other status except 200
                // throws, so null here always means not found, never a failed call.
                case HttpStatusCode.NotFound:
                    return null;
                case HttpStatusCode.InternalServerError:
                    throw ClientExceptionBuilder.BuildInternalServerErrorException();
                default:
                    throw ClientExceptionBuilder.BuildUnexpectedResponseException(response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Determines, whether a document exists or not.
        /// </summary>
        /// <param name="documentId">The document ID to check.</param>
        /// <param name="revision">Specific revision to check, or null for the most recent one.</param>
        /// <param name="requestId">Optional Request ID, which is used for tracing.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns><c>true</c> if a document with the given ID exists, <c>false</c> otherwise.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="documentId"/> is null.</exception>
        /// <exception cref="SdsException">Server returned some unexpected response</exception>
        /// <exception cref="TaskCanceledException">The task has been canceled by <paramref name="cancellationToken"/></exception>
        public async Task<bool> CheckDocumentExists(string documentId, uint? revision = null, string requestId = null, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(documentId))
                throw new ArgumentNullException(nameof(documentId));

            // HEAD returns status only, so no content is read. Existence is decided purely by 200
            // versus 404.
            using (var request = new HttpRequestMessage(HttpMethod.Head, SdsPathFactory.GetDocumentUri(documentId, revision)))
            {
                if (!string.IsNullOrEmpty(requestId))
                    request.Headers.Add("X-Request-ID", requestId);

                var response = await _client.SendAsync(request, cancellationToken).ConfigureAwait(false);

                switch (response.StatusCode)
                {
                case HttpStatusCode.OK:
                    return true;
                case HttpStatusCode.NotFound:
                    return false;
                case HttpStatusCode.InternalServerError:
                    throw ClientExceptionBuilder.BuildInternalServerErrorException();
                default:
                    throw ClientExceptionBuilder.BuildUnexpectedResponseException(response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Gets the most recent file content of the document with the given ID and role.
        /// If no such file exists, <see cref="SdsException"/> is thrown.
        /// </summary>
        /// <param name="documentId">The document ID to look for.</param>
        /// <param name="role">The desired role (Signature, Original, Print).</param>
        /// <param name="revision">Specific revision to retrieve, or null for the most recent one.</param>
        /// <param name="requestId">Optional Request ID, which is used for tracing.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Instance of <see cref="DocumentFileContent"/></returns>
        /// <exception cref="ArgumentNullException"><paramref name="documentId"/> or <paramref name="role"/> is null.</exception>
        /// <exception cref="SdsException">Server returned some unexpected response</exception>
        /// <exception cref="TaskCanceledException">The task has been canceled by <paramref name="cancellationToken"/></exception>
        /// <seealso cref="TryGetDocumentFileContent"/> 
        public async Task<DocumentFileContent> GetDocumentFileContent(string documentId, string role, uint? revision = null, string requestId = null, CancellationToken cancellationToken = default)
        {
            // A null result means the server answered 404 for this document, role and revision. It
            // is reported as a missing file, not a missing document.
            var fileContent = await TryGetDocumentFileContent(documentId, role, revision, requestId, cancellationToken).ConfigureAwait(false);
            if (fileContent == null)
                throw ClientExceptionBuilder.BuildDocumentFileNotFoundException(documentId, role);
            return fileContent;
        }

        /// <summary>
        /// Uploads a file with the given role to the document with the given ID.
        /// If the document does not exist or the role is already taken, <see cref="SdsException"/> is thrown.
        /// </summary>
        /// <param name="documentId">The document ID to look for.</param>
        /// <param name="role">The desired role (Signature, Original, Print).</param>
        /// <param name="fileContent">The file to upload.</param>
        /// <param name="mimeType">The MIME type of the uploaded file</param>
        /// <param name="name">The original filename of the uploaded file</param>
        /// <param name="revision">Specific revision to add the file to, or null for the most recent one.</param>
        /// <param name="requestId">Optional Request ID, which is used for tracing.</param>
        /// <param name="cancellationToken">The cancellation token.</param> 
        /// <returns>Task</returns>
        /// <exception cref="ArgumentNullException"><paramref name="documentId"/>, <paramref name="role"/>, <paramref name="mimeType"/> or <paramref name="fileContent"/> is null.</exception>
        /// <exception cref="SdsException">Server returned some unexpected response</exception>
        /// <exception cref="TaskCanceledException">The task has been canceled by <paramref name="cancellationToken"/></exception>
        public async Task AddFileToDocument(string documentId, string role, System.IO.Stream fileContent, string mimeType, string name, uint? revision = null, string requestId = null, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(documentId))
                throw new ArgumentNullException(nameof(documentId));
            // All arguments are validated before the request is built, so a bad argument never
            // leaves a half-sent upload or a disposed caller stream.
            if (string.IsNullOrEmpty(role))
                throw new ArgumentNullException(nameof(role));
            if (string.IsNullOrEmpty(mimeType))
                throw new ArgumentNullException(nameof(mimeType));
            if (fileContent == null)
                throw new ArgumentNullException(nameof(fileContent));

            // Disposing the request at the end of this block also disposes the StreamContent and,
            // with it, the caller's fileContent stream. StreamContent sends from the stream's
            // current position, so a stream that was already read to its end uploads an empty
            // body.
            using (var request = new HttpRequestMessage(HttpMethod.Put, SdsPathFactory.GetDocumentFileUri(documentId, role, revision)) { Content = new StreamContent(fileContent) })
            {
                // MediaTypeHeaderValue accepts only a bare media type such as "application/pdf". A
                // value with parameters, such as "text/plain; charset=utf-8", throws
                // FormatException before anything is sent.
                request.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(mimeType);
                if (!string.IsNullOrEmpty(name))
                    request.Content.Headers.Add("X-Name", name);
                if (!string.IsNullOrEmpty(requestId))
                    request.Headers.Add("X-Request-ID", requestId);

                var response = await _client.SendAsync(request, cancellationToken).ConfigureAwait(false);

                switch (response.StatusCode)
                {
                // Only 204 counts as a successful upload. A 200 or 201 from the server falls
                // through to the default case and is reported as an unexpected response.
                case HttpStatusCode.NoContent:
                    return;
                // The server's 404 does not say whether the document or the revision is missing.
                // Both surface as document-not-found.
                case HttpStatusCode.NotFound:
                    throw ClientExceptionBuilder.BuildDocumentNotFoundException(documentId);
                // 409 is taken to mean that this document revision already has a file in the given
                // role. Files in a role are never replaced by this call.
                case HttpStatusCode.Conflict:
                    throw ClientExceptionBuilder.BuildFileRoleAlreadyExistsException(documentId, role);
                case HttpStatusCode.InternalServerError:
                    throw ClientExceptionBuilder.BuildInternalServerErrorException();
                default:
                    throw ClientExceptionBuilder.BuildUnexpectedResponseException(response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Gets the most recent file content of the document with the given ID and role.
        /// Returns null if no such file exists.
        /// </summary>
        /// <param name="documentId">The document ID to look for.</param>
        /// <param name="role">The requested role (Signature, Original, Process, Print).</param>
        /// <param name="revision">Specific revision to retrieve, or null for the most recent one.</param>
        /// <param name="requestId">Optional Request ID, which is used for tracing.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Instance of <see cref="DocumentFileContent"/></returns>
        /// <exception cref="ArgumentNullException"><paramref name="documentId"/> is null.</exception>
        /// <exception cref="SdsException">Server returned some unexpected response</exception>
        /// <exception cref="TaskCanceledException">The task has been canceled by <paramref name="cancellationToken"/></exception>
        /// <seealso cref="GetDocumentFileContent"/>
        public async Task<DocumentFileContent> TryGetDocumentFileContent(string documentId, string role, uint? revision = null, string requestId = null, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(documentId))
                throw new ArgumentNullException(nameof(documentId));
            // Role is required for file lookups because it forms part of the file URI together
            // with the document ID and the optional revision.
            if (string.IsNullOrEmpty(role))
                throw new ArgumentNullException(nameof(role));

            using (var request = new HttpRequestMessage(HttpMethod.Get, SdsPathFactory.GetDocumentFileUri(documentId, role, revision)))
            {
                if (!string.IsNullOrEmpty(requestId))
                    request.Headers.Add("X-Request-ID", requestId);

                var response = await _client.SendAsync(request, cancellationToken).ConfigureAwait(false);

                switch (response.StatusCode)
                {
                case HttpStatusCode.OK:
                    {
                        // Absent headers become empty strings rather than null, so
                        // DocumentFileContent always receives non-null name and MIME type.
                        string fileName = response.Content.Headers.ContentDisposition?.FileName ?? string.Empty;
                        // -1 means the response carried no Content-Length header, for example a
                        // chunked response. Callers must not treat it as a size.
                        long length = response.Content.Headers.ContentLength ?? -1;
                        string mimeType = response.Content.Headers.ContentType?.MediaType ?? string.Empty;
                        // The response is deliberately not disposed, because disposing it would
                        // close the content stream handed to DocumentFileContent. Only the request
                        // is released by the using block.
                        return new DocumentFileContent(
                            await response.Content.ReadAsStreamAsync().ConfigureAwait(false),
                            mimeType, 
                            fileName,
                            length);
                    }
                case HttpStatusCode.NotFound:
                    return null;
                case HttpStatusCode.InternalServerError:
                    throw ClientExceptionBuilder.BuildInternalServerErrorException();
                default:
                    throw ClientExceptionBuilder.BuildUnexpectedResponseException(response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Checks whether a document file exists.
        /// </summary>
        /// <param name="documentId">The document ID to look for.</param>
        /// <param name="role">The requested role (Signature, Original, Print).</param>
        /// <param name="revision">Specific revision to check, or null for the most recent one.</param>
        /// <param name="requestId">Optional Request ID, which is used for tracing.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns><c>true</c> if document file with such role exists, <c>false</c> otherwise</returns>
        /// <exception cref="ArgumentNullException"><paramref name="documentId"/> is null.</exception>
        /// <exception cref="SdsException">Server returned some unexpected response</exception>
        /// <exception cref="TaskCanceledException">The task has been canceled by <paramref name="cancellationToken"/></exception>
        public async Task<bool> CheckDocumentFileExists(string documentId, string role, uint? revision = null, string requestId = null, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(documentId))
                throw new ArgumentNullException(nameof(documentId));
            if (string.IsNullOrEmpty(role))
                throw new ArgumentNullException(nameof(role));

            using (var request = new HttpRequestMessage(HttpMethod.Head, SdsPathFactory.GetDocumentFileUri(documentId, role, revision)))
            {
                if (!string.IsNullOrEmpty(requestId))
                    request.Headers.Add("X-Request-ID", requestId);

                var response = await _client.SendAsync(request, cancellationToken).ConfigureAwait(false);

                switch (response.StatusCode)
                {
                case HttpStatusCode.OK:
                    return true;
                case HttpStatusCode.NotFound:
                    return false;
                case HttpStatusCode.InternalServerError:
                    throw ClientExceptionBuilder.BuildInternalServerErrorException();
                default:
                    throw ClientExceptionBuilder.BuildUnexpectedResponseException(response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Queries documents from the SDS storage.
        /// </summary>
        /// <param name="request">Query.</param>
        /// <param name="requestId">Optional Request ID, which is used for tracing.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Response containing obtained documents that meet the request.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="request"/> is null.</exception>
        /// <exception cref="SdsException">Server returned some unexpected response</exception>
        /// <exception cref="TaskCanceledException">The task has been canceled by <paramref name="cancellationToken"/></exception>
        public async Task<DocumentQueryResponse> QueryDocuments(DocumentQueryRequest request, CancellationToken cancellationToken, string requestId = null)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            // The query string is built entirely by the request object. This method only places it
            // on the query endpoint.
            var queryString = request.BuildQueryString();
            var requestUri = SdsPathFactory.GetDocumentsQueryUri(queryString);

            using (var httpRequest = new HttpRequestMessage(HttpMethod.Get, requestUri))
            {
                if (!string.IsNullOrEmpty(requestId))
                    httpRequest.Headers.Add("X-Request-ID", requestId);

                var response = await _client.SendAsync(httpRequest, cancellationToken).ConfigureAwait(false);

                switch (response.StatusCode)
                {
                // There is no NotFound case here. A 404 from the query endpoint goes to the
                // default case and throws instead of yielding an empty result.
                case HttpStatusCode.OK:
                {
                    var msgJson = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    var queryResponseDto = JsonConvert.DeserializeObject<QueryResponseDto>(msgJson);

                    // Documents in the query result are bound to the same underlying client, just
                    // like those returned by TryGetDocument.
                    return DocumentQueryResponse.FromDto(queryResponseDto, _client);
                }
                case HttpStatusCode.InternalServerError:
                    throw ClientExceptionBuilder.BuildInternalServerErrorException();
                // Unlike the other status codes, a 400 carries a body describing the problem. The
                // exception is built asynchronously from that body, so it must be awaited before
                // it is thrown.
                case HttpStatusCode.BadRequest:
                    throw await ClientExceptionBuilder.BuildProblemException(response).ConfigureAwait(false);
                default:
                    throw ClientExceptionBuilder.BuildUnexpectedResponseException(response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Initiates new TAC session.
        /// </summary>
        /// <param name="callerId">ID of the caller. Providing it is compulsory. It must be listed when requesting new API key in PKQC (Digital Signing Key web administration).</param>
        /// <param name="requestId">Optional Request ID, which is used for tracing.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>A handle to a successfully created TAC session.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="callerId"/> is null.</exception>
        /// <exception cref="SdsException">Server returned some unexpected response</exception>
        /// <exception cref="TaskCanceledException">The task has been canceled by <paramref name="cancellationToken"/></exception>
        public async Task<ISdsTacSession> BeginTacSession(string callerId, CancellationToken cancellationToken, string requestId = null)
        {
            if (string.IsNullOrEmpty(callerId))
                throw new ArgumentNullException(nameof(callerId));

            using (var request = new HttpRequestMessage(HttpMethod.Post, SdsPathFactory.Tac))
            {
                // X-Caller-ID is always sent. The check above guarantees it is non-empty, since an
                // empty header value would not identify a caller.
                request.Headers.Add("X-Caller-ID", callerId);
                if (!string.IsNullOrEmpty(requestId))
                    request.Headers.Add("X-Request-ID", requestId);

                var response = await _client.SendAsync(request, cancellationToken).ConfigureAwait(false);

                switch (response.StatusCode)
                {
                // Only 201 means a session was created. The body is used as the raw token string,
                // without JSON decoding.
                case HttpStatusCode.Created:
                    {
                        var token = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        return new SdsTacSession(token, _client);
                    }
                case HttpStatusCode.InternalServerError:
                    throw ClientExceptionBuilder.BuildInternalServerErrorException();
                default:
                    throw ClientExceptionBuilder.BuildUnexpectedResponseException(response.StatusCode);
                }
            }
        }

        #region IDisposable

        /// <summary>
        /// Internal implementation of disposal pattern.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // There is nothing unmanaged to release, so the finalizer path (disposing false) does
            // nothing.
            if (disposing)
            {
                _client.Dispose();
            }
        }

        /// <summary>
        /// Performs disposal of this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // SuppressFinalize prevents a finalizer declared by a derived class from running again
            // after explicit disposal.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
