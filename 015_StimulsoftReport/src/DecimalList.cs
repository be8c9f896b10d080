using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report
{
    /// <summary>
    /// A list of decimal values.
    /// </summary>
    public class DecimalList : List<decimal>, IStiList
    {
        #region IStiList
        public System.Type ListType => typeof(decimal);

        public void AddElement(object value)
        {
            Add((decimal)StiReport.ChangeType(value, typeof(decimal), true));
        }

        public object[] ToObjectArray()
        {
            return this.Cast<object>().ToArray();
        }
        #endregion
    }
}
