using System.Collections;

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
        #endregion
    }
}
