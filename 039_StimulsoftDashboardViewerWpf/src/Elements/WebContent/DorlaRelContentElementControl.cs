/*
 * Shows a web page or a piece of embedded HTML inside a dashboard element, using a WebView2
 * browser. CreateChild builds the browser and then calls RefreshChild. RefreshChild checks that
 * the element is defined and that WebView2 is installed, creates the browser if it is still
 * missing, and calls Navigate. Navigate loads the content right away when the browser core is
 * ready; otherwise it waits for the initialization-completed event, which it handles only once.
 * Caught exceptions replace the control's content with a red error text.
 */
using System;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Web.WebView2.Core;
using Stimulsoft.Dashboard.Components.WebContent;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Microsoft.Web.WebView2.Wpf;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.WebContent
{
    public class DorlaRelContentElementControl : StiWpfElementControl
    {
        #region Fields
        /// <summary>
        /// Stays null until CreateBrowser runs with WebView2 installed.
        /// </summary>
        private WebView2 browser;

        /// <summary>
        /// Created on first use by ShowErrorMessage and reused for every later message.
        /// </summary>
        private TextBlock labelError;
        #endregion

        #region Properties
        public DorlaRelContentElement WebContentElement =>
            Element as DorlaRelContentElement;

        public override bool ShowActionButtons => false;
        #endregion

        #region Methods
        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            // An undefined element returns here and leaves the current content as it is.
            if (!WebContentElement.IsDefined)
                return;

            try
            {
                if (!DorlaRelView2Installer.IsInstalled)
                {
                    ShowErrorMessage("The WebView2 component is not installed. The WebContent element can't be shown.");
                    return;
                }

                // Removes the error text left by an earlier ShowErrorMessage call.
                if (this.Content is TextBlock)
                {
                    this.Content = null;
                }

                // After CreateChild this check is false, so each control keeps a single WebView2
                // instance.
                if (this.browser == null)
                {
                    this.CreateBrowser();
                }
                
                this.Navigate();                
            }
            catch(Exception exception)
            {
                ShowErrorMessage(exception.Message);
            }            
        }

        public override void CreateChild()
        {
            base.CreateChild();
            // CreateBrowser is async void, so its environment setup can still be running when
            // RefreshChild reaches Navigate; Navigate handles that case by waiting for the
            // initialization event.
            this.CreateBrowser();
            this.RefreshChild(null);
        }

        public override void Dispose()
        {
            base.Dispose();
            browser?.Dispose();
        }

        /// <summary>
        /// The caller resumes at the first await. Exceptions from environment creation are caught
        /// here and shown as error text instead of propagating.
        /// </summary>
        private async void CreateBrowser()
        {
            if (!DorlaRelView2Installer.IsInstalled)
                return;

            browser = new WebView2()
            {
                Margin = new Thickness(5),
            };

            this.Child = browser;
            this.Content = Child;

            // Creates the environment without blocking the calling thread, using the configured
            // WebView2 user data folder.
            try
            {
                var environment = await CoreWebView2Environment.CreateAsync(null, StiOptions.Designer.WebView2.GetFolder(), null);

                // Not awaited; the result arrives through CoreWebView2InitializationCompleted,
                // which Navigate subscribes to.
                browser.EnsureCoreWebView2Async(environment);
            }
            catch (Exception exception)
            {
                ShowErrorMessage(exception.Message);
            }
        }

        public void Navigate()
        {
            // Settings and navigation run only after a successful initialization. URL takes
            // precedence over EmbedCode, and when both are empty nothing is loaded.
            Action<bool> load = isSuccess =>
            {
                if (isSuccess)
                {
                    browser.CoreWebView2.Settings.AreDevToolsEnabled = false;
                    browser.CoreWebView2.Settings.IsStatusBarEnabled = false; // sets the browser's status bar visibility state.
                    browser.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false; // sets whether the browser's default context menus are shown.
                    browser.CoreWebView2.Settings.AreDevToolsEnabled = false;

                    if (!string.IsNullOrEmpty(WebContentElement.URL))
                    {
                        try
                        {
                            browser.CoreWebView2.Navigate(WebContentElement.URL);
                            browser.Source = new Uri(WebContentElement.URL);
                        }
                        catch (Exception exception)
                        {
                            ShowErrorMessage(exception.Message);
                        }
                    }
                    else if (!string.IsNullOrEmpty(WebContentElement.EmbedCode))
                    {
                        // Embed code is wrapped in a minimal HTML page and saved under the local
                        // application data folder in Stimulsoft\WebContent. The page is then
                        // opened through its file URI.
                        var path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "Stimulsoft", "WebContent");

                        if (!System.IO.Directory.Exists(path))
                        {
                            System.IO.Directory.CreateDirectory(path);
                        }

                        // A new Guid name is made on each call, so every navigation with embed
                        // code writes a new file.
                        var fileName = Guid.NewGuid();

                        var htmlContent = "<html><head></head><body>" + WebContentElement.EmbedCode + "</body></html>";
                        var filePath = System.IO.Path.Combine(path, fileName + ".html");

                        System.IO.File.WriteAllText(filePath, htmlContent);

                        browser.Source = new Uri(filePath);
                    }
                }
            };

            // The core already exists, for example on a later refresh, so the content loads at
            // once.
            if (browser.CoreWebView2 != null)
            {
                load(true);
                return;
            }

            // The handler is declared before it is assigned so that the lambda can unsubscribe
            // itself and run only once. Its own try/catch is needed because the event fires
            // outside RefreshChild's try block.
            EventHandler<CoreWebView2InitializationCompletedEventArgs> handler = null;
            handler = (sender, args) =>
            {
                browser.CoreWebView2InitializationCompleted -= handler;
                try
                {
                    load(args.IsSuccess);
                }
                catch (Exception exception)
                {
                    ShowErrorMessage(exception.Message);
                }
            };
            browser.CoreWebView2InitializationCompleted += handler;
        }

        /// <summary>
        /// Replaces whatever is shown, including the browser, with the message.
        /// </summary>
        private void ShowErrorMessage(string message)
        {
            if (labelError == null)
            {
                labelError = new TextBlock()
                {
                    Foreground = System.Windows.Media.Brushes.Red,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment =VerticalAlignment.Center,
                };
            }

            labelError.Text = message;
            this.Content = labelError;
        }
        #endregion

        #region Constructors

        public DorlaRelContentElementControl(StiWpfDashboardViewerControl viewer, IStiElement element) : base(viewer, element)
        {
        }
        #endregion
    }
}
