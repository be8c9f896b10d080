/*
 * Runs an OAuth authorization-code sign-in in an embedded browser dialog and turns the redirect
 * into an access token. On load it sets the browser emulation level for the current process in the
 * registry. It then navigates to the authorization page and watches page loads until one lands on
 * the redirect address. The redirect query is parsed on a worker thread, and its code is posted to
 * the token endpoint. The outcome is left in Token, or in Error and Message, and in DialogResult.
 */
using Microsoft.Win32;
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ObtaFen.Dictionary
{
    public class StiDataWorldOAuthForm : System.Windows.Forms.Form
    {
        public StiDataWorldOAuthForm()
        {
            this.InitializeComponent();

            this.HelpButton = false;
        }

        /// <summary>
        /// Set only when the token response contains an access token; callers read it after the
        /// dialog closes with OK.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Token { get; set; }

        /// <summary>
        /// Error and Message are filled together, and only when the token response carries both
        /// fields.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Error { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Message { get; set; }

        /// <summary>
        /// Picks a value from the browser control's major version and stores it under the current
        /// process's executable name. For example, version 10 gives 10001. An existing value is
        /// left untouched, and any registry failure is ignored.
        /// </summary>
        private void CheckEmulationWebBrowserIEVersion()
        {
            try
            {
                int majorRevision = this.webBrowser.Version.Major;
                int emulatedModeValue;

                if (majorRevision >= 11)
                    emulatedModeValue = 11001;
                else if (majorRevision == 10)
                    emulatedModeValue = 10001;
                else if (majorRevision == 9)
                    emulatedModeValue = 9999;
                else if (majorRevision == 8)
                    emulatedModeValue = 8888;
                else
                    emulatedModeValue = 7000;

                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(string.Concat("SOFTWARE\\Microsoft\\Internet Explorer\\Main\\",
                    "FeatureControl\\FEATURE_BROWSER_EMULATION"), RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    if (key.GetValue(Process.GetCurrentProcess().ProcessName + ".exe") == null)
                        key.SetValue(Process.GetCurrentProcess().ProcessName + ".exe", emulatedModeValue, RegistryValueKind.DWord);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The emulation value is written before the first navigation.
        /// </summary>
        private void This_Load(object sender, EventArgs e)
        {
            this.CheckEmulationWebBrowserIEVersion();

            // Captured by the handler below so the redirect is handled once, even if progress
            // events keep firing.
            bool runOnce = true;
            this.webBrowser.ProgressChanged += (s, e2) =>
            {
                if (runOnce && e2.CurrentProgress == e2.MaximumProgress)
                {
                    // Only fully loaded pages whose address starts with the redirect URI, compared
                    // case-insensitively, count. A null Url counts as no match.
                    if (this.webBrowser.Url?.ToString().StartsWith(this.redirectUri, StringComparison.InvariantCultureIgnoreCase) ?? false)
                    {
                        runOnce = false;
                        var responseUrl = this.webBrowser.Url;
                        // Runs off the UI thread so the blocking token request does not freeze the
                        // form. This is why the browser is touched through Invoke below.
                        Task.Run(() => this.HandleResponseAsync(responseUrl));
                    }
                }
            };

            this.webBrowser.Navigate(this.CreateAuthorizationUrl());
        }

        private async Task HandleResponseAsync(Uri url)
        {
            try
            {
                // Hides the browser so the redirect page is not left showing while the token is
                // fetched.
                this.webBrowser.Invoke(new Action(() =>
                {
                    this.webBrowser.Stop();
                    this.webBrowser.Visible = false;
                }));

                await Task.Delay(100);

                var queryParams = new System.Collections.Specialized.NameValueCollection();
                // For "?code=abc&state=x", splitting on '&' gives "?code=abc" and "state=x".
                // Trimming '?' from the first key yields "code".
                var queries = url.Query.Split('&');

                foreach (var query in queries)
                {
                    var param = query.Split('=');
                    if (param.Length == 0) continue;

                    var key = param[0].Trim(new char[] { '?', ' ' });
                    var value = param[1].Trim();

                    queryParams.Add(key, value);
                }

                // Any key absent from the query gives null here.
                string code = queryParams["code"];
                string error = queryParams["error"];
                string state = queryParams["state"];

                // An error in the redirect closes the dialog with Cancel.
                if (!string.IsNullOrEmpty(error))
                {
                    Console.Error.WriteLine(error);
                    this.DialogResult = DialogResult.Cancel;
                    return;
                }

                // The form-encoded body carries the code, client credentials and grant type. It is
                // posted synchronously to the token endpoint.
                using (WebClient webClient = this.GetDefaultWebClient())
                {
                    string body = $"code={code}&client_id={StiOptions.Dictionary.DataWorld.ClientId}&client_secret={StiOptions.Dictionary.DataWorld.ClientSecret}" +
                                    "&grant_type=authorization_code";

                    var tokenUri = new Uri(this.tokenUrl + "?" + body);

                    webClient.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";

                    string result = webClient.UploadString(this.tokenUrl, body);

                    dynamic json = JObject.Parse(result);

                    // Both checks run in turn. If a response had an access token and also error
                    // and message, the later check would leave the result as Cancel with Token
                    // still set.
                    if (json.access_token != null)
                    {
                        this.Token = json.access_token.ToString();

                        this.DialogResult = DialogResult.OK;
                    }

                    if (json.error != null && json.message != null)
                    {
                        this.Error = json.error.ToString();
                        this.Message = json.message.ToString();

                        this.DialogResult = DialogResult.Cancel;
                    }
                }
            }
            catch
            {
                // Any exception, whether in parsing, the request or the JSON, ends the dialog with
                // Cancel and no Error or Message.
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// The caller disposes the returned client.
        /// </summary>
        private WebClient GetDefaultWebClient()
        {
            var webClient = new WebClient
            {
                Proxy = StiProxy.GetProxy(),
                Encoding = StiBaseOptions.WebClientEncoding
            };

            // Sets the protocol for the whole process, not just this client, each time a client is
            // created.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            return webClient;
        }

        /// <summary>
        /// Only the redirect URI is escaped; the client id and response type are inserted as they
        /// are.
        /// </summary>
        private string CreateAuthorizationUrl()
        {
            return new UriBuilder(this.authorizationUrl)
            {
                Query = $"client_id={StiOptions.Dictionary.DataWorld.ClientId}&redirect_uri={Uri.EscapeDataString(this.redirectUri)}&response_type={this.responseType}"
            }.Uri.ToString();
        }

        #region IDisposable Support

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #endregion

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.AllowWebBrowserDrop = false;
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.Margin = new System.Windows.Forms.Padding(6);
            this.webBrowser.MinimumSize = new System.Drawing.Size(40, 38);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(484, 611);
            this.webBrowser.TabIndex = 1;
            // 
            // StiDataWorldOAuthForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(484, 611);
            this.Controls.Add(this.webBrowser);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiDataWorldOAuthForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "data.world";
            this.Load += new System.EventHandler(this.This_Load);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.WebBrowser webBrowser;

        #endregion

        /// <summary>
        /// The redirect check above matches page addresses against this prefix, so it must agree
        /// with the redirect URI sent in the authorization URL.
        /// </summary>
        private string redirectUri = "https://reports.example";
        private string authorizationUrl = "https://data.world/oauth/authorize";
        private string tokenUrl = "https://data.world/oauth/access_token";
        private string responseType = "code";
    }
}
