/*
 * Shows a modal window hosting a WebView2 browser that opens an OAuth authorization page and
 * watches each navigation for the redirect address. When a navigation heads to that address, its
 * query string is parsed into the authorization code, realm id and error, and its state is
 * compared with the state in the authorization URL. The dialog then closes with OK or Cancel. The
 * browser is set up asynchronously in the Load handler, using a user data folder taken from
 * designer options or a default one. Callers read AuthorizationCode and RealmId after
 * ShowDialogForm returns true.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Stimulsoft.Base;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Win.Dictionary
{
    public class StiQuickBooksOAuthForm : Form, IStiQuickBooksOAuthForm
    {
        #region Fields
        /// <summary>
        /// Hosts the authorization page; it is disposed either as soon as the redirect is caught or
        /// when the form closes.
        /// </summary>
        private WebView2 browser;

        /// <summary>
        /// Page opened first; a state parameter in it is the value the redirect must echo back.
        /// </summary>
        private string authorizationUrl;
        /// <summary>
        /// Address that marks the end of the flow, compared only after the scheme and www prefix
        /// are stripped.
        /// </summary>
        private string redirectUrl;
        #endregion

        #region Properties
        /// <summary>
        /// Filled from the redirect query in HandleResponse; stays null when that parameter is
        /// absent.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string AuthorizationCode { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string RealmId { get; set; }

        /// <summary>
        /// Error parameter from the redirect; any non-empty value forces a Cancel result.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Error { get; set; }
        #endregion

        public StiQuickBooksOAuthForm(string authorizationUrl, string redirectUrl)
        {
            StiFormExt.InitializeNetCoreFont(this);

            this.authorizationUrl = authorizationUrl;
            this.redirectUrl = redirectUrl;
            this.InitializeComponent();

            // Browser setup waits for Load because it is asynchronous, and a failure there must
            // turn into a Cancel result.
            this.Load += this.This_Load;
        }

        /// <summary>
        /// True only when HandleResponse accepted the redirect and set OK; closing the window any
        /// other way yields false.
        /// </summary>
        public bool ShowDialogForm()
        {
            return this.ShowDialog() == DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.browser = new WebView2();
            this.SuspendLayout();
            // 
            // browser
            // 
            this.browser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browser.Location = new System.Drawing.Point(0, 0);
            this.browser.MinimumSize = new System.Drawing.Size(40, 38);
            this.browser.Name = "browser";
            this.browser.Size = new System.Drawing.Size(400, 500);
            this.browser.TabIndex = 1;
            // 
            // StiQuickBooksOAuthForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(400, 500);
            this.Controls.Add(this.browser);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiQuickBooksOAuthForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

            this.FormClosed += this.StiQuickBooksOAuthForm_FormClosed;

            this.ResumeLayout(false);
        }

        private async Task InitializeBrowserAsync()
        {
            // A null browser folder lets WebView2 locate the installed runtime, while profile data
            // goes to the folder chosen below.
            var environment = await CoreWebView2Environment.CreateAsync(null, GetRootDataStimulsoftFolder(), null);
            await this.browser.EnsureCoreWebView2Async(environment);
            this.browser.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
            this.browser.CoreWebView2.Settings.AreDevToolsEnabled = false;
        }

        private static string GetRootDataStimulsoftFolder()
        {
            // An empty option falls back to LocalApplicationData\Stimulsoft\WebView2, and the
            // folder is created if absent so the environment can use it.
            var userDataFolder = string.IsNullOrEmpty(StiOptions.Designer.WebView2.UserDataFolder)
                ? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Stimulsoft", "WebView2")
                : StiOptions.Designer.WebView2.UserDataFolder;

            if (!System.IO.Directory.Exists(userDataFolder))
                System.IO.Directory.CreateDirectory(userDataFolder);
            
            return userDataFolder;
        }

        private async void This_Load(object sender, EventArgs e)
        {
            // If initialization throws, the dialog closes as Cancel and nothing is navigated.
            try
            {
                await this.InitializeBrowserAsync();
            }
            catch
            {
                this.DialogResult = DialogResult.Cancel;
                return;
            }

            this.browser.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
            this.browser.CoreWebView2.Settings.AreDevToolsEnabled = false;

            // Matching on NavigationStarting catches the redirect before the page at that address
            // loads.
            this.browser.CoreWebView2.NavigationStarting += (s, args) => {
                var reg = new System.Text.RegularExpressions.Regex("^(?:https?:\\/\\/)?(?:www\\.)?", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                string frontUri = reg.Replace(args.Uri?.ToString(), "");
                string frontRedirectUrl = reg.Replace(this.redirectUrl, "");
                
                if (frontUri.StartsWith(frontRedirectUrl, StringComparison.InvariantCultureIgnoreCase))
                {
                    this.HandleResponse(new Uri(args.Uri));
                }
            };

            this.browser.CoreWebView2.DocumentTitleChanged += (s, args) =>
            {
                // Mirrors the page title in the window caption.
                this.Text = this.browser.CoreWebView2.DocumentTitle;
            };

            this.browser.CoreWebView2.Navigate(this.authorizationUrl);
        }

        private void StiQuickBooksOAuthForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // HandleResponse may already have disposed the browser, so this guard prevents a
            // second disposal.
            if (this.browser.IsDisposed)
                return;

            // The core is null if initialization failed or never finished, and Stop is only called
            // when it exists.
            if (this.browser.CoreWebView2 != null)
                this.browser.Stop();
            this.browser.Visible = false;
            this.browser.Dispose();
        }

        private void HandleResponse(Uri url)
        {
            try
            {
                // Disposing the browser first stops further navigation events from the page.
                this.browser.Stop();
                this.browser.Visible = false;
                this.browser.Dispose();

                var authorizationResultPage = new System.Collections.Specialized.NameValueCollection();
                // Example: ?code=abc&realmId=123&state=x splits into three pairs, and the leading
                // '?' is trimmed from the first name; a pair without '=' has no second element, so
                // indexing it throws and the catch returns Cancel.
                string[] qParams = url.Query.Split('&');

                foreach (string item in qParams)
                {
                    string[] qParam = item.Split('=');

                    if (qParam.Length == 0)
                        continue;

                    string paramName = qParam[0].Trim('?', ' ');
                    string paramValue = qParam[1].Trim();

                    // NameValueCollection joins a repeated name into one comma-separated value.
                    authorizationResultPage.Add(paramName, paramValue);
                }

                this.AuthorizationCode = authorizationResultPage["code"];
                this.RealmId = authorizationResultPage["realmId"];
                this.Error = authorizationResultPage["error"];

                string stateToken = authorizationResultPage["state"];
                string expectedState = GetQueryParameter(this.authorizationUrl, "state");

                // With no state in the authorization URL the check is skipped; otherwise the
                // returned state must be present and equal after unescaping, compared ordinally.
                bool stateMatches = expectedState == null ||
                    (stateToken != null && string.Equals(Uri.UnescapeDataString(stateToken), Uri.UnescapeDataString(expectedState), StringComparison.Ordinal));

                // Any error, a missing code or realm id, or a state mismatch closes the dialog
                // with Cancel.
                if (!string.IsNullOrEmpty(this.Error) || string.IsNullOrEmpty(this.AuthorizationCode) || string.IsNullOrEmpty(this.RealmId) || !stateMatches)
                {
                    // The error parameter is null or empty when the cancel comes from a missing
                    // value or a state mismatch.
                    Console.Error.WriteLine(this.Error);
                    this.DialogResult = DialogResult.Cancel;
                    return;
                }

                // Setting DialogResult on a modal form closes it, which returns control to
                // ShowDialogForm.
                this.DialogResult = DialogResult.OK;
            }
            catch
            {
                // Any exception while parsing or disposing also ends as Cancel.
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Returns the still-escaped value of the first parameter whose name matches exactly and
        /// case-sensitively, or null for an empty or relative URL or a missing name.
        /// </summary>
        private static string GetQueryParameter(string url, string name)
        {
            if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out var uri))
                return null;

            foreach (string item in uri.Query.TrimStart('?').Split('&'))
            {
                string[] pair = item.Split('=');
                if (pair.Length > 1 && pair[0].Trim() == name)
                    return pair[1].Trim();
            }

            return null;
        }
    }
}
