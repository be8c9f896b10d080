// Stand-in: the window that picks a resource file on Google Drive (src/CloudDrive/Google/StiUploadGoogleDriveWindow, left out:
// it needs the Google Drive client, which no part holds). Google Drive is not reached: the dialog answers false and
// no file is picked.
using Stimulsoft.Base.Server;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;

namespace Stimulsoft.Accounts.Wpf.CloudDrive.Google
{
    public class StiUploadGoogleDriveWindow : IStiUploadGoogleDriveWindow
    {
        public StiUploadGoogleDriveWindow(List<StiResourceType> resourceTypes)
        {
        }

        public byte[] FileContent => null;

        public string FileName => null;

        public string FileExtension => null;

        public long FileSize => 0;

        public bool ShowDialog(IntPtr owner)
        {
            return false;
        }
    }
}
