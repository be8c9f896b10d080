using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report
{
    /// <summary>
    /// A list of System.TimeSpan values.
    /// </summary>
    public class TimeSpanList : List<System.TimeSpan>, IStiList
    {
        #region IStiList
        public System.Type ListType => typeof(System.TimeSpan);

        public void AddElement(object value)
        {
            Add((System.TimeSpan)StiReport.ChangeType(value, typeof(System.TimeSpan), true));
        }

        public object[] ToObjectArray()
        {
            return this.Cast<object>().ToArray();
        }
        #endregion
    }
}
