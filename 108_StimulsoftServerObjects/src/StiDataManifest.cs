/*
 * Manifest for a data item, adding a query text and a table name.
 */
namespace Stimulsoft.Server.Objects
{
    public class StiDataManifest : StiItemManifest
    {
        public string Query { get; set; }

        public string TableName { get; set; }
    }
}
