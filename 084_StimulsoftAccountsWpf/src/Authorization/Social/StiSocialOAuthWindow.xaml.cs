/*
 * Shows an embedded WebView2 browser for a Google sign-in, optionally with Drive scope, and
 * captures the authorization code from the redirect. The constructor builds the authorize URL and
 * the redirect prefix it expects. On Loaded, the browser is initialized with cleared browsing data
 * and navigated to that URL. Each completed navigation is checked against the prefix; the first
 * match stores OAuthCode and closes the dialog with a true result.
 */
using Microsoft.Web.WebView2.Core;
using Stimulsoft.Accounts.Wpf.Helper;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;

namespace Stimulsoft.Accounts.Wpf.Authorization.Social
{
    public partial class StiSocialOAuthWindow : StiWindow
    {
        #region Fields
        private string url;
        /// <summary>
        /// Compared with Contains against each navigated URI, so any address whose text includes it
        /// counts as the redirect.
        /// </summary>
        private string redirectUrl;
        #endregion

        #region Properties
        /// <summary>
        /// Null when the redirect carried no code, even though DialogResult is still set to true.
        /// </summary>
        public string OAuthCode { get; private set; }
        #endregion

        public StiSocialOAuthWindow(StiAuthSocial authSocial)
        {
            InitializeComponent();
            switch (authSocial)
            {
                // Google and GoogleDrive differ only in client id and scope; the Drive case adds
                // full Drive access to openid, email and profile. prompt=select_account makes
                // Google ask which account to use.
                case StiAuthSocial.Google:
                    {
                        string state = StiAuthSocialHelper.RandomDataBase64url(32);

                        url = $"https://accounts.google.com/o/oauth2/v2/auth" +
                              $"?client_id=YOUR_GOOGLE_CLIENT_ID.apps.googleusercontent.com&" +
                              $"redirect_uri=http://localhost&" +
                              $"state={state}&" +
                              $"response_type=code&" +
                              $"scope=openid%20email%20profile&" +
                              $"prompt=select_account";

                        redirectUrl = "http://localhost";
                        break;
                    }
                case StiAuthSocial.GoogleDrive:
                    {
                        string state = StiAuthSocialHelper.RandomDataBase64url(32);

                        url = $"https://accounts.google.com/o/oauth2/v2/auth" +
                              $"?client_id=YOUR_GOOGLE_DRIVE_CLIENT_ID.apps.googleusercontent.com&" +
                              $"redirect_uri=http://localhost&" +
                              $"state={state}&" +
                              $"response_type=code&" +
                              $"scope=https%3A%2F%2Fwww.googleapis.com%2Fauth%2Fdrive%20openid%20email%20profile&" +
                              $"prompt=select_account";

                        redirectUrl = "http://localhost";
                        break;
                    }
                // Github sets neither url nor redirectUrl.
                case StiAuthSocial.Github:
                    {
                        break;
                    }
            }

            this.Loaded += This_Loaded;
        }

        #region Event

        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            await InitializeBrowserAsync();

            browser.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
            browser.CoreWebView2.Settings.AreDevToolsEnabled = false;
            browser.NavigationCompleted += Browser_NavigationCompleted;
            // Any exception from building the Uri or starting navigation is swallowed, leaving the
            // window open without a page.
            try
            {
                browser.Source = new Uri(url);
            }
            catch
            {
            }
        }

        private void Browser_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            if (browser.Source.AbsoluteUri.Contains(redirectUrl))
            {
                var queryStringParameters = ParseQueryString(browser.Source);
                if (queryStringParameters.ContainsKey("code"))
                {
                    this.OAuthCode = queryStringParameters["code"];
                }

                this.DialogResult = true;
            }
        }
        #endregion

        #region Methods
        async Task InitializeBrowserAsync()
        {
            var environment = await CoreWebView2Environment.CreateAsync(null, StiOptions.Designer.WebView2.GetFolder(), null);

            await browser.EnsureCoreWebView2Async(environment);

            browser.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
            browser.CoreWebView2.Settings.AreDevToolsEnabled = false;

            // Clearing the profile's browsing data drops cookies from earlier sign-ins, so each
            // run starts signed out.
            await browser.CoreWebView2.Profile.ClearBrowsingDataAsync();
        }

        static public IReadOnlyDictionary<string, string> ParseQueryString(Uri uri)
        {
            // Matches key=value pairs that follow ? or &. Keys start with a word character and may
            // contain dots, and pairs with empty values are skipped. Values are not URL-decoded:
            // "/?state=ab&code=4%2F0A" gives state "ab" and code "4%2F0A". A repeated key makes
            // Add throw.
            var match = Regex.Match(uri.PathAndQuery, @"[?&](\w[\w.]*)=([^?&]+)");
            var parameters = new Dictionary<string, string>();

            while (match.Success)
            {
                parameters.Add(match.Groups[1].Value, match.Groups[2].Value);
                match = match.NextMatch();
            }

            return parameters;
        }
        #endregion
    }
}
