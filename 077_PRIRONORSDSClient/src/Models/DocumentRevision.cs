/*
 * One entry of a document's revision history: its number, its creation time and the By value.
 */
using System;

namespace PRIRONOR.SDS.Client.Models
{
    public class DocumentRevision
    {
        public int Revision { get; set; }
        public DateTime Created { get; set; }
        public string By { get; set; }
    }
}
