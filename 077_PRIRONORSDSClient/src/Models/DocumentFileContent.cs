/*
 * Bundles a file's content stream with its MIME type, name and size, and owns the stream:
 * disposing this object disposes the stream.
 */
using System;
using System.IO;

namespace PRIRONOR.SDS.Client.Models
{
    public sealed class DocumentFileContent : IDisposable
    {
        /// <summary>
        /// Only the stream is required; a null name or MIME type is accepted.
        /// </summary>
        internal DocumentFileContent(Stream content, string mimeType, string name, long size)
        {
            Content = content ?? throw new ArgumentNullException(nameof(content));
            MimeType = mimeType;
            Name = name;
            Size = size;
        }

        public Stream Content { get; }
        public string MimeType { get; }
        public string Name { get; }
        public long Size { get; }

        public void Dispose()
        {
            Content.Dispose();
        }
    }
}
