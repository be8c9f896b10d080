// Stand-in: saving reports to the signed-in user's Google Drive. Google Drive is not reached: each save
// refuses ("not signed in") before it starts, so no save event is raised.
using Stimulsoft.Base.Server;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Stimulsoft.Accounts.Wpf.CloudDrive.Google
{
    public sealed class StiAccountGoogleDriveActions : IStiAccountGoogleDriveActions
    {
        public event EventHandler SaveReportStart;

        public event EventHandler SaveReportCompleted;

        public event ProgressChangedEventHandler SaveReportProgressChanged;

        public Task SaveReportAsync(string itemKey, object report, IntPtr intPtr)
        {
            return Refuse();
        }

        public Task SaveEncryptedReportAsync(string itemKey, object report, string password, IntPtr intPtr)
        {
            return Refuse();
        }

        private static Task Refuse()
        {
            return Task.FromException(new InvalidOperationException("Not signed in to Google Drive."));
        }
    }
}
