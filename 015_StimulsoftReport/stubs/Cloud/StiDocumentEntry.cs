// Stand-in: an entry of the Google Docs cloud client (see StiGoogleDocsProvider): its title, id, kind and links, its
// documents when it is a collection; its kind read from its content type and its title's extension.
using System.Collections.Generic;
using System.IO;

namespace Stimulsoft.Cloud.GoogleDocs
{
    public class StiDocumentEntry
    {
        public string Title { get; set; }

        public string ResourceId { get; set; }

        public string ContentType { get; set; }

        public string ContentURL { get; set; }

        public string EditURL { get; set; }

        public string SelfURL { get; set; }

        public string EditMediaURL { get; set; }

        public List<StiDocumentEntry> Documents { get; } = new List<StiDocumentEntry>();

        public StiDocumentEntry CollectionEntry { get; set; }

        public bool IsCollection => ContentType == "folder";

        public bool IsReportTemplate => !IsCollection && HasExtension(".mrt", ".mrz", ".mrx");

        public bool IsReportDocument => !IsCollection && HasExtension(".mdc", ".mdz", ".mdx");

        public bool IsText => !IsCollection && HasExtension(".txt");

        public bool IsFile => ContentType == "file";

        public string GetImageKey()
        {
            if (IsCollection) return "collection";
            if (IsReportTemplate) return "reporttemplate";
            if (IsReportDocument) return "reportdocument";
            if (IsText) return "text";
            return "file";
        }

        private bool HasExtension(params string[] extensions)
        {
            var ext = Path.GetExtension(Title ?? string.Empty).ToLowerInvariant();
            return System.Array.IndexOf(extensions, ext) != -1;
        }
    }
}
