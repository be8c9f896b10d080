namespace PRIRONOR.SDS.Client
{
    /// <summary>
    /// The messages of the client's errors (format strings).
    /// </summary>
    internal static class Errors
    {
        internal static string UnexpectedResponse => "The document service answered with an unexpected status: {0}.";
        internal static string InternalServerError => "The document service failed with an internal error.";
        internal static string DocumentFileNotFound => "The file '{0}' of document '{1}' was not found.";
        internal static string DocumentNotFound => "The document '{0}' was not found.";
        internal static string DocumentAlreadyExists => "The document '{0}' (revision {1}) already exists.";
        internal static string FileRoleAlreadyExists => "A file of role '{0}' already exists in document '{1}'.";
        internal static string TacNotFound => "The TAC session '{0}' was not found.";
        internal static string TacSessionEnded => "The TAC session '{0}' has ended.";
        internal static string EmptyResponseJsonExpected => "The document service answered with content where none was expected.";
        internal static string InvalidRoleName => "'{0}' is not a valid file role.";
        internal static string InvalidFilePathMissingFile => "The file '{0}' does not exist.";
        internal static string InvalidFilePathMissingExtension => "The file '{0}' has no extension to tell its type by.";
        internal static string InvalidFilePathUnknownExtension => "The type of files with the extension '{0}' is not known.";
    }
}
