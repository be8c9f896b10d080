/*
 * Holds the documents of one query response plus the Total value; Documents is never null.
 */
using System.Collections.Generic;
using PRIRONOR.SDS.Client.Models;

namespace PRIRONOR.SDS.Client.Imp
{
    internal class QueryResponseDto
    {
        public List<DocumentDto> Documents { get; } = new List<DocumentDto>();
        public uint Total { get; set; }
    }
}
