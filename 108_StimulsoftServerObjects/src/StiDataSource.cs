/*
 * Data-source connection base: subclasses must supply a connection string. GetUsed defaults to a
 * new empty list, and ClearConnectionString does nothing.
 */
using System.Collections.Generic;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    public abstract class StiDataSource : StiConnection
    {
        #region Methods
        public abstract string GetConnectionString();

        public virtual List<string> GetUsed() => new List<string>();

        public virtual void ClearConnectionString()
        {
        }
        #endregion
    }
}
