using System;
using System.Collections.Generic;

namespace Stimulsoft.Base.Helpers
{
    /// <summary>
    /// The components whose data or picture is being made in the background (an element whose data is read, a map
    /// whose picture is fetched): a component is added when its work starts and removed, with or without an error,
    /// when it ends. The spinner of a component shows only after a short wait and turns to the long look after a
    /// longer one, both counted from the tick at which the work started.
    /// </summary>
    public static class StiComponentProgressHelper
    {
        #region Fields
        private static readonly object lockObject = new object();
        private static readonly HashSet<object> components = new HashSet<object>();

        private const int HiddenProgressTime = 300;
        private const int LongProgressTime = 3000;
        #endregion

        #region Methods
        public static void Add(object component)
        {
            if (component == null) return;

            lock (lockObject)
                components.Add(component);
        }

        public static void Remove(object component, bool isError = false)
        {
            if (component == null) return;

            lock (lockObject)
                components.Remove(component);
        }

        /// <summary>
        /// True while less time than the wait of the spinner has passed since the tick.
        /// </summary>
        public static bool IsHidenProgress(long tick)
        {
            return Environment.TickCount - tick < HiddenProgressTime;
        }

        /// <summary>
        /// True when the work has run longer than the long-progress time since the tick.
        /// </summary>
        public static bool IsLongProgress(long tick)
        {
            return Environment.TickCount - tick > LongProgressTime;
        }
        #endregion
    }
}
