/*
 * Builds a report preview as a web page shown in a hosted Windows Forms browser, in two variants.
 * The HTML variant renders the report and exports it to a new GUID-named .html file, which it then
 * displays. The JS variant copies the JavaScript viewer files into a fixed folder, writes the
 * rendered report as JSON into report.js, and displays viewer.html. In both, Build runs the
 * designer's checks first and renders only when they report no errors. A report with a compiled
 * form is rendered in place, while an interpreted report is rendered from an in-memory copy. A
 * progress control lives in progressContainer during the run and is removed afterwards. Every
 * ShowHtml call releases the previous browser and overlay before creating new ones.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.IO;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Report.Design;
using System.Windows;
using ObtaFen.Native;

namespace ObtaFen.Native
{
    [DesignTimeVisible(false)]
    public partial class StiNativeHtmlPreviewControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Browser taken from wbo; it is created in ShowHtml and released and nulled by Dispose.
        /// </summary>
        private System.Windows.Forms.WebBrowser PreviewControl;
        /// <summary>
        /// Overlay placed over webBrowserPlacementTarget that owns the browser; it is replaced on
        /// every ShowHtml call.
        /// </summary>
        private WebBrowserOverlayWF wbo;
        /// <summary>
        /// True while Build runs, so a Build call made during that time returns at once without
        /// rendering anything.
        /// </summary>
        private bool LockBuild = false;
        #endregion

        #region Methods
        /// <summary>
        /// Disposes the browser and then the overlay, nulling each one, so a second call, or a call
        /// made before any preview was shown, does nothing.
        /// </summary>
        internal void Dispose()
        {
            if (this.PreviewControl != null)
            {
                this.PreviewControl.Dispose();
                this.PreviewControl = null;
            }

            if (this.wbo != null)
            {
                this.wbo.Dispose();
                this.wbo = null;
            }
        }

        /// <summary>
        /// Returns a new path under the user's local application data, in Stimulsoft\HtmlPreview,
        /// creating the folder when it is missing; the GUID name differs on each call, so
        /// successive previews never write into the same file.
        /// </summary>
        private string GetPath()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            path = Path.Combine(path, "Stimulsoft");
            path = Path.Combine(path, "HtmlPreview");

            if (Directory.Exists(path) == false)
                Directory.CreateDirectory(path);

            string fileName = StiGuidUtils.NewGuid() + @".html";
            path = Path.Combine(path, fileName);

            return path;
        }

        /// <summary>
        /// Checks, renders, exports and shows the report; it returns without work for a null report
        /// or while another Build is still running.
        /// </summary>
        internal void Build(StiDesignerControl designer, StiReport report)
        {
            if (report == null)
                return;
            
            if (this.LockBuild)
                return;

            // LockBuild is cleared in a finally block, so an exception escaping this method does
            // not block later builds.
            this.LockBuild = true;
            try
            {

            // The error count from BuildChecks decides the outcome: with any errors the compiler
            // results are shown, nothing is rendered, and the current preview stays as it is.
            designer.CheckHelper.BuildChecks(report);
            if (designer.CheckHelper.ErrorsCount > 0)
                designer.InvokeShowingCompilerResults(report.CompilerResults);

            if (designer.CheckHelper.ErrorsCount == 0)
            {
                try
                {
                    StiOptions.Engine.AllowProgressExternalAccess = true;
                    // The progress control starts collapsed and replaces whatever
                    // progressContainer held; the report reports its progress to it through
                    // StiCloudProgressInformation.
                    var progressControl = new StiProgressControl
                    {
                        VerticalAlignment = VerticalAlignment.Center,
                        HorizontalAlignment = HorizontalAlignment.Center,
                        Visibility = Visibility.Collapsed
                    };

                    this.progressContainer.Children.Clear();
                    this.progressContainer.Children.Add(progressControl);
                    report.Progress = (new StiCloudProgressInformation(progressControl));

                    // A report that already has a CompiledReport is compiled and rendered itself.
                    if (report.CompiledReport != null)
                    {
                        StiOptions.Engine.GlobalEvents.InvokePreviewingReportInDesigner(designer);

                        try
                        {
                            report.Compile();
                            report.Render();
                        }
                        catch (Exception ex)
                        {
                            // The exception is shown only when the report is not IsStopped, so a
                            // stopped render ends without a dialog; rendering messages are still
                            // collected and the progress is still cleared either way.
                            if (!report.IsStopped)
                                StiWpfExceptionProvider.Show(ex, null, false);
                        }

                        if (designer.CheckHelper != null)
                            designer.CheckHelper.BuildReportRenderingMessages(report);

                        this.progressContainer.Children.Clear();

                        // Export and display happen only when IsRendered is true, so a failed
                        // render keeps the previous browser page on screen.
                        if (report.IsRendered)
                        {
                            // The export mode comes from the designer options, and charts are
                            // written as vector graphics.
                            var settings = new StiHtmlExportSettings
                            {
                                ExportMode = StiOptions.Designer.PreviewHtmlExportMode,
                                ChartType = StiHtmlChartType.Vector
                            };

                            var path = this.GetPath();
                            this.Export(designer, settings, path, report);
                            this.ShowHtml(path);
                        }
                    }
                    else if (report.CalculationMode == StiCalculationMode.Interpretation || StiOptions.Engine.ForceInterpretationMode)
                    {
                        // The report is copied by saving it to memory, rewinding the stream so
                        // that Load reads from the start, and loading it into a new report.
                        MemoryStream ms = new MemoryStream();
                        report.Save(ms);
                        ms.Seek(0, SeekOrigin.Begin);

                        var rep = StiReport.CreateNewReport();
                        rep.Load(ms);

                        // Attaches the original's data store and the designer report's business
                        // objects to the copy before it is rendered.
                        rep.RegData(report.DataStore, false);
                        rep.RegBusinessObject(designer.Report.BusinessObjectsStore, false);

                        StiOptions.Engine.GlobalEvents.InvokePreviewingReportInDesigner(designer);
                        
                        try
                        {
                            rep.RenderWithWpf();
                        }
                        catch (Exception ex)
                        {
                            if (!rep.IsStopped)
                                StiWpfExceptionProvider.Show(ex, null, false);
                        }

                        if (designer.CheckHelper != null)
                            designer.CheckHelper.BuildReportRenderingMessages(rep);

                        this.progressContainer.Children.Clear();

                        if (rep.IsRendered)
                        {
                            var settings = new StiHtmlExportSettings
                            {
                                ExportMode = StiOptions.Designer.PreviewHtmlExportMode
                            };

                            var path = this.GetPath();
                            this.Export(designer, settings, path, rep);
                            this.ShowHtml(path);
                        }
                    }
                }
                finally
                {
                    // Runs even when rendering, export or display throws, so the progress control
                    // never stays behind.
                    this.progressContainer.Children.Clear();
                }
            }

            }
            finally
            {
                this.LockBuild = false;
            }
        }

        /// <summary>
        /// Shows its own progress control, points the designer's HtmlReportFile at the new path
        /// after calling DeleteHtmlReportFile, and writes the export into a file created or
        /// truncated at that path. The using block closes the file before ShowHtml navigates to it.
        /// </summary>
        private void Export(StiDesignerControl designer, StiHtmlExportSettings settings, string path, StiReport report)
        {
            var progressControl = new StiProgressControl
            {
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center,
                Visibility = Visibility.Collapsed
            };

            this.progressContainer.Children.Clear();
            this.progressContainer.Children.Add(progressControl);

            designer.DeleteHtmlReportFile();
            designer.HtmlReportFile = path;

            var service = new StiHtmlExportService();
            service.Progress = new StiCloudProgressInformation(progressControl);
            using (var stream = new FileStream(path, FileMode.Create))
            {
                // Exports CompiledReport when there is one, otherwise the report passed in; this
                // is how the interpreted copy, which is passed as report, reaches the export.
                service.StartExport(report.CompiledReport ?? report, stream, settings, false, false, path, StiGuiMode.Wpf);
            }
            this.progressContainer.Children.Clear();
        }
        
        /// <summary>
        /// Creates a new browser overlay on every call after disposing the one before it.
        /// </summary>
        private void ShowHtml(string path)
        {
            // Releases the old browser and overlay before they are replaced.
            this.Dispose();
            this.wbo = new WebBrowserOverlayWF(this.webBrowserPlacementTarget);
            this.PreviewControl = this.wbo.WebBrowser;

            // Any failure while reading the version or writing the registry is caught and ignored,
            // so the page is navigated to either way.
            try
            {
                // Maps the browser's major version to a DWORD: 11 or above gives 11001, 10 gives
                // 10001, 9 gives 9999, 8 gives 8888, and anything lower gives 7000; for example,
                // major 12 gives 11001 and major 7 gives 7000.
                int version = PreviewControl.Version.Major;
                int ieValue;
                if (version >= 11)
                    ieValue = 11001;

                else if (version == 10)
                    ieValue = 10001;

                else if (version == 9)
                    ieValue = 9999;

                else if (version == 8)
                    ieValue = 8888;

                else
                    ieValue = 7000;

                // The value is named after the current process's executable, as in name + ".exe",
                // under HKCU FEATURE_BROWSER_EMULATION, and is written only when no value exists
                // yet, so an existing entry is kept.
                using (var ieKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION", Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    if (ieKey.GetValue(System.Diagnostics.Process.GetCurrentProcess().ProcessName + ".exe") == null)
                        ieKey.SetValue(System.Diagnostics.Process.GetCurrentProcess().ProcessName + ".exe", ieValue, Microsoft.Win32.RegistryValueKind.DWord);
                }
            }
            catch
            {

            }

            // Opens the exported file from its local path.
            PreviewControl.Navigate(path);
        }
        #endregion
    }

    [DesignTimeVisible(false)]
    public partial class StiNativeJsPreviewControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Browser taken from wbo; it is replaced in ShowHtml and released by Dispose.
        /// </summary>
        private System.Windows.Forms.WebBrowser PreviewControl;
        private WebBrowserOverlayWF wbo;
        #endregion

        #region Methods
        /// <summary>
        /// Copies the reports library, the viewer library and the theme CSS supplied by
        /// StiJsPreviewHelper into the JsPreview folder under fixed names, then writes viewer.html
        /// from the viewer resource. It does nothing when StiJsPreviewHelper is not available.
        /// </summary>
        private void CreateJsLib()
        {
            if (!StiJsPreviewHelper.IsAvailable) return;

            string cuteBlueTheme = @"stimulsoft.viewer.office2013.whiteblue.css";
            
            #region Create js doc
            string path = this.GetFolderPath();

            string reportFile = StiJsPreviewHelper.GetReportsFile();
            string controlFile = StiJsPreviewHelper.GetViewerFile();
            string defaultFile = StiJsPreviewHelper.GetFile(cuteBlueTheme);

            var controlFileName = Path.Combine(path, "stimulsoft.reports.js");
            var controlFileName2 = Path.Combine(path, "stimulsoft.viewer.js");
            var defaultFileName = Path.Combine(path, cuteBlueTheme);

            var reportPath = Path.Combine(path, "viewer.html");

            // Each target is deleted before copying because File.Copy without an overwrite flag
            // throws when the target already exists.
            DeleteFile(controlFileName);
            File.Copy(reportFile, controlFileName);

            DeleteFile(controlFileName2);
            File.Copy(controlFile, controlFileName2);

            DeleteFile(defaultFileName);    
            File.Copy(defaultFile, defaultFileName);

            string htmlTemplate = ObtaFen.Properties.Resources.viewer;

            // Replaces a placeholder token in the template with the theme file name, which matches
            // the CSS file copied next to it.
            htmlTemplate = htmlTemplate.Replace(@"20170713keyjanedoe", cuteBlueTheme);
            DeleteFile(reportPath);

            #endregion

            File.WriteAllText(reportPath, htmlTemplate);
        }

        /// <summary>
        /// Swallows any exception from File.Delete, so a file that cannot be deleted does not stop
        /// the caller here.
        /// </summary>
        private static void DeleteFile(string path)
        {
            try
            {
                File.Delete(path);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns the same folder on every call, so each build overwrites the previous files,
        /// unlike the per-call file names of the HTML variant.
        /// </summary>
        private string GetFolderPath()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            path = System.IO.Path.Combine(path, "Stimulsoft");
            path = System.IO.Path.Combine(path, "JsPreview");

            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            return path;
        }

        internal void Dispose()
        {
            if (this.PreviewControl != null)
            {
                this.PreviewControl.Dispose();
                this.PreviewControl = null;
            }

            if (this.wbo != null)
            {
                this.wbo.Dispose();
                this.wbo = null;
            }
        }

        /// <summary>
        /// Has no re-entry guard, and CreateJsLib runs on every call before the checks, even when
        /// errors later prevent rendering.
        /// </summary>
        internal void Build(StiDesignerControl designer, StiReport report)
        {
            if (report == null)
                return;

            this.CreateJsLib();

            designer.CheckHelper.BuildChecks(report);
            if (designer.CheckHelper.ErrorsCount > 0)
                designer.InvokeShowingCompilerResults(report.CompilerResults);

            if (designer.CheckHelper.ErrorsCount == 0)
            {
                try
                {
                    StiOptions.Engine.AllowProgressExternalAccess = true;
                    var progressControl = new StiProgressControl
                    {
                        VerticalAlignment = VerticalAlignment.Center,
                        HorizontalAlignment = HorizontalAlignment.Center,
                        Visibility = Visibility.Collapsed
                    };

                    this.progressContainer.Children.Clear();
                    this.progressContainer.Children.Add(progressControl);
                    report.Progress = (new StiCloudProgressInformation(progressControl));

                    if (report.CompiledReport != null)
                    {
                        StiOptions.Engine.GlobalEvents.InvokePreviewingReportInDesigner(designer);

                        try
                        {
                            report.Compile();
                            report.Render();
                        }
                        catch (Exception ex)
                        {
                            if (!report.IsStopped)
                                StiWpfExceptionProvider.Show(ex, null, false);
                        }

                        if (designer.CheckHelper != null)
                            designer.CheckHelper.BuildReportRenderingMessages(report);

                        this.progressContainer.Children.Clear();

                        if (report.IsRendered)
                        {
                            var path = this.GetFolderPath();

                            // report.js sits beside viewer.html and holds a script that sets
                            // StiLicense.key and declares reportJson as the document JSON of the
                            // compiled report.
                            var reportPath = Path.Combine(path, "report.js");
                            DeleteFile(reportPath);

                            string reportJson = report.CompiledReport.SaveToJsonInternal(StiJsonSaveMode.Document);
                            File.WriteAllText(reportPath, $"Stimulsoft.Base.StiLicense.key = \"{StiLicense.Key}\"; var reportJson = {reportJson};");

                            string htmlPath = Path.Combine(path, "viewer.html");
                            this.ShowHtml(htmlPath);
                        }
                    }
                    else if (report.CalculationMode == StiCalculationMode.Interpretation || StiOptions.Engine.ForceInterpretationMode)
                    {
                        MemoryStream ms = new MemoryStream();
                        report.Save(ms);
                        ms.Seek(0, SeekOrigin.Begin);

                        var rep = StiReport.CreateNewReport();
                        rep.Load(ms);

                        rep.RegData(report.DataStore, false);
                        rep.RegBusinessObject(designer.Report.BusinessObjectsStore, false);

                        StiOptions.Engine.GlobalEvents.InvokePreviewingReportInDesigner(designer);

                        try
                        {
                            // The interpreted copy is rendered here with Render rather than
                            // RenderWithWpf.
                            rep.Render();
                        }
                        catch (Exception ex)
                        {
                            if (!report.IsStopped)
                                StiWpfExceptionProvider.Show(ex, null, false);
                        }

                        if (designer.CheckHelper != null)
                            designer.CheckHelper.BuildReportRenderingMessages(rep);

                        this.progressContainer.Children.Clear();

                        if (rep.IsRendered)
                        {
                            var path = this.GetFolderPath();

                            var reportPath = Path.Combine(path, "report.js");
                            DeleteFile(reportPath);

                            // Serializes the rendered copy, not the designer's report.
                            string reportJson = rep.SaveToJsonInternal(StiJsonSaveMode.Document);
                            File.WriteAllText(reportPath, $"Stimulsoft.Base.StiLicense.key = \"{StiLicense.Key}\"; var reportJson = {reportJson};");

                            string htmlPath = Path.Combine(path, "viewer.html");
                            this.ShowHtml(htmlPath);
                        }
                    }
                }
                finally
                {
                    this.progressContainer.Children.Clear();
                }
            }
        }

        /// <summary>
        /// Works like the HTML variant's ShowHtml but has no registry step.
        /// </summary>
        private void ShowHtml(string path)
        {
            this.Dispose();
            this.wbo = new WebBrowserOverlayWF(this.webBrowserPlacementTarget);
            this.PreviewControl = this.wbo.WebBrowser;
            this.PreviewControl.Navigate(path);
        }
        #endregion
    }
}
