using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report
{
    /// <summary>
    /// A list of bool values.
    /// </summary>
    public class BoolList : List<bool>, IStiList
    {
        #region IStiList
        public System.Type ListType => typeof(bool);

        public void AddElement(object value)
        {
            Add((bool)StiReport.ChangeType(value, typeof(bool), true));
        }

        public object[] ToObjectArray()
        {
            return this.Cast<object>().ToArray();
        }
        #endregion
    }
}
