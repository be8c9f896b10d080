using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Web.WebView2.Core;
using WebView2Control = Microsoft.Web.WebView2.Wpf.WebView2;

namespace Stimulsoft.Form.Designer.Wpf
{
    /// <summary>
    /// The forms designer in a WPF window: the designer page shown in WebView2 (its data in
    /// PathToWebViewUserDataFolder) and driven by the core (Core), which serves the page and calls it.
    /// LoadingCompleted is raised once the page has loaded.
    /// </summary>
    public class StiFormDesignerControl : UserControl
    {
        #region Fields
        private readonly WebView2Control webView = new WebView2Control();
        #endregion

        #region Properties
        public StiFormDesignerControlCore Core { get; } = new StiFormDesignerControlCore();

        /// <summary>
        /// The folder of the browser's data (cache, cookies); null for the browser's default folder beside the program.
        /// </summary>
        public string PathToWebViewUserDataFolder { get; set; }
        #endregion

        #region Events
        public event Action LoadingCompleted;
        #endregion

        #region Handlers
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= This_Loaded;

            var environment = await CoreWebView2Environment.CreateAsync(null, PathToWebViewUserDataFolder);
            await webView.EnsureCoreWebView2Async(environment);
            Core.StartInitialization(webView.CoreWebView2);
        }
        #endregion

        #region Constructors
        public StiFormDesignerControl()
        {
            Content = webView;
            Core.LoadingCompleted += () => LoadingCompleted?.Invoke();
            Loaded += This_Loaded;
        }
        #endregion
    }
}
