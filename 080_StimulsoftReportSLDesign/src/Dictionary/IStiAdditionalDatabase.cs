/*
 * Exposes a read-only connection string for an additional database source.
 */
using System;

namespace Stimulsoft.Report.SLDesign.Dictionary
{
    public interface IStiAdditionalDatabase
    {
        #region Properties
        String ConnectionString { get; }
        #endregion
    }
}
