/*
 * Shows an authorization page in an embedded WebView2 browser inside a modal dialog, then reads
 * the `code`, `realmId` and `error` query parameters from the redirect address. The constructor
 * stores both URLs and defers browser setup to `Load`. `Load` creates the WebView2 environment,
 * hooks navigation and title events, then navigates to the authorization URL. When a navigation
 * starts toward the redirect URL, `HandleResponse` parses the query, disposes the browser and sets
 * `DialogResult`, which closes the dialog. `ShowDialogForm` reports whether that result was OK,
 * and `FormClosed` disposes the browser if it is still alive.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Stimulsoft.Report.Win.Dictionary
{
    public class StiQuickBooksOAuthForm : Form, IStiQuickBooksOAuthForm
    {
        /// <summary>
        /// Created in `InitializeComponent` and disposed by either `HandleResponse` or
        /// `FormClosed`, whichever runs first; the `IsDisposed` check in `FormClosed` keeps the
        /// second path from touching it.
        /// </summary>
        private WebView2 browser;

        private string authorizationUrl;
        private string redirectUrl;

        public StiQuickBooksOAuthForm(string authorizationUrl, string redirectUrl)
        {
            StiFormExt.InitializeNetCoreFont(this);

            this.authorizationUrl = authorizationUrl;
            this.redirectUrl = redirectUrl;

            this.InitializeComponent();

            this.Load += This_Load;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string AuthorizationCode { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string RealmId { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Error { get; set; }

        /// <summary>
        /// True only when `HandleResponse` set OK. A failed browser start, a parse failure, an
        /// error response, or the user closing the window all give false.
        /// </summary>
        public bool ShowDialogForm()
        {
            return this.ShowDialog() == DialogResult.OK;
        }

        private void InitializeComponent()
        {
            browser = new WebView2();
            SuspendLayout();
            // 
            // browser
            //
            browser.Dock = DockStyle.Fill;
            browser.Location = new System.Drawing.Point(0, 0);
            browser.MinimumSize = new System.Drawing.Size(40, 38);
            browser.Name = "browser";
            browser.Size = new System.Drawing.Size(400, 500);
            browser.TabIndex = 1;
            // 
            // StiQuickBooksOAuthForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(400, 500);
            Controls.Add(browser);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "StiQuickBooksOAuthForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            FormClosed += StiQuickBooksOAuthForm_FormClosed;
            ResumeLayout(false);
        }

        #region WebView2 refactoring
        private async Task InitializeBrowserAsync()
        {
            // The environment is built first with the chosen data folder and then attached;
            // `browser.CoreWebView2` stays null until this completes.
            await browser.EnsureCoreWebView2Async(
                await CoreWebView2Environment.CreateAsync(userDataFolder: GetRootDataStimulsoftFolder()));

            browser.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
            browser.CoreWebView2.Settings.AreDevToolsEnabled = false;
        }

        private static string GetRootDataStimulsoftFolder()
        {
            // With no folder configured, the path is LocalApplicationData\Stimulsoft\WebView2; a
            // configured folder is used as given.
            var path = string.IsNullOrEmpty(StiOptions.Designer.WebView2.UserDataFolder)
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Stimulsoft", "WebView2")
                : StiOptions.Designer.WebView2.UserDataFolder;
            
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            
            return path;
        }
        #endregion

        #region Handlers

        private async void This_Load(object sender, EventArgs e)
        {
            try
            {
                await InitializeBrowserAsync();
            }
            catch
            {
                // Setting `DialogResult` on a shown modal form closes it as Cancel. The return
                // skips the code below, which would dereference a null `CoreWebView2`.
                this.DialogResult = DialogResult.Cancel;
                return;
            }

            browser.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
            browser.CoreWebView2.Settings.AreDevToolsEnabled = false;

            browser.CoreWebView2.NavigationStarting += (sender, e) =>
            {
                var regex = new Regex("^(?:https?:\\/\\/)?(?:www\\.)?", RegexOptions.IgnoreCase);
                var sanitizedUri = regex.Replace(e.Uri?.ToString(), "");
                var redirectUrlSanitized = regex.Replace(redirectUrl, "");

                if (sanitizedUri.StartsWith(redirectUrlSanitized, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Runs when navigation starts, before the redirect page loads;
                    // `HandleResponse` stops and disposes the browser instead of letting the page
                    // load.
                    HandleResponse(new Uri(e.Uri));
                }
            };

            browser.CoreWebView2.DocumentTitleChanged += (sender, e) =>
            {
                this.Text = browser.CoreWebView2.DocumentTitle;
            };

            browser.CoreWebView2.Navigate(authorizationUrl);
        }

        private void StiQuickBooksOAuthForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (browser.IsDisposed)
                return;

            // `CoreWebView2` is non-null only if initialization succeeded, so `Stop` runs only on
            // a started browser.
            if (browser.CoreWebView2 != null)
                browser.Stop();
            browser.Visible = false;
            browser.Dispose();
        }
        #endregion

        #region Methods
        private void HandleResponse(Uri url)
        {
            try
            {
                // Disposing here means `FormClosed`, which follows when `DialogResult` closes the
                // dialog, finds `IsDisposed` and returns early.
                this.browser.Stop();

                browser.Visible = false;
                browser.Dispose();

                var collection = new NameValueCollection();
                // For example, a query "?code=abc&realmId=42" splits into "?code=abc" and
                // "realmId=42", and the '?' is trimmed from the first name. Pairs without '=' are
                // skipped, text after a second '=' is dropped, and values are not URL-decoded.
                var pairs = url.Query.Split('&');
                foreach (var pair in pairs)
                {
                    var nameValue = pair.Split('=');
                    if ((nameValue != null) && (nameValue.Length > 1))
                    {
                        var name = nameValue[0].Trim('?', ' ');
                        var value = nameValue[1].Trim();
                        collection.Add(name, value);
                    }
                }

                this.AuthorizationCode = collection["code"];
                this.RealmId = collection["realmId"];
                this.Error = collection["error"];
                var state = collection["state"];

                // An error, or a missing code or realmId, closes the dialog with Cancel.
                if (!string.IsNullOrEmpty(this.Error) || string.IsNullOrEmpty(this.AuthorizationCode) || string.IsNullOrEmpty(this.RealmId))
                {
                    Console.Error.WriteLine(this.Error);
                    this.DialogResult = DialogResult.Cancel;
                    return;
                }

                this.DialogResult = DialogResult.OK;
            }
            catch
            {
                // Any exception while stopping the browser or parsing the query ends the dialog as
                // Cancel.
                this.DialogResult = DialogResult.Cancel;
            }
        }
        #endregion
    }
}
