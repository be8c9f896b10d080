// Stand-in: an entry of the Google Docs cloud client (see StiGoogleDocsProvider): its title, id, kind and links.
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
    }
}
