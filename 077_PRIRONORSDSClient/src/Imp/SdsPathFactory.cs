namespace PRIRONOR.SDS.Client.Imp
{
    using System;

    /// <summary>
    /// SDS client path factory
    /// </summary>
    internal static class SdsPathFactory
    {
        #region Class Properties

        /// <summary>
        /// The request URI for TAC session
        /// </summary>
        public static Uri Tac => new Uri("tac", UriKind.Relative);
        
        /// <summary>
        /// Gets the documents.
        /// </summary>
        public static Uri Documents => new Uri("docs", UriKind.Relative);

        /// <summary>
        /// Returns path for <see cref="Documents"/> with applied query string
        /// </summary>
        /// <param name="queryString">The query string.</param>
        /// <returns>The relative URI.</returns>
        internal static Uri GetDocumentsQueryUri(string queryString) => 
            string.IsNullOrEmpty(queryString) ? Documents : new Uri(Documents + "?" + queryString, UriKind.Relative);

        /// <summary>
        /// Returns path to file in the SDS document
        /// </summary>
        /// <param name="documentId">The document identifier.</param>
        /// <param name="role">The file role.</param>
        /// <param name="revision">The document revision.</param>
        /// <returns>The relative URI.</returns>
        internal static Uri GetDocumentFileUri(string documentId, string role, uint? revision) =>
            revision == null ? new Uri(Documents + "/" + documentId + "/files/" + role, UriKind.Relative)
                : new Uri($"{Documents}/{documentId}/files/{role}?revision={revision.Value}", UriKind.Relative);

        /// <summary>
        /// Returns path to document
        /// </summary>
        /// <param name="documentId">The document identifier.</param>
        /// <param name="revision">The document revision.</param>
        /// <returns>The relative URI.</returns>
        internal static Uri GetDocumentUri(string documentId, uint? revision) =>
            revision == null ? new Uri(Documents + "/" + documentId, UriKind.Relative)
                : new Uri($"{Documents}/{documentId}?revision={revision.Value}", UriKind.Relative);
        #endregion
    }
}
