using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report
{
    /// <summary>
    /// A list of int values.
    /// </summary>
    public class IntList : List<int>, IStiList
    {
        #region IStiList
        public System.Type ListType => typeof(int);

        public void AddElement(object value)
        {
            Add((int)StiReport.ChangeType(value, typeof(int), true));
        }

        public object[] ToObjectArray()
        {
            return this.Cast<object>().ToArray();
        }
        #endregion
    }
}
