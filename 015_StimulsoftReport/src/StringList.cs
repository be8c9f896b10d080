using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report
{
    /// <summary>
    /// A list of string values.
    /// </summary>
    public class StringList : List<string>, IStiList
    {
        #region IStiList
        public System.Type ListType => typeof(string);

        public void AddElement(object value)
        {
            Add(value?.ToString());
        }

        public object[] ToObjectArray()
        {
            return this.Cast<object>().ToArray();
        }
        #endregion
    }
}
