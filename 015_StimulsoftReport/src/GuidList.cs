using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report
{
    /// <summary>
    /// A list of System.Guid values.
    /// </summary>
    public class GuidList : List<System.Guid>, IStiList
    {
        #region IStiList
        public System.Type ListType => typeof(System.Guid);

        public void AddElement(object value)
        {
            Add((System.Guid)StiReport.ChangeType(value, typeof(System.Guid), true));
        }

        public object[] ToObjectArray()
        {
            return this.Cast<object>().ToArray();
        }
        #endregion
    }
}
