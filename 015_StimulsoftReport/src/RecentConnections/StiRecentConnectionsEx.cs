/*
 * A class that holds only an empty public constructor.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Report.RecentConnections
{
    public class StiRecentConnectionsEx
    {
        #region Methods

        public StiRecentConnectionsEx()
        {
        }
        #endregion
    }
}
