// Stand-in: the cloud's open page of the designer's File menu (src/Items/Components/StiCloudOpenControl, left out: it needs
// the cloud's web client Stimulsoft.Client, which no part holds). The cloud is not reached: the page is empty, its
// refresh finds nothing and no item is selected.
using Stimulsoft.Base.Server;
using System;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf.Items.Components
{
    public class StiCloudOpenControl : UserControl, IStiCloudOpenControl
    {
        public StiCloudOpenControl(IntPtr intPtrOwner)
        {
        }

        public string ReportItemName { get; set; }

        public string ReportItemKey { get; set; }

        public event EventHandler SelectedItem;

        public Task RefreshAsync()
        {
            return Task.CompletedTask;
        }
    }
}
