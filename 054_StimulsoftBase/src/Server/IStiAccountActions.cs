using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Stimulsoft.Base.Server
{
    /// <summary>
    /// Saves report templates to the account's cloud and opens them from it.
    /// </summary>
    public interface IStiAccountActions
    {
        #region Methods
        Task SaveReportAsync(string itemKey, object report, IntPtr owner);

        Task SaveEncryptedReportAsync(string itemKey, object report, string password, IntPtr owner);

        Task<StiLoadResult> LoadReportByteArrayAsync(string itemKey, IntPtr? intPtr = null);
        #endregion

        #region Events
        event EventHandler SaveReportStart;

        event EventHandler SaveReportCompleted;

        event EventHandler OpenReportStart;

        event EventHandler OpenReportCompleted;
        #endregion
    }
}
