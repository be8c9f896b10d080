// Stand-in: the Google Drive page of the open menu (src/CloudDrive/Google/StiOpenGoogleDriveUserControl, left out: it needs
// the Google Drive client, which no part holds). Google Drive is not reached: the page is empty and no file is selected.
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Wpf.SaveLoad;
using System;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.CloudDrive.Google
{
    public class StiOpenGoogleDriveUserControl : UserControl, IStiOpenGoogleDriveUserControl
    {
        public StiOpenGoogleDriveUserControl(IStiRibbonMenuControl control)
        {
        }

        public event EventHandler SelectedFile;
    }
}
