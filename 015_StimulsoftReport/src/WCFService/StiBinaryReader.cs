using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Stimulsoft.Report.WCFService
{
    /// <summary>
    /// Reads the answers of a report service (WCF) to the designer: strings that may be null (a flag, then the
    /// string) and lists of them (a count, -1 for null, then the strings), as StiBinaryWriter writes them.
    /// </summary>
    public class StiBinaryReader : BinaryReader
    {
        public StiBinaryReader(Stream stream) : base(stream, Encoding.UTF8)
        {
        }

        public string ReadNullableString()
        {
            return ReadBoolean() ? ReadString() : null;
        }

        public List<string> ReadListString()
        {
            var count = ReadInt32();
            if (count < 0) return null;

            var list = new List<string>(count);
            for (var index = 0; index < count; index++)
                list.Add(ReadNullableString());
            return list;
        }
    }
}
