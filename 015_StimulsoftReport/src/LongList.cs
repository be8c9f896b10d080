using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report
{
    /// <summary>
    /// A list of long values.
    /// </summary>
    public class LongList : List<long>, IStiList
    {
        #region IStiList
        public System.Type ListType => typeof(long);

        public void AddElement(object value)
        {
            Add((long)StiReport.ChangeType(value, typeof(long), true));
        }

        public object[] ToObjectArray()
        {
            return this.Cast<object>().ToArray();
        }
        #endregion
    }
}
