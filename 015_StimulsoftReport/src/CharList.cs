using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report
{
    /// <summary>
    /// A list of char values.
    /// </summary>
    public class CharList : List<char>, IStiList
    {
        #region IStiList
        public System.Type ListType => typeof(char);

        public void AddElement(object value)
        {
            Add((char)StiReport.ChangeType(value, typeof(char), true));
        }

        public object[] ToObjectArray()
        {
            return this.Cast<object>().ToArray();
        }
        #endregion
    }
}
