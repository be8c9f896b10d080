#region Using directives
using System;
using System.Collections;
using System.Collections.Generic;
#endregion

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// A list of the events of an object.
    /// </summary>
    public class StiEventsCollection : CollectionBase, IEnumerable<StiEvent>
    {
        #region IEnumerable<StiEvent>
        public new IEnumerator<StiEvent> GetEnumerator()
        {
            foreach (StiEvent ev in InnerList)
                yield return ev;
        }
        #endregion

        #region Collection
        protected override void OnValidate(object value)
        {
            base.OnValidate(value);

            if (!(value is StiEvent))
                throw new ArgumentException("Only events can be added to the collection.");
        }

        public void Add(StiEvent ev)
        {
            List.Add(ev);
        }

        public bool Contains(StiEvent ev)
        {
            return List.Contains(ev);
        }

        public void Remove(StiEvent ev)
        {
            List.Remove(ev);
        }

        public StiEvent this[int index]
        {
            get
            {
                return (StiEvent)List[index];
            }
            set
            {
                List[index] = value;
            }
        }
        #endregion
    }
}
