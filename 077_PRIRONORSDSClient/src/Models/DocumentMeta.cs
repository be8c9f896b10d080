/*
 * Settable description of a document's metadata. Unlike DocumentDto it carries the parent revision
 * and a typed PrintoutId, while ModelVersion and Language stay strings.
 */
using System;
using System.Collections.Generic;
using PRIRONOR.CertificatePrintouts.MetaInfo;

namespace PRIRONOR.SDS.Client.Models
{
    public class DocumentMeta
    {
        public string DocumentId { get; set; }
        public int Revision { get; set; }
        public string ParentDocumentId { get; set; }
        public int? ParentDocumentRev { get; set; }
        public string Type { get; set; }
        public string CustomerId { get; set; }
        public string CustomerName { get; set; }
        public string TechnicianId { get; set; }
        public string TechnicianName { get; set; }
        public string ServiceProviderId { get; set; }
        public string Language { get; set; }
        public bool Canceled { get; set; }
        public string ConfigVersion { get; set; }
        public string ServiceTool { get; set; }
        public DateTime ReportDate { get; set; }
        public DateTime Created { get; set; }
        public string CreatedBy { get; set; }
        public string ModelVersion { get; set; }
        public PrintoutPackageId? PrintoutId { get; set; }
        /// <summary>
        /// Tags and Devices are get-only and start empty, so callers add items rather than assign
        /// new lists.
        /// </summary>
        public IList<string> Tags { get; } = new List<string>();
        public IList<Device> Devices { get; } = new List<Device>();
    }
}
