namespace PRIRONOR.SDS.Client.Exceptions
{
    using System;
    using System.Globalization;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;
    using PRIRONOR.SDS.Client.Imp;

    /// <summary>
    /// Builds exceptions for client library.
    /// </summary>
    internal static class ClientExceptionBuilder
    {
        #region Class Methods

        /// <summary>
        /// Builds the unexpected response exception.
        /// </summary>
        /// <param name="responseCode">The response code.</param>
        /// <returns>The exception.</returns>
        [Obsolete("Will be deleted. Use BuildProblemException.")]
        public static Exception BuildUnexpectedResponseException(HttpStatusCode responseCode)
        {
            // ReceivedCode carries the numeric status so callers can branch on it without parsing
            // the message.
            return new UnexpectedResponseException(string.Format(CultureInfo.CurrentCulture, Errors.UnexpectedResponse, responseCode))
            {
                ReceivedCode = responseCode
            };
        }

        /// <summary>
        /// Builds the internal server error exception.
        /// </summary>
        /// <returns>The exception</returns>
        [Obsolete("Will be deleted. Use BuildProblemException.")]
        public static Exception BuildInternalServerErrorException()
        {
            return new InternalServerErrorException(string.Format(CultureInfo.CurrentCulture, Errors.InternalServerError));
        }

        /// <summary>
        /// The builds the document not found exception.
        /// </summary>
        /// <param name="documentId">The document ID.</param>
        /// <param name="role">The role.</param>
        /// <returns>The exception.</returns>
        [Obsolete("Will be deleted. Use BuildProblemException and in case of not found status code use something like BuildDocumentFileNotFoundException.")]
        public static Exception BuildDocumentNotFoundException(string documentId, string role)
        {
            // The document ID and role are passed to the format in the opposite order from
            // BuildDocumentFileNotFoundException, although both use the same resource.
            return new DocumentFileNotFoundException(string.Format(CultureInfo.CurrentCulture,
                Errors.DocumentFileNotFound, documentId, role))
            {
                DocumentId = documentId,
                Role = role,
            };
        }

        /// <summary>
        /// Builds the problem exception.
        /// </summary>
        /// <param name="dto">The DTO describing the problem.</param>
        /// <returns>The exception.</returns>
        public static Exception BuildProblemException(ProblemDetails dto)
        {
            // A null DTO yields a ProblemException with no details rather than an exception of its
            // own, so callers always get something to throw.
            if (dto != null)
            {
                // The Detail text becomes the message. A null Detail becomes empty so the
                // exception message is never null.
                return new ProblemException(dto.Detail ?? string.Empty)
                {
                    Title = dto.Title,
                    ProblemType = dto.Type,
                    Status = dto.Status,
                };
            }

            return new ProblemException();
        }

        /// <summary>
        /// Builds the problem exception.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <returns>The exception; an <see cref="ArgumentNullException"/> when the response is null.</returns>
        public static async Task<Exception> BuildProblemException(HttpResponseMessage response)
        {
            // The null-response exception is returned, not thrown, so the caller throws it in the
            // same throw expression as any other result.
            if (response == null)
            {
                return new ArgumentNullException(nameof(response));
            }

            // The details come from the response body, so the body is read here and cannot be read
            // again afterwards.
            var problem = await JsonDeserializationHelper.GetProblemDetailsFromResponse(response).ConfigureAwait(false);
            return BuildProblemException(problem);
        }

        /// <summary>
        /// The builds the TAC session not found exception.
        /// </summary>
        /// <param name="tacToken">The TAC token.</param>
        /// <returns>The exception.</returns>
        [Obsolete("Will be deleted. Use BuildProblemException.")]
        public static Exception BuildTacNotFoundException(string tacToken)
        {
            return new TacSessionNotFoundException(string.Format(CultureInfo.CurrentCulture, Errors.TacNotFound, tacToken))
            {
                TacToken = tacToken
            };
        }

        /// <summary>
        /// The builds the document not found exception.
        /// </summary>
        /// <param name="documentId">The document ID.</param>
        /// <returns>The exception.</returns>
        [Obsolete("Will be deleted. Use BuildProblemException.")]
        public static Exception BuildDocumentNotFoundException(string documentId)
        {
            return new SdsDocumentNotFoundException(string.Format(CultureInfo.CurrentCulture,
                Errors.DocumentNotFound, documentId))
            {
                ServiceDocumentId = documentId
            };
        }

        /// <summary>
        /// The builds the document file not found exception.
        /// </summary>
        /// <param name="documentId">The document ID.</param>
        /// <param name="role">The role.</param>
        /// <returns>The exception.</returns>
        [Obsolete("Will be deleted. Use BuildProblemException.")]
        public static Exception BuildDocumentFileNotFoundException(string documentId, string role)
        {
            return new DocumentFileNotFoundException(string.Format(CultureInfo.CurrentCulture,
                Errors.DocumentFileNotFound, role, documentId)) { DocumentId = documentId, Role = role };
        }

        /// <summary>
        /// Builds the TAC session ended exception.
        /// </summary>
        /// <param name="tacToken">The TAC token.</param>
        /// <returns>The exception.</returns>
        public static Exception BuildTacSessionEndedException(string tacToken)
        {
            return new TacSessionEndedException(string.Format(CultureInfo.CurrentCulture, Errors.TacSessionEnded, tacToken))
            {
                TacToken = tacToken
            };
        }

        /// <summary>
        /// Builds the file role already exists exception.
        /// </summary>
        /// <param name="documentId">The document identifier.</param>
        /// <param name="role">The file role.</param>
        /// <returns>The exception.</returns>
        [Obsolete("Will be deleted. Use BuildProblemException.")]
        public static Exception BuildFileRoleAlreadyExistsException(string documentId, string role)
        {
            return new FileRoleAlreadyExistsException(string.Format(CultureInfo.CurrentCulture, Errors.FileRoleAlreadyExists, role, documentId))
            {
                DocumentId = documentId,
                FileRole = role
            };
        }

        /// <summary>
        /// The builds the document already exists exception.
        /// </summary>
        /// <param name="documentId">The document ID.</param>
        /// <param name="revision">The optional revision.</param>
        /// <returns>The exception.</returns>
        [Obsolete("Will be deleted. Use BuildProblemException.")]
        public static Exception BuildDocumentAlreadyExistsException(string documentId, uint? revision)
        {
            // A null revision is formatted as empty text in the message, while the Revision
            // property stays null.
            return new DocumentAlreadyExistsException(string.Format(CultureInfo.CurrentCulture,
                Errors.DocumentAlreadyExists, documentId, revision)) { DocumentId = documentId, Revision = revision };
        }

        /// <summary>
        /// The builds the empty response JSON expected exception.
        /// </summary>
        /// <returns>The exception.</returns>
        [Obsolete("Will be deleted. Use BuildProblemException.")]
        public static Exception BuildEmptyResponseJsonExpectedException()
        {
            return new InvalidResponseException(Errors.EmptyResponseJsonExpected);
        }
        #endregion
    }
}
