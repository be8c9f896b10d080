using System.Collections.Generic;
using System.Windows.Controls;

namespace Stimulsoft.Accounts.Wpf
{
    /// <summary>
    /// A sign-in window as its login, sign-up and enter-password pages use it: the panels they show, the switch between
    /// panels and the close with a result. Both sign-in windows (this namespace's and Authorization's) take these pages.
    /// </summary>
    public interface IStiAuthorizationPanelHost
    {
        ContentPresenter panelLogin { get; }

        ContentPresenter panelRegisterAccount { get; }

        ContentPresenter panelEnterPassword { get; }

        StiLoginControl LoginControl { get; }

        bool? DialogResult { get; set; }

        void ShowPanel(StiAuthorizationPanel panel, Dictionary<string, string> args = null);

        void Close();
    }
}
