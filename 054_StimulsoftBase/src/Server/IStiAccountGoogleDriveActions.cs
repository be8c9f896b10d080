/*
 * Saves a report to Google Drive under an item key, either plainly or with a password. It raises
 * start, completion and progress events, and the caller passes an IntPtr through to each save.
 */
using System.Threading.Tasks;

namespace Stimulsoft.Base.Server
{
    public interface IStiAccountGoogleDriveActions
    {
        event System.EventHandler SaveReportStart;

        event System.EventHandler SaveReportCompleted;

        event System.ComponentModel.ProgressChangedEventHandler SaveReportProgressChanged;

        Task SaveReportAsync(string itemKey, object report, System.IntPtr intPtr);

        Task SaveEncryptedReportAsync(string itemKey, object report, string password, System.IntPtr intPtr);
    }
}
