/*
 * Describes one document file by its role, type, name and size in bytes.
 */
namespace PRIRONOR.SDS.Client.Imp
{
    internal class DocumentFileDto
    {
        public string Role { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public long Size { get; set; }
    }
}
