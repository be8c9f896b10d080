/*
 * Search request by name. Date defaults to local time, not UTC.
 */
using Stimulsoft.Base;
using System;

namespace Stimulsoft.Server.Objects
{
    public class StiPublicFindRequest : StiKeyObject
    {
        public string Name { get; set; }

        public DateTime Date { get; set; } = DateTime.Now;
    }
}
