/*
 * Mutable data object holding one document's metadata as read from the service, with lists of
 * files, devices, tags and revisions. SdsDocument wraps it and exposes most of its values either
 * directly or after parsing them.
 */
using System;
using System.Collections.Generic;
using PRIRONOR.SDS.Client.Models;

namespace PRIRONOR.SDS.Client.Imp
{
    internal class DocumentDto
    {
        public string DocumentId { get; set; }
        /// <summary>
        /// Stored here as a signed int; SdsDocument exposes it as a uint through a plain cast.
        /// </summary>
        public int Revision { get; set; }
        public string ParentDocumentId { get; set; }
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
        public string PrintoutName { get; set; }
        public string PrintoutVersion { get; set; }

        /// <summary>
        /// The four lists are get-only and created up front, so they are never null, even when the
        /// JSON has no such member.
        /// </summary>
        public List<string> Tags { get; } = new List<string>();
        public List<Device> Devices { get; } = new List<Device>(); 
        public List<DocumentFileDto> Files { get; } = new List<DocumentFileDto>(); 
        public List<DocumentRevision> Revisions { get; } = new List<DocumentRevision>(); 
    }
}
