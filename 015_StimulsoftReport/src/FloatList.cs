using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report
{
    /// <summary>
    /// A list of float values.
    /// </summary>
    public class FloatList : List<float>, IStiList
    {
        #region IStiList
        public System.Type ListType => typeof(float);

        public void AddElement(object value)
        {
            Add((float)StiReport.ChangeType(value, typeof(float), true));
        }

        public object[] ToObjectArray()
        {
            return this.Cast<object>().ToArray();
        }
        #endregion
    }
}
