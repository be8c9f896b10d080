/*
 * Runs an OAuth authorization-code sign-in inside an embedded browser and keeps the resulting
 * access token on the form. On load it writes a per-process browser emulation value and then opens
 * an authorization page built from the client id, redirect address and response type. It watches
 * page progress until a fully loaded page's address starts with the redirect address. That address
 * goes once to a background task, which parses the query for a code or an error and posts the code
 * with the client credentials to the token endpoint. The JSON reply fills Token, or Error and
 * Message, and sets DialogResult; exceptions in that task end with Cancel.
 */
namespace Stimulsoft.Report.Design.Dictionary.OAuth
{
    public class StiDataWorldOAuthForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.WebBrowser webBrowser;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The same value is sent in the authorization request and used as a case-insensitive
        /// prefix to spot the redirect, so both uses change together.
        /// </summary>
        private string redirectUri = "http://localhost:17764/1/dataworld";
        private string authorizationUrl = "https://data.world/oauth/authorize";
        private string tokenUrl = "https://data.world/oauth/access_token";
        private string clientId = "YOUR_CLIENT_ID";
        private string clientSecret = "YOUR_CLIENT_SECRET";
        private string responseType = "code";
        public string Token { get; set; }
        public string Error { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// Maps the control's major version to an emulation value: 11 or higher gives 11001, and 7
        /// or lower gives 7000. The value is written under the current user's key only if this
        /// executable has no value yet, so an existing value is kept. Any failure is swallowed so
        /// loading goes on.
        /// </summary>
        private void CheckEmulationWebBrowserIEVersion()
        {
            try
            {
                int browserVersion = this.webBrowser.Version.Major;
                int ieVersion;

                if (browserVersion >= 11)
                    ieVersion = 11001;
                else if (browserVersion == 10)
                    ieVersion = 10001;
                else if (browserVersion == 9)
                    ieVersion = 9999;
                else if (browserVersion == 8)
                    ieVersion = 8888;
                else
                    ieVersion = 7000;

                using (Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    if (registryKey.GetValue(System.Diagnostics.Process.GetCurrentProcess().ProcessName + ".exe") == null)
                    {
                        registryKey.SetValue(System.Diagnostics.Process.GetCurrentProcess().ProcessName + ".exe", ieVersion, Microsoft.Win32.RegistryValueKind.DWord);
                    }
                }
            }
            catch
            {
            }
        }

        public StiDataWorldOAuthForm()
        {
            this.InitializeComponent();
            this.HelpButton = false;
        }

        private void This_Load(object sender, System.EventArgs e)
        {
            CheckEmulationWebBrowserIEVersion();

            // Captured by the handler so the redirect is handled once, although ProgressChanged
            // keeps firing after it.
            bool runOnce = true;

            this.webBrowser.ProgressChanged += (s, e2) =>
            {
                // Only completed loads are checked, when CurrentProgress has reached
                // MaximumProgress.
                if (runOnce && e2.CurrentProgress == e2.MaximumProgress)
                {
                    if (this.webBrowser.Url?.ToString().StartsWith(this.redirectUri, System.StringComparison.InvariantCultureIgnoreCase) ?? false)
                    {
                        runOnce = false;

                        // The address is read here on the UI thread and passed as a value, so the
                        // task does not touch the control to get it.
                        var responseUrl = webBrowser.Url;
                        System.Threading.Tasks.Task.Run(() =>
                        {
                            return this.HandleResponseAsync(responseUrl);
                        });
                    }
                }
            };

            this.webBrowser.Navigate(this.CreateAuthorizationUrl());
        }

        private async System.Threading.Tasks.Task HandleResponseAsync(System.Uri url)
        {
            try
            {
                // The task runs off the UI thread, so control changes go through Invoke; hiding
                // the browser keeps the redirect page out of view.
                this.webBrowser.Invoke(new System.Action(() =>
                {
                    this.webBrowser.Stop();
                    this.webBrowser.Visible = false;
                }));

                await System.Threading.Tasks.Task.Delay(100);

                var queryCollection = new System.Collections.Specialized.NameValueCollection();
                // For "?code=a1&state=x", splitting gives "?code=a1" and "state=x", and Trim
                // strips the leading '?' from the key. Parts without '=' are skipped, only the
                // text between the first and second '=' is kept, and values are not URL-decoded.
                var queries = url.Query.Split('&');

                foreach (var query in queries)
                {
                    var kv = query.Split(new char[] { '=' });
                    if (kv.Length > 1)
                    {
                        var key = kv[0].Trim(new char[] { '?', ' ' });
                        var value = kv[1].Trim();

                        queryCollection.Add(key, value);
                    }
                }

                var code = queryCollection["code"];
                string error = queryCollection["error"];
                var state = queryCollection["state"];

                // An error from the service closes the dialog with Cancel.
                if (!string.IsNullOrEmpty(error))
                {
                    System.Console.Error.WriteLine(error);
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    return;
                }

                // The code is inserted exactly as it came from the query string.
                var postString = $"code={code}&client_id={this.clientId}&client_secret={this.clientSecret}&grant_type=authorization_code";
                var postUri = new System.Uri(this.tokenUrl + $"?{postString}");

                using (var client = GetDefaultWebClient())
                {
                    client.Headers[System.Net.HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    var response = client.UploadString(this.tokenUrl, postString);
                    dynamic json = Newtonsoft.Json.Linq.JObject.Parse(response);
                    // The two checks are independent; a reply holding both a token and an error
                    // ends with Cancel, since that is set last.
                    if (json.access_token != null)
                    {
                        this.Token = json.access_token.ToString();
                        this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    }
                    if ((json.error != null) || (json.message != null))
                    {
                        this.Error = json.error.ToString();
                        this.Message = json.message.ToString();
                        this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    }
                    return;
                }
            }
            catch
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Sets the process-wide SecurityProtocol to TLS 1.2 on every call, which affects other
        /// connections made by the process too.
        /// </summary>
        private System.Net.WebClient GetDefaultWebClient()
        {
            System.Net.WebClient client = new System.Net.WebClient();
            client.Proxy = Stimulsoft.Base.StiProxy.GetProxy();
            client.Encoding = Stimulsoft.Base.StiBaseOptions.WebClientEncoding;
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            return client;
        }

        private string CreateAuthorizationUrl()
        {
            // Only the redirect address is escaped; the client id and response type go in as they
            // are.
            System.UriBuilder uriBuilder = new System.UriBuilder(this.authorizationUrl);
            uriBuilder.Query = $"client_id={this.clientId}&redirect_uri={System.Uri.EscapeDataString(this.redirectUri)}&response_type={this.responseType}";
            return uriBuilder.Uri.ToString();
        }


        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks the browser to fill the form and hooks This_Load, so the sign-in starts when the
        /// form loads.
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
    }
}
