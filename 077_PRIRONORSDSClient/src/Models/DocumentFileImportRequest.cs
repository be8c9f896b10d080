/*
 * Points at a file in a source document by document ID, optional revision and file role.
 */
namespace PRIRONOR.SDS.Client.Models
{
    public class DocumentFileImportRequest
    {
        public string SourceDocumentId { get; set; }
        public uint? SourceDocumentRevision { get; set; }
        public string SourceDocumentFileRole { get; set; }
    }
}
