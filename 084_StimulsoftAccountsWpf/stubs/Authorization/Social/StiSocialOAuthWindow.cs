// Stand-in: the social sign-in window (src/Authorization/Social/StiSocialOAuthWindow, left out: it needs WebView2, which the
// package list does not hold usably). The sign-in services are not reached: the dialog answers false without showing, so
// no code is given and nothing is linked.
using Stimulsoft.Accounts.Wpf;
using System.Windows;

namespace Stimulsoft.Accounts.Wpf.Authorization.Social
{
    public class StiSocialOAuthWindow : Window
    {
        public StiSocialOAuthWindow(StiAuthSocial authSocial)
        {
        }

        public string OAuthCode { get; private set; }

        public new bool? ShowDialog()
        {
            return false;
        }
    }
}
