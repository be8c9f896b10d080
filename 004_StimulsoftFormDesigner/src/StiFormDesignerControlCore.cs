/*
 * Drives the form designer hosted in a WebView2 control. StartInitialization configures the view,
 * serves its pages from embedded resources under a local base address, exposes a
 * StiFormDesignerHost object to script and navigates to the start page. Until the first navigation
 * completes, every call into the page throws. After that, the async methods run named script
 * functions in the page, passing JSON text and deserializing the results. Most events forward
 * their subscriptions straight to the shared host object, which raises them when the page reports
 * user actions, while LocalFileOpenRequested and LoadingCompleted are raised here.
 */
namespace Stimulsoft.Form.Designer
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;
    using Microsoft.Web.WebView2.Core;
    using Stimulsoft.Base;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using Stimulsoft.Base.Licenses;
    using Stimulsoft.Base.Server;
    using Stimulsoft.Form.Items;

    #endregion Using

    public sealed class StiFormDesignerControlCore
    {
        #region Constants

        /// <summary>
        /// Not a real server: every request under this prefix is intercepted by
        /// WebView_WebResourceRequested and answered from embedded resources.
        /// </summary>
        private const string baseUrl = "http://localhost";

        #endregion Constants

        #region Fields

        /// <summary>
        /// Shared with page script through AddHostObjectToScript; the forwarding events and
        /// write-only properties below all read or write this instance.
        /// </summary>
        private readonly StiFormDesignerHost designerHost = new StiFormDesignerHost();
        private CoreWebView2 coreWebView;
        /// <summary>
        /// Set once by WebView_NavigationCompleted and checked before every script call.
        /// </summary>
        private bool webViewContentFullyLoaded;

        #endregion Fields

        #region Events

        internal event Func<string, string> LocalizationTextRequested
        {
            add => designerHost.LocalizationTextRequested += value;
            remove => designerHost.LocalizationTextRequested -= value;
        }

        internal event Action<string> LocaleSelected
        {
            add => designerHost.LocaleSelected += value;
            remove => designerHost.LocaleSelected -= value;
        }

        /// <summary>
        /// Raised by WebView_NewWindowRequested with the local path of a .mrt file that the page
        /// tried to open in a new window.
        /// </summary>
        internal event Action<string> LocalFileOpenRequested;

        internal event Action SaveButtonClicked
        {
            add => designerHost.SaveButtonClicked += value;
            remove => designerHost.SaveButtonClicked -= value;
        }

        internal event Action FileTabSelected
        {
            add => designerHost.FileTabClicked += value;
            remove => designerHost.FileTabClicked -= value;
        }

        internal event Action ShareButtonClicked
        {
            add => designerHost.ShareButtonClicked += value;
            remove => designerHost.ShareButtonClicked -= value;
        }

        internal event Action PublishButtonClicked
        {
            add => designerHost.PublishButtonClicked += value;
            remove => designerHost.PublishButtonClicked -= value;
        }

        internal event Action CloudButtonClicked
        {
            add => designerHost.CloudButtonClicked += value;
            remove => designerHost.CloudButtonClicked -= value;
        }

        internal event Action AccountButtonClicked
        {
            add => designerHost.AccountButtonClicked += value;
            remove => designerHost.AccountButtonClicked -= value;
        }

        internal event Action LogoutButtonClicked
        {
            add => designerHost.LogoutButtonClicked += value;
            remove => designerHost.LogoutButtonClicked -= value;
        }

        /// <summary>
        /// Surfaces the host's ExpiredTrialButtonClicked under a different name; subscribers here
        /// are attached directly to that host event.
        /// </summary>
        internal event Action RenewSubscriptionButtonClicked
        {
            add => designerHost.ExpiredTrialButtonClicked += value;
            remove => designerHost.ExpiredTrialButtonClicked -= value;
        }

        internal event Action ExportButtonClicked
        {
            add => designerHost.ExportButtonClicked += value;
            remove => designerHost.ExportButtonClicked -= value;
        }

        internal event Action SavingToCloudInvoked
        {
            add => designerHost.SavingToCloudInvoked += value;
            remove => designerHost.SavingToCloudInvoked -= value;
        }

        /// <summary>
        /// Raised once, after the first navigation completes; only then may the designer methods be
        /// called.
        /// </summary>
        internal event Action LoadingCompleted;

        #endregion Events

        #region Methods

        public async Task SetFormAsync(StiForm form)
        {
            string formJsonString = form.SaveToString();
            await CallHostedDesignerMethodAsync("setForm", formJsonString);
        }

        /// <summary>
        /// Any failure, including a call made before loading completes, is rethrown wrapped with
        /// the original as its inner exception. The page result is a JSON string literal, which the
        /// generic call decodes into the raw form text before LoadFromString parses it.
        /// </summary>
        public async Task<StiForm> GetFormAsync()
        {
            try
            {
                string formJsonString = await CallHostedDesignerMethodAsync<string>("getForm");
                StiForm form = new StiForm();
                form.LoadFromString(formJsonString);
                return form;
            }
            catch (Exception exception)
            {
                throw new Exception("Failed to retrieve Form from designer.", exception);
            }
        }

        internal Task<bool> GetIsFormChangedAsync()
        {
            return CallHostedDesignerMethodAsync<bool>("isFormChanged");
        }

        /// <summary>
        /// Runs the two page functions in sequence; the second script starts only after the first
        /// has finished.
        /// </summary>
        internal async Task FinishFormSavingAsync()
        {
            await CallHostedDesignerMethodAsync("markCurrentFormAsUnmodified");
            await CallHostedDesignerMethodAsync("completeFormSaving");
        }

        internal Task LockInteractionsAsync()
        {
            return CallHostedDesignerMethodAsync("showProgress");
        }

        internal Task UnlockInteractionsAsync()
        {
            return CallHostedDesignerMethodAsync("hideProgress");
        }

        internal async Task SetNewFormAsync(StiForm newForm)
        {
            string formJsonString = newForm.SaveToString();
            await CallHostedDesignerMethodAsync("newForm", formJsonString);
        }

        /// <summary>
        /// Serializes the key into a quoted JSON string so that it is a valid script literal; a
        /// null key is sent as an empty string literal.
        /// </summary>
        internal Task UpdateVersionKeyAsync(string newVersionKey)
        {
            return CallHostedDesignerMethodAsync("setVersionKey", JsonConvert.SerializeObject(newVersionKey ?? string.Empty));
        }

        /// <summary>
        /// A null form is sent as the script literal null. hideProgress runs after the export call
        /// returns, unless that call throws.
        /// </summary>
        internal async Task StartPdfExportAsync(StiForm form)
        {
            string formJsonString = form?.SaveToString();
            await CallHostedDesignerMethodAsync("startPdfExport", formJsonString ?? "null");
            await UnlockInteractionsAsync();
        }

        internal async Task ContinueAfterSavingFormToCloudAsync(StiForm formSavedToCloudOrDefault)
        {
            string formJsonString = formSavedToCloudOrDefault?.SaveToString();
            await CallHostedDesignerMethodAsync("continueAfterSavingFormToCloud", formJsonString ?? "null");
        }

        /// <summary>
        /// The two updates are tried independently and their exceptions are swallowed, so a failed
        /// user update still lets the products update run. A null license key ends only the second
        /// attempt.
        /// </summary>
        internal async Task UpdateUserInfoAsync(IStiAccountUser newUser, StiLicenseKey newLicenseKey)
        {
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            try
            {
                string userJsonString = JsonConvert.SerializeObject(newUser, settings);
                await CallHostedDesignerMethodAsync("setUser", userJsonString);
            }
            catch { }

            try
            {
                string productsJsonString = JsonConvert.SerializeObject(newLicenseKey.Products, settings);
                await CallHostedDesignerMethodAsync("setLicenseProducts", productsJsonString);
            }
            catch { }
        }

        /// <summary>
        /// Turns off browser shortcuts, context menus, dev tools, zoom and swipe navigation. The
        /// settings, the resource filter, the event handlers and the host object are all set before
        /// Navigate. This way the first request for the start page is already served from
        /// resources, and the page script can reach the host object as webView.
        /// </summary>
        internal void StartInitialization(CoreWebView2 coreWebView2)
        {
            coreWebView = coreWebView2;
            coreWebView.Settings.AreBrowserAcceleratorKeysEnabled = false;
            coreWebView.Settings.AreDefaultContextMenusEnabled = false;
            coreWebView.Settings.AreDevToolsEnabled = false;
            coreWebView.Settings.IsBuiltInErrorPageEnabled = false;
            coreWebView.Settings.IsPinchZoomEnabled = false;
            coreWebView.Settings.IsStatusBarEnabled = false;
            coreWebView.Settings.IsSwipeNavigationEnabled = false;
            coreWebView.Settings.IsZoomControlEnabled = false;

            coreWebView.AddWebResourceRequestedFilter(baseUrl + "/*", CoreWebView2WebResourceContext.All);
            coreWebView.WebResourceRequested += WebView_WebResourceRequested;
            coreWebView.NewWindowRequested += WebView_NewWindowRequested;
            coreWebView.NavigationCompleted += WebView_NavigationCompleted;

            coreWebView.AddHostObjectToScript("webView", designerHost);
            coreWebView2.Navigate(baseUrl + "/index.html");
        }

        /// <summary>
        /// Parameters are inserted into the script text as they are, separated by commas, so each
        /// must already be a valid script expression such as JSON. For example, setForm with the
        /// form text {...} runs setForm({...}).
        /// </summary>
        private async Task CallHostedDesignerMethodAsync(string functionName, params string[] parameters)
        {
            CheckHostedContentFullyLoaded();
            string parametersString = string.Join(",", parameters);
            await coreWebView.ExecuteScriptAsync(functionName + "(" + parametersString + ")");
        }

        /// <summary>
        /// ExecuteScriptAsync returns the script's result encoded as JSON, which is decoded into
        /// TReturn. For example, the text true becomes a bool true, and a quoted string becomes its
        /// unquoted content.
        /// </summary>
        private async Task<TReturn> CallHostedDesignerMethodAsync<TReturn>(string functionName, params string[] parameters)
        {
            CheckHostedContentFullyLoaded();
            string parametersString = string.Join(",", parameters);
            string resultJsonString = await coreWebView.ExecuteScriptAsync(functionName + "(" + parametersString + ")");
            return JsonConvert.DeserializeObject<TReturn>(resultJsonString);
        }
        #endregion Methods

        #region Properties

        /// <summary>
        /// Write-only and passed to the host, whose Initialize sends this text to the page instead
        /// of asking LocalizationTextRequested.
        /// </summary>
        public string InitialLocalizationText
        {
            set => designerHost.InitialLocalizationText = value;
        }

        internal IEnumerable<StiLocaleInfo> AvailableLocales
        {
            set => designerHost.AvailableLocales = value;
        }

        internal IStiAccountUser InitialUser
        {
            get => designerHost.InitialUser;
            set => designerHost.InitialUser = value;
        }

        #endregion Properties

        #region Event Handlers

        /// <summary>
        /// Maps a request path to an embedded resource name: /index.html becomes src.index.html,
        /// which GetManifestResourceStream qualifies with this type's namespace. Only script
        /// requests get an explicit Content-Type header. If building the response throws, the
        /// response is left unset and the request is not answered from resources.
        /// </summary>
        private void WebView_WebResourceRequested(object sender, CoreWebView2WebResourceRequestedEventArgs e)
        {
            string requestedPath = new Uri(e.Request.Uri).AbsolutePath;
            string embeddedResourcePathSuffix = "src" + requestedPath.Replace('/', '.');

            List<string> responseHeaders = new List<string>();
            string newLine = "\r\n";
            if (e.ResourceContext == CoreWebView2WebResourceContext.Script)
                responseHeaders.Add("Content-Type: text/javascript");

            Type classForAssemblyReference = typeof(StiFormDesignerControlCore);
            try
            {
                Stream responseContentStream = classForAssemblyReference.Assembly.GetManifestResourceStream(classForAssemblyReference, embeddedResourcePathSuffix);
                e.Response = coreWebView.Environment.CreateWebResourceResponse(responseContentStream, 200, "OK", string.Join(newLine, responseHeaders));
            }
            catch { return; }
        }

        /// <summary>
        /// Only a file URI whose path ends in exactly .mrt is handled. The comparison is
        /// case-sensitive, and every other request keeps WebView2's default new-window behavior.
        /// </summary>
        private void WebView_NewWindowRequested(object sender, CoreWebView2NewWindowRequestedEventArgs e)
        {
            Uri requestedUri = new Uri(e.Uri);
            if (!requestedUri.IsFile || Path.GetExtension(requestedUri.LocalPath) != ".mrt")
                return;

            // Marks the request as handled so that WebView2 opens no window for it.
            e.Handled = true;
            LocalFileOpenRequested?.Invoke(requestedUri.LocalPath);
        }

        private void WebView_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            // Unsubscribing first means later navigations leave the loaded flag and
            // LoadingCompleted alone. The event arguments are not inspected, so a failed first
            // navigation also counts as loaded.
            coreWebView.NavigationCompleted -= WebView_NavigationCompleted;
            webViewContentFullyLoaded = true;
            LoadingCompleted?.Invoke();
        }

        private void CheckHostedContentFullyLoaded()
        {
            if (webViewContentFullyLoaded == false)
                throw new InvalidOperationException("Cannot interact with designer until its loading is completed. Wait for LoadingCompleted to fire.");
        }
        #endregion Event Handlers
    }
}
