using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report
{
    /// <summary>
    /// A list of double values.
    /// </summary>
    public class DoubleList : List<double>, IStiList
    {
        #region IStiList
        public System.Type ListType => typeof(double);

        public void AddElement(object value)
        {
            Add((double)StiReport.ChangeType(value, typeof(double), true));
        }

        public object[] ToObjectArray()
        {
            return this.Cast<object>().ToArray();
        }
        #endregion
    }
}
