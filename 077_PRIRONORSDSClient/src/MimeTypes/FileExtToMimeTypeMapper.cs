using System;
using System.Collections.Generic;

namespace PRIRONOR.MimeTypes
{
    /// <summary>
    /// The media types of the file extensions the document service keeps.
    /// </summary>
    public static class FileExtToMimeTypeMapper
    {
        private static readonly Dictionary<string, string> Types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".pdf", "application/pdf" },
            { ".xml", "application/xml" },
            { ".json", "application/json" },
            { ".txt", "text/plain" },
            { ".csv", "text/csv" },
            { ".html", "text/html" },
            { ".htm", "text/html" },
            { ".png", "image/png" },
            { ".jpg", "image/jpeg" },
            { ".jpeg", "image/jpeg" },
            { ".gif", "image/gif" },
            { ".zip", "application/zip" }
        };

        /// <summary>
        /// The media type of an extension (with or without its dot), or null for one not known.
        /// </summary>
        public static string TryFindMimeTypeByExtension(string extension)
        {
            if (string.IsNullOrEmpty(extension))
                return null;
            if (!extension.StartsWith("."))
                extension = "." + extension;
            return Types.TryGetValue(extension, out var type) ? type : null;
        }
    }
}
