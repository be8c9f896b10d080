/*
 * Hosts a WebView2 browser that shows a web content element in one of two ways. It either
 * navigates to the element's URL, which can be built from the first data row, or writes the
 * element's embed code into a local HTML file and loads that. CreateChild creates the browser and
 * refreshes it. RefreshChild checks that the element is defined and that the runtime is installed,
 * removes any error label, creates the browser if needed and calls Navigate. The first Navigate
 * only subscribes to the browser's initialization event, which applies the settings and does the
 * first load; later calls navigate directly. Failures are shown as red text in a label docked over
 * the control.
 */
using Microsoft.Web.WebView2.Core;
using Stimulsoft.Dashboard.Components.WebContent;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.Elements.WebContent
{
    internal class DorlaRelContentElementControl : StiElementControl
    {
        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DorlaRelContentElement WebContentElement => this.Element as DorlaRelContentElement;

        public override bool ShowActionButtons
        {
            get
            {
                // Action buttons are never shown for this element.
                return false;
            }
        }
        #endregion

        #region Fields
        private Microsoft.Web.WebView2.WinForms.WebView2 browser;
        private Label labelError;
        #endregion

        #region Methods.Override
        public override void RefreshChild(Stimulsoft.Data.Engine.StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            if (!this.WebContentElement.IsDefined) 
                return;

            try
            {
                // Without the WebView2 runtime, only the error label is shown.
                if (!DorlaRelView2Installer.IsInstalled)
                {
                    ShowErrorMessage("The WebView2 component is not installed. The WebContent element can't be shown.");
                    return;
                }
                // Removes an error label left by an earlier failure so the browser is visible
                // again.
                if (Controls.Contains(this.labelError))
                    Controls.Remove(this.labelError);

                if (this.browser == null)
                    CreateBrowser();

                Navigate(dataTable);

            }
            catch (Exception e)
            {
                ShowErrorMessage(e.Message);
            }

        }

        public override void CreateChild()
        {
            base.CreateChild();
            CreateBrowser();
            this.RefreshChild(null);
        }
        #endregion

        #region Method

        /// <summary>
        /// Set by the first Navigate call; after that, Navigate navigates instead of subscribing to
        /// the initialization event again.
        /// </summary>
        private bool isInitialized = false;
        /// <summary>
        /// The code before the await runs synchronously, so the browser already exists and is in
        /// Controls when the caller goes on to Navigate. An exception after the await is caught by
        /// this method's own catch.
        /// </summary>
        private async void CreateBrowser()
        {
            if (!DorlaRelView2Installer.IsInstalled)
                return;

            try
            {
                this.browser = new Microsoft.Web.WebView2.WinForms.WebView2()
                {
                    Dock = DockStyle.Fill
                };

                base.Child = browser;
                Controls.Add(base.Child);
                // Waits for the environment without blocking the UI thread; it uses the user data
                // folder from the options.
                CoreWebView2Environment env = await CoreWebView2Environment.CreateAsync(null, Stimulsoft.Report.StiOptions.Designer.WebView2.GetFolder());
                // When initialization finishes, the browser raises
                // CoreWebView2InitializationCompleted, which the first Navigate call subscribed
                // to.
                this.browser.EnsureCoreWebView2Async(env);
            }
            catch (Exception e)
            {
                ShowErrorMessage(e.Message);
            }
        }

        private string GetURL(Stimulsoft.Data.Engine.StiDataTable dataTable)
        {
            // Without data, the element's URL is used unchanged.
            if (dataTable == null) 
                return this.WebContentElement.URL;

            // Only rows held as List<object[]> are read. The first row's cells become strings,
            // with null cells as empty strings; any other row type leaves dataRow null.
            var dataRow = (dataTable != null && dataTable.Rows is List<object[]> rows) ? rows.FirstOrDefault()?.Select(r => (r != null && r.ToString() != null) ? r.ToString() : "").ToList() : null;
            if (dataRow == null || !dataRow.Any())
                return this.WebContentElement.URL;

            // With a hyperlink data column, the first cell of the row is the URL itself.
            if (this.WebContentElement.IsHyperlinkDataColumnDefined)
                return dataRow.FirstOrDefault() ?? "";

            // Otherwise, the expression blocks in the URL template are replaced with the row's
            // values.
            return StiExpressionHelper.ReplaceExpressionBlocksByValues(this.WebContentElement.URL, dataRow);
        }

        public void Navigate(Stimulsoft.Data.Engine.StiDataTable dataTable)
        {
            if (this.isInitialized)
            {            
                // Later refreshes navigate only by URL; the embed code is loaded only once, inside
                // the initialization handler.
                if (!string.IsNullOrEmpty(this.WebContentElement.URL))
                {
                    var url = GetURL(dataTable);
                    if (!string.IsNullOrEmpty(url) && this.browser.CoreWebView2 != null)
                        this.browser.CoreWebView2.Navigate(url);
                }
            }
            else
            {
                this.isInitialized = true;
                // The handler captures the data table from this first call, so the first load uses
                // that table's row.
                this.browser.CoreWebView2InitializationCompleted += (object sender, Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs args) =>
                {
                    if (args.IsSuccess)
                    {
                        this.browser.CoreWebView2.Settings.AreDevToolsEnabled = false;
                        this.browser.CoreWebView2.Settings.IsStatusBarEnabled = false;
                        this.browser.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
                        this.browser.CoreWebView2.Settings.AreDevToolsEnabled = false;

                        if (!String.IsNullOrEmpty(this.WebContentElement.URL))
                        {
                            var url = GetURL(dataTable);

                            if (!string.IsNullOrEmpty(url))
                            {
                                try
                                {
                                    // A malformed URL throws in the Uri constructor; the message
                                    // is shown in the error label.
                                    this.browser.Source = new Uri(url);
                                }
                                catch (Exception e)
                                {
                                    ShowErrorMessage(e.Message);
                                }
                            }
                        }
                        else if (!String.IsNullOrEmpty(this.WebContentElement.EmbedCode))
                        {
                            // The HTML files go into a WebContent folder under the user's local
                            // application data, which is created on first use.
                            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Stimulsoft", "WebContent");
                            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
                            // A new GUID per load gives each load its own file name.
                            var guid = Guid.NewGuid();

                            // The embed code is placed unchanged inside the body of a minimal
                            // page.
                            var html = $"<html><head></head><body>{this.WebContentElement.EmbedCode}</body></html>";
                            var uri = $"{Path.Combine(folder, $"{guid}.html")}";
                            File.WriteAllText(uri, html);

                            this.browser.Source = new Uri(uri);
                        }
                    }
                };                
            }
        }

        /// <summary>
        /// Method to show the specified error message in the control.
        /// </summary>
        private void ShowErrorMessage(string message)
        {
            // The label is created once and then reused for every later message.
            if (this.labelError == null)
            {
                this.labelError = new Label();
                Controls.Add(this.labelError);
            }
            this.labelError.ForeColor = Color.Red;
            this.labelError.Text = message;
            this.labelError.TextAlign = ContentAlignment.MiddleCenter;
            this.labelError.Dock = DockStyle.Fill;
            // Brings the label in front of the browser, which also fills the control.
            this.labelError.BringToFront();
        }
        #endregion

        #region Methods.Dispose
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
                this.browser?.Dispose();
        }
        #endregion

        #region Constructors
        public DorlaRelContentElementControl(IStiElement element)
            : base(element)
        {
        }
        #endregion

    }
}
