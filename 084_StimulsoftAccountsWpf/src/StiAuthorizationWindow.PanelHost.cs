using System.Collections.Generic;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf
{
    public partial class StiAuthorizationWindow : IStiAuthorizationPanelHost
    {
        ContentPresenter IStiAuthorizationPanelHost.panelLogin => panelLogin;

        ContentPresenter IStiAuthorizationPanelHost.panelRegisterAccount => panelRegisterAccount;

        ContentPresenter IStiAuthorizationPanelHost.panelEnterPassword => panelEnterPassword;

        StiLoginControl IStiAuthorizationPanelHost.LoginControl => LoginControl;

        void IStiAuthorizationPanelHost.ShowPanel(StiAuthorizationPanel panel, Dictionary<string, string> args) => ShowPanel(panel, args);
    }
}
