namespace PRIRONOR.SDS.Client.Imp
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;

    using PRIRONOR.MimeTypes;
    using PRIRONOR.SDS.Client.Comm;
    using PRIRONOR.SDS.Client.Exceptions;
    using PRIRONOR.SDS.Client.Models;

    using Newtonsoft.Json;

    /// <summary>
    /// The implementation of TAC session
    /// </summary>
    internal class SdsTacSession : ISdsTacSession
    {
        #region Fields

        /// <summary>
        /// The indication that session is alive
        /// </summary>
        private volatile int _isAlive;

        /// <summary>
        /// The SDS client for communication
        /// </summary>
        private readonly ISimpleHttpClient _client;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SdsTacSession"/> class.
        /// </summary>
        /// <param name="token">TAC token for the session</param>
        /// <param name="httpClient">The communication client.</param>
        /// <exception cref="ArgumentNullException">
        /// Empty token supplied
        /// or
        /// Null client supplied
        /// </exception>
        internal SdsTacSession(string token, ISimpleHttpClient httpClient)
        {
            // Every request path contains the token, so an empty token would address the "tac"
            // collection itself instead of a session.
            if (string.IsNullOrEmpty(token))
            {
                throw new ArgumentNullException(nameof(token));
            }

            this._client = httpClient ?? throw new ArgumentNullException(nameof(httpClient));

            this.TacToken = token;
            // A new session starts alive, so calls made straight after construction pass
            // CheckSession without a round trip to the server.
            this.SetSessionAlive();
        }

        #endregion

        #region Interface Implementations

        #region ISdsTacSession

        /// <summary>
        /// Gets the TAC token.
        /// </summary>
        /// <value>
        /// The TAC token.
        /// </value>
        public string TacToken { get; }

        
        /// <summary>
        /// Gets a value indicating whether this session is alive.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is alive; otherwise, <c>false</c>.
        /// </value>
        public bool IsAlive => this._isAlive > 0;


        /// <summary>
        /// Uploads the file to the SDS with the specified role and name
        /// </summary>
        /// <param name="role">The role that the file should be accessible under in the SDS document.</param>
        /// <param name="fileContent">The file content.</param>
        /// <param name="fileName">The name of the file.</param>
        /// <param name="mimeType">The MIME type of the file</param>
        /// <param name="requestId">The optional tracing ID.</param>
        /// <param name="cancellationToken">The optional cancellation token.</param>
        /// <returns>The task.</returns>
        /// <exception cref="ArgumentNullException">Role or fileContent or mimeType is null</exception>
        /// <exception cref="ArgumentException">Invalid role name or mimeType</exception>
        /// <exception cref="UnexpectedResponseException">Server responded with unexpected status code</exception>
        /// <exception cref="ProblemException">
        /// Server encountered an error while processing the request
        /// or
        /// Invalid data has been sent in the request
        /// </exception>
        /// <exception cref="TacSessionNotFoundException">Specified TAC session not exists</exception>
        /// <exception cref="TacSessionEndedException">Current TAC session has already ended</exception>
        public async Task UploadFile(string role, Stream fileContent, string fileName, string mimeType, string requestId = null, CancellationToken cancellationToken = default)
        {
            // The session is checked before the arguments, so an ended session reports
            // TacSessionEndedException even when the arguments are also invalid.
            this.CheckSession();
            if (string.IsNullOrEmpty(role))
            {
                throw new ArgumentNullException(nameof(role));
            }

            if (fileContent == null)
            {
                throw new ArgumentNullException(nameof(fileContent));
            }

            if (string.IsNullOrEmpty(mimeType))
            {
                throw new ArgumentNullException(nameof(mimeType));
            }

            // The role is matched against the pattern only after the null check, because IsMatch
            // throws on null.
            if (!SdsApiConstants.RoleRegex.IsMatch(role))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Errors.InvalidRoleName, role));
            }

            // The role and token go into the path as raw text; the pattern check above is what
            // keeps the role a single path segment.
            using var request = new HttpRequestMessage(HttpMethod.Put, new Uri($"{SdsPathFactory.Tac}/{this.TacToken}/files/{role}", UriKind.Relative))
            {
                Content = new StreamContent(fileContent)
                {
                    Headers =
                        {
                            ContentType = new MediaTypeHeaderValue(mimeType),
                        },
                },
            };
            // A name is optional; when it is empty the header is left out and the server is sent
            // no name.
            if (!string.IsNullOrEmpty(fileName))
            {
                request.Headers.Add("X-Name", fileName);
            }

            if (!string.IsNullOrEmpty(requestId))
            {
                request.Headers.Add("X-Request-ID", requestId);
            }

            var response = await this._client.SendAsync(request, cancellationToken).ConfigureAwait(false);
            switch (response.StatusCode)
            {
                // Only 201 counts as success. A 200 from the server would fall to the default
                // branch and be reported as unexpected.
                case HttpStatusCode.Created:
                    return;

                case HttpStatusCode.BadRequest:
                    throw await ClientExceptionBuilder.BuildProblemException(response).ConfigureAwait(false);

                // A 404 is read as a missing session. Unlike AcceptChanges and CancelChanges, this
                // path does not mark the session dead.
                case HttpStatusCode.NotFound:
                    throw ClientExceptionBuilder.BuildTacNotFoundException(this.TacToken);

                default:
                    throw ClientExceptionBuilder.BuildUnexpectedResponseException(response.StatusCode);
            }
        }

        /// <summary>
        /// Uploads the file to the SDS with the specified role and name
        /// </summary>
        /// <param name="role">The role that the file should be accessible under in the SDS document.</param>
        /// <param name="filePath">The path to file.</param>
        /// <param name="mimeType">The optional MIME type of the file. <para />If not specified, this is extracted from the specified file name extension.</param>
        /// <param name="fileName">The optional name of the file. <para />If not specified, name is extracted from 'filePath' argument.</param>
        /// <param name="requestId">The optional tracing ID.</param>
        /// <param name="cancellationToken">The optional cancellation token.</param>
        /// <returns>The task.</returns>
        /// <exception cref="ArgumentNullException">
        /// Role is null or empty
        /// or
        /// Null file path supplied
        /// </exception>
        /// <exception cref="FileNotFoundException">File doesn't exist</exception>
        /// <exception cref="ArgumentException">
        /// Invalid file path
        /// or
        /// Cannot determine MIME type from extension and type is not set
        /// or
        /// Role is invalid
        /// </exception>
        /// <exception cref="UnexpectedResponseException">Server responded with unexpected status code</exception>
        /// <exception cref="ProblemException">
        /// Server encountered an error while processing the request
        /// or
        /// Invalid data has been sent in the request
        /// </exception>
        /// <exception cref="TacSessionNotFoundException">Specified TAC session not exists</exception>
        /// <exception cref="TacSessionEndedException">Current TAC session has already ended</exception>
        public async Task UploadFile(string role, string filePath, string mimeType = null, string fileName = null, string requestId = null, CancellationToken cancellationToken = default)
        {
            // The session is checked here and again in the stream overload. This early check
            // avoids opening the file for a session that has already ended.
            this.CheckSession();
            if (string.IsNullOrEmpty(role))
            {
                throw new ArgumentNullException(nameof(role));
            }

            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            // Only null triggers the fallback. An empty name supplied by the caller is not
            // replaced and fails on the next check.
            if (fileName == null)
            {
                // This returns an empty name when the path ends in a directory separator, for
                // example "C:\out\", which the next check rejects.
                fileName = Path.GetFileName(filePath);
            }

            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Errors.InvalidFilePathMissingFile, filePath), nameof(filePath));
            }

            // The extension lookup runs only when no MIME type is given, so a file without an
            // extension is fine once the caller supplies the type.
            if (string.IsNullOrEmpty(mimeType))
            {
                // The extension is taken from filePath, not from fileName, so an override name
                // does not change the detected type.
                var ext = Path.GetExtension(filePath);
                if (string.IsNullOrEmpty(ext))
                {
                    throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Errors.InvalidFilePathMissingExtension, filePath), nameof(filePath));
                }

                mimeType = FileExtToMimeTypeMapper.TryFindMimeTypeByExtension(ext);
                if (string.IsNullOrEmpty(mimeType))
                {
                    throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Errors.InvalidFilePathUnknownExtension, ext), nameof(filePath));
                }
            }

            // FileShare.ReadWrite lets the upload proceed while another process still holds the
            // file open for writing.
            using var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            // The file stream stays open until the upload completes, since it is disposed only
            // after this await.
            await this.UploadFile(role, fileStream, fileName, mimeType, requestId, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Uploads the PDF report file to the SDS
        /// </summary>
        /// <param name="filePath">The path to file.</param>
        /// <param name="fileName">The optional name of the file. <para />If not specified, name is extracted from 'filePath' argument.</param>
        /// <param name="requestId">The optional tracing ID.</param>
        /// <param name="cancellationToken">The optional cancellation token.</param>
        /// <returns>The task.</returns>
        /// <exception cref="ArgumentNullException">Null file path supplied</exception>
        /// <exception cref="FileNotFoundException">File doesn't exist</exception>
        /// <exception cref="ArgumentException">Invalid file path</exception>
        /// <exception cref="UnexpectedResponseException">Server responded with unexpected status code</exception>
        /// <exception cref="ProblemException">
        /// Server encountered an error while processing the request
        /// or
        /// Invalid data has been sent in the request
        /// </exception>
        /// <exception cref="TacSessionNotFoundException">Specified TAC session not exists</exception>
        /// <exception cref="TacSessionEndedException">Current TAC session has already ended</exception>
        public Task UploadPdfReport(string filePath, string fileName = null, string requestId = null, CancellationToken cancellationToken = default) =>
            this.UploadFile("report", filePath, "application/pdf", fileName, requestId, cancellationToken);

        /// <summary>
        /// Uploads the main XML data file to the SDS
        /// </summary>
        /// <param name="filePath">The path to file.</param>
        /// <param name="fileName">The optional name of the file. <para />If not specified, name is extracted from 'filePath' argument.</param>
        /// <param name="requestId">The optional tracing ID.</param>
        /// <param name="cancellationToken">The optional cancellation token.</param>
        /// <returns>The task.</returns>
        /// <exception cref="ArgumentNullException">Null file path supplied</exception>
        /// <exception cref="FileNotFoundException">File doesn't exist</exception>
        /// <exception cref="ArgumentException">Invalid file path</exception>
        /// <exception cref="UnexpectedResponseException">Server responded with unexpected status code</exception>
        /// <exception cref="ProblemException">
        /// Server encountered an error while processing the request
        /// or
        /// Invalid data has been sent in the request
        /// </exception>
        /// <exception cref="TacSessionNotFoundException">Specified TAC session not exists</exception>
        /// <exception cref="TacSessionEndedException">Current TAC session has already ended</exception>
        public Task UploadMainXml(string filePath, string fileName = null, string requestId = null, CancellationToken cancellationToken = default) =>
            this.UploadFile("maindata", filePath, "application/xml", fileName, requestId, cancellationToken);

        /// <summary>
        /// Uploads the transformed XML file to the SDS
        /// </summary>
        /// <param name="filePath">The path to file.</param>
        /// <param name="fileName">The optional name of the file. <para />If not specified, name is extracted from 'filePath' argument.</param>
        /// <param name="requestId">The optional tracing ID.</param>
        /// <param name="cancellationToken">The optional cancellation token.</param>
        /// <returns>The task.</returns>
        /// <exception cref="ArgumentNullException">Null file path supplied</exception>
        /// <exception cref="FileNotFoundException">File doesn't exist</exception>
        /// <exception cref="ArgumentException">Invalid file path</exception>
        /// <exception cref="UnexpectedResponseException">Server responded with unexpected status code</exception>
        /// <exception cref="ProblemException">
        /// Server encountered an error while processing the request
        /// or
        /// Invalid data has been sent in the request
        /// </exception>
        /// <exception cref="TacSessionNotFoundException">Specified TAC session not exists</exception>
        /// <exception cref="TacSessionEndedException">Current TAC session has already ended</exception>
        public Task UploadTransformedXml(string filePath, string fileName = null, string requestId = null, CancellationToken cancellationToken = default) =>
            this.UploadFile("txml", filePath, "application/xml", fileName, requestId, cancellationToken);

        /// <summary>
        /// Prepares the TAC with the file from another document.
        /// </summary>
        /// <param name="role">The role in current TAC to store the file with.</param>
        /// <param name="documentFileImportRequest">The file import request.</param>
        /// <param name="requestId">The optional tracing ID.</param>
        /// <param name="cancellationToken">The optional cancellation token.</param>
        /// <returns>The task.</returns>
        /// <exception cref="ArgumentNullException">Role is null
        /// or
        /// documentFileImportRequest is null</exception>
        /// <exception cref="UnexpectedResponseException">Server responded with unexpected status code</exception>
        /// <exception cref="TacSessionNotFoundException">Specified TAC session not exists</exception>
        /// <exception cref="TacSessionEndedException">Current TAC session has already ended</exception>
        /// <exception cref="ProblemException">
        /// Server encountered an error while processing the request
        /// or
        /// Invalid data has been sent in the request
        /// </exception>
        public async Task ImportFileFromAnotherDocument(string role, DocumentFileImportRequest documentFileImportRequest, string requestId = null, CancellationToken cancellationToken = default)
        {
            this.CheckSession();
            // Only null is rejected here, not empty, and the role is not matched against the
            // pattern. An empty role yields a path ending in "/imports/files/".
            if (role == null)
            {
                throw new ArgumentNullException(nameof(role));
            }

            if (documentFileImportRequest == null)
            {
                throw new ArgumentNullException(nameof(documentFileImportRequest));
            }

            using var request = new HttpRequestMessage(HttpMethod.Post, new Uri($"{SdsPathFactory.Tac}/{this.TacToken}/imports/files/{role}", UriKind.Relative));
            // The request object is sent as JSON with Newtonsoft's default settings, so its
            // property names go over the wire as declared.
            var documentJson = JsonConvert.SerializeObject(documentFileImportRequest);
            request.Content = new StringContent(documentJson, Encoding.UTF8, "application/json");
            if (!string.IsNullOrEmpty(requestId))
            {
                request.Headers.Add("X-Request-ID", requestId);
            }

            var response = await this._client.SendAsync(request, cancellationToken).ConfigureAwait(false);
            switch (response.StatusCode)
            {
                case HttpStatusCode.Created:
                    return;

                case HttpStatusCode.BadRequest:
                    throw await ClientExceptionBuilder.BuildProblemException(response).ConfigureAwait(false);

                case HttpStatusCode.NotFound:
                    throw ClientExceptionBuilder.BuildTacNotFoundException(this.TacToken);

                default:
                    throw ClientExceptionBuilder.BuildUnexpectedResponseException(response.StatusCode);
            }
        }

        /// <summary>
        /// Sets the document metadata to the SDS
        /// </summary>
        /// <param name="documentMetadata">The document metadata.</param>
        /// <param name="requestId">The optional tracing ID.</param>
        /// <param name="cancellationToken">The optional cancellation token.</param>
        /// <returns>The task.</returns>
        public async Task SetDocument(DocumentMeta documentMetadata, string requestId = null, CancellationToken cancellationToken = default)
        {
            // Metadata goes through the same session check, so it cannot be changed after
            // AcceptChanges or CancelChanges ends the session.
            this.CheckSession();
            if (documentMetadata == null)
            {
                throw new ArgumentNullException(nameof(documentMetadata));
            }

            using var request = new HttpRequestMessage(HttpMethod.Put, new Uri($"{SdsPathFactory.Tac}/{this.TacToken}/document", UriKind.Relative));
            var documentJson = JsonConvert.SerializeObject(documentMetadata);
            request.Content = new StringContent(documentJson, Encoding.UTF8, "application/json");
            if (!string.IsNullOrEmpty(requestId))
            {
                request.Headers.Add("X-Request-ID", requestId);
            }

            var response = await this._client.SendAsync(request, cancellationToken).ConfigureAwait(false);
            switch (response.StatusCode)
            {
                // Success here is 200 rather than 201, because PUT replaces existing metadata
                // instead of creating a resource.
                case HttpStatusCode.OK:
                    return;

                case HttpStatusCode.BadRequest:
                    throw await ClientExceptionBuilder.BuildProblemException(response).ConfigureAwait(false);

                case HttpStatusCode.NotFound:
                    throw ClientExceptionBuilder.BuildTacNotFoundException(this.TacToken);

                default:
                    throw ClientExceptionBuilder.BuildUnexpectedResponseException(response.StatusCode);
            }
        }

        /// <summary>
        /// Validates the existence of the TAC found by its token. Heartbeat function that shows that session is alive.
        /// </summary>
        /// <param name="requestId">The optional tracing ID.</param>
        /// <param name="cancellationToken">The optional cancellation token.</param>
        /// <returns>The task containing <c>true</c> if the TAC session exists; otherwise, <c>false</c>.</returns>
        public async Task<bool> CheckExists(string requestId = null, CancellationToken cancellationToken = default)
        {
            // This is the only call that skips CheckSession. A session already marked dead can
            // therefore be probed and revived by a 200.
            using var request = new HttpRequestMessage(HttpMethod.Head, new Uri($"{SdsPathFactory.Tac}/{this.TacToken}", UriKind.Relative));
            if (!string.IsNullOrEmpty(requestId))
            {
                request.Headers.Add("X-Request-ID", requestId);
            }

            var response = await this._client.SendAsync(request, cancellationToken).ConfigureAwait(false);
            switch (response.StatusCode)
            {
                case HttpStatusCode.OK:
                    // The alive flag follows the server: 200 sets it and 404 clears it, and any
                    // other code leaves it unchanged.
                    this.SetSessionAlive();
                    return true;

                case HttpStatusCode.NotFound:
                    this.SetSessionDead();
                    return false;

                default:
                    throw ClientExceptionBuilder.BuildUnexpectedResponseException(response.StatusCode);
            }
        }

        /// <summary>
        /// Accepts changes for immediate creation of new document <para />
        /// NOTE: This is immediate and binding action and metadata cannot be changed afterwards - TAC session will end here.
        /// </summary>
        /// <param name="requestId">The optional tracing ID.</param>
        /// <param name="cancellationToken">The optional cancellation token.</param>
        /// <returns>The document ID with revision.</returns>
        public Task<DocumentId> AcceptChanges(string requestId = null, CancellationToken cancellationToken = default)
            => this.AcceptChanges(AcceptTacAction.NewDocument, requestId, cancellationToken);

        /// <summary>
        /// Accepts changes for immediate creation of new document or document revision <para />
        /// NOTE: This is immediate and binding action and metadata cannot be changed afterwards - TAC session will end here.
        /// </summary>
        /// <param name="requestId">The optional tracing ID.</param>
        /// <param name="cancellationToken">The optional cancellation token.</param>
        /// <param name="action">The action determining the result of TAC acception.</param>
        /// <returns>The document ID with revision.</returns>
        /// <exception cref="UnexpectedResponseException">Server responded with unexpected status code</exception>
        /// <exception cref="TacSessionNotFoundException">Specified TAC session not exists</exception>
        /// <exception cref="TacSessionEndedException">Current TAC session has already ended</exception>
        /// <exception cref="ProblemException">Invalid data has been sent in the request</exception>
        public async Task<DocumentId> AcceptChanges(AcceptTacAction action, string requestId = null, CancellationToken cancellationToken = default)
        {
            // The action is mapped only after the session check, so an undefined enum value on an
            // ended session reports the ended session first.
            this.CheckSession();
            var actionStr = action switch
            {
                AcceptTacAction.NewDocument => "new",
                AcceptTacAction.NewRevision => "revision",
                _ => throw new ArgumentOutOfRangeException(nameof(action), action, null)
            };

            using var request = new HttpRequestMessage(HttpMethod.Put, new Uri($"{SdsPathFactory.Tac}/{this.TacToken}?action={actionStr}", UriKind.Relative));
            if (!string.IsNullOrEmpty(requestId))
            {
                request.Headers.Add("X-Request-ID", requestId);
            }

            var response = await this._client.SendAsync(request, cancellationToken).ConfigureAwait(false);
            switch (response.StatusCode)
            {
                case HttpStatusCode.Created:
                    {
                        // The session is marked dead before the body is parsed. Even if parsing
                        // fails, the server has already closed the session and no further calls
                        // are attempted.
                        this.SetSessionDead();
                        var resp = await JsonDeserializationHelper.DeserializeDynamic(response).ConfigureAwait(false);
                        if (resp == null)
                        {
                            throw ClientExceptionBuilder.BuildEmptyResponseJsonExpectedException();
                        }

                        var documentId = (string)resp.documentId;
                        // The revision is cast to int and then to uint, so a negative value in the
                        // JSON wraps, for example -1 becomes 4294967295.
                        var revision = (int)resp.revision;
                        return new DocumentId(documentId, (uint)revision);
                    }

                // A 400 leaves the session alive, so the caller can correct the data and accept
                // again.
                case HttpStatusCode.BadRequest:
                    throw await ClientExceptionBuilder.BuildProblemException(response).ConfigureAwait(false);

                case HttpStatusCode.NotFound:
                    this.SetSessionDead();
                    throw ClientExceptionBuilder.BuildTacNotFoundException(this.TacToken);

                // A 409 means the target document or revision already exists. The session stays
                // alive, so the caller can still cancel or choose the other action.
                case HttpStatusCode.Conflict:
                    var (docId, rev) = await JsonDeserializationHelper.GetDocumentIdAndRevisionFromProblemResponse(response).ConfigureAwait(false);
                    throw ClientExceptionBuilder.BuildDocumentAlreadyExistsException(docId, rev);

                default:
                    throw ClientExceptionBuilder.BuildUnexpectedResponseException(response.StatusCode);
            }
        }

        /// <summary>
        /// Cancels all changes by closing the TAC session
        /// </summary>
        /// <param name="requestId">The optional tracing ID.</param>
        /// <param name="cancellationToken">The optional cancellation token.</param>
        public async Task CancelChanges(string requestId = null, CancellationToken cancellationToken = default)
        {
            this.CheckSession();
            using var request = new HttpRequestMessage(HttpMethod.Delete, new Uri($"{SdsPathFactory.Tac}/{this.TacToken}", UriKind.Relative));
            if (!string.IsNullOrEmpty(requestId))
            {
                request.Headers.Add("X-Request-ID", requestId);
            }

            var response = await this._client.SendAsync(request, cancellationToken).ConfigureAwait(false);
            switch (response.StatusCode)
            {
                // Only 204 confirms cancellation. Any other code except 404 leaves the session
                // alive, so the cancel can be retried.
                case HttpStatusCode.NoContent:
                    this.SetSessionDead();
                    return;

                case HttpStatusCode.NotFound:
                    // A 404 also marks the session dead, since there is nothing left on the server
                    // to cancel.
                    this.SetSessionDead();
                    throw ClientExceptionBuilder.BuildTacNotFoundException(this.TacToken);

                default:
                    throw ClientExceptionBuilder.BuildUnexpectedResponseException(response.StatusCode);
            }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Sets the session state to dead.
        /// </summary>
        private void SetSessionDead()
        {
            // Interlocked gives an atomic write with a full fence. Together with the volatile
            // reads, a flag change on one thread is seen by the others.
            Interlocked.Exchange(ref this._isAlive, 0);
        }

        /// <summary>
        /// Sets the session state to alive.
        /// </summary>
        private void SetSessionAlive()
        {
            Interlocked.Exchange(ref this._isAlive, 1);
        }

        /// <summary>
        /// Checks the session.
        /// </summary>
        /// <exception cref="TacSessionEndedException">Current TAC session has already ended</exception>
        private void CheckSession()
        {
            // This reads the flag once without a lock. A concurrent accept or cancel can still end
            // the session after the check passes, and the server then answers 404.
            if (this._isAlive == 0)
            {
                throw ClientExceptionBuilder.BuildTacSessionEndedException(this.TacToken);
            }
        }

        #endregion
    }
}
