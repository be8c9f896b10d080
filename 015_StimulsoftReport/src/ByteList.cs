using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report
{
    /// <summary>
    /// A list of byte values.
    /// </summary>
    public class ByteList : List<byte>, IStiList
    {
        #region IStiList
        public System.Type ListType => typeof(byte);

        public void AddElement(object value)
        {
            Add((byte)StiReport.ChangeType(value, typeof(byte), true));
        }

        public object[] ToObjectArray()
        {
            return this.Cast<object>().ToArray();
        }
        #endregion
    }
}
