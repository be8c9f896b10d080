/*
 * Holds one row of an apps table: a fixed Index, a settable Position and the value list passed in,
 * kept by reference.
 */
using System.Collections.Generic;

namespace Stimulsoft.Base.AppsDatabase
{
    public class StiAppsRecord
    {
        #region Properties
        public int Index { get; private set; }

        public int Position { get; set; }

        public List<object> Values { get; private set; }
        #endregion

        #region override
        public override string ToString()
        {
            // Values?.Count leaves the count blank instead of throwing when Values is null.
            return $"Index={this.Index}, Position={this.Position}, Count={this.Values?.Count}";
        }
        #endregion

        #region Methods
        /// <summary>
        /// Swaps in a new all-null list of the same length and leaves the old list untouched; three
        /// values become [null, null, null].
        /// </summary>
        public void SetEmptyValues()
        {
            var emptyValues = new List<object>(this.Values.Count);
            for (var i = 0; i < this.Values.Count; i++)
            {
                emptyValues.Add(null);
            }

            this.Values = emptyValues;
        }
        #endregion

        #region Constructors
        public StiAppsRecord(int index, int position, List<object> values)
        {
            this.Index = index;
            this.Position = position;
            this.Values = values;
        }
        #endregion
    }
}
