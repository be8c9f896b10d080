using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report
{
    /// <summary>
    /// A list of short values.
    /// </summary>
    public class ShortList : List<short>, IStiList
    {
        #region IStiList
        public System.Type ListType => typeof(short);

        public void AddElement(object value)
        {
            Add((short)StiReport.ChangeType(value, typeof(short), true));
        }

        public object[] ToObjectArray()
        {
            return this.Cast<object>().ToArray();
        }
        #endregion
    }
}
