using System;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Connect
{
    /// <summary>
    /// Extension methods for the StiKeyObject objects.
    /// </summary>
    public static class StiKeyObjectExt
    {
        /// <summary>
        /// Checks if object is already being saved on the server.
        /// </summary>
        /// <param name="obj">Object which we want to check</param>
        public static void CheckIsStored(this StiKeyObject obj)
        {
            // A null object passes this check silently. Callers that later read Key will then fail
            // with a null reference.
            if (obj != null)
            {
                // Only an explicit true passes. Null counts as not stored, so a new object must be
                // saved first.
                if (obj.IsStored != true)
                    throw new StiNotSupportedException("Firstly you should save your object with help of the method Save!");
            }
        }
    }
}
