// Stand-in: the Google Drive page of the save menu (src/CloudDrive/Google/StiSaveGoogleDriveUserControl, left out: it needs
// the Google Drive client, which no part holds). Google Drive is not reached: the page is empty and saves nothing.
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Wpf.SaveLoad;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.CloudDrive.Google
{
    public class StiSaveGoogleDriveUserControl : UserControl, IStiSaveGoogleDriveUserControl
    {
        public StiSaveGoogleDriveUserControl(IStiRibbonMenuControl control)
        {
        }
    }
}
