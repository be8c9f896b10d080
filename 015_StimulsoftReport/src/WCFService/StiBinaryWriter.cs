using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Stimulsoft.Report.WCFService
{
    /// <summary>
    /// Writes what the designer sends to a report service (WCF) in the form StiBinaryReader reads.
    /// </summary>
    public class StiBinaryWriter : BinaryWriter
    {
        public StiBinaryWriter(Stream stream) : base(stream, Encoding.UTF8)
        {
        }

        public void WriteNullableString(string value)
        {
            Write(value != null);
            if (value != null) Write(value);
        }

        public void WriteListString(List<string> list)
        {
            Write(list?.Count ?? -1);
            if (list == null) return;

            foreach (var value in list)
                WriteNullableString(value);
        }
    }
}
