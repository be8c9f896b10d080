using System.Collections;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// A list of strings in the order they were added.
    /// </summary>
    public class StiStringCollection : CollectionBase
    {
        public void Add(string value)
        {
            List.Add(value);
        }

        public string this[int index]
        {
            get
            {
                return (string)List[index];
            }
            set
            {
                List[index] = value;
            }
        }
    }
}
