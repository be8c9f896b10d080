using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Represents the strong typed collection of user functions of a dictionary.
    /// </summary>
    public class StiUserFunctionsCollection : CollectionBase
    {
        #region Methods
        public void Add(StiUserFunction function)
        {
            List.Add(function);
        }

        public void Remove(StiUserFunction function)
        {
            List.Remove(function);
        }

        public StiUserFunction this[int index] => (StiUserFunction)List[index];

        /// <summary>
        /// The function of this name, or null.
        /// </summary>
        public StiUserFunction this[string name] => ToList().FirstOrDefault(f => f.Name == name);

        public List<StiUserFunction> ToList()
        {
            return this.Cast<StiUserFunction>().ToList();
        }
        #endregion
    }
}
