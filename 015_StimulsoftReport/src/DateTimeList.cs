using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report
{
    /// <summary>
    /// A list of System.DateTime values.
    /// </summary>
    public class DateTimeList : List<System.DateTime>, IStiList
    {
        #region IStiList
        public System.Type ListType => typeof(System.DateTime);

        public void AddElement(object value)
        {
            Add((System.DateTime)StiReport.ChangeType(value, typeof(System.DateTime), true));
        }

        public object[] ToObjectArray()
        {
            return this.Cast<object>().ToArray();
        }
        #endregion
    }
}
