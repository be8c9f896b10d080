/*
 * Starts the WPF report designer. It first loads and initializes an accounts assembly from the
 * executable's folder, installs callbacks for importing foreign report formats and applies an
 * optional options file. It then parses the command-line arguments: each one goes through a chain
 * of switch handlers and, if it names an existing file, through loaders chosen by file extension.
 * These handlers set mode flags and fill the shared static report. Once every argument is handled,
 * the flags pick one startup path: the standalone style designer, the report designer in styles
 * mode, the viewer, or the report designer.
 */
using System;
using System.Data;
using System.Windows;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Threading;

using Stimulsoft.Report;
using Stimulsoft.Report.WpfDesign;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign.Styles;
using Stimulsoft.Report.Import;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Accounts.Wpf.Exceptions;
using StiRtfHelper = Stimulsoft.Report.Import.StiRtfHelper;
using StiLoadPasswordWindow = ObtaFen.Password.StiCloudLoadPasswordWindow;
using StiWpfExceptionProvider = Stimulsoft.Accounts.Wpf.Exceptions.StiWpfExceptionProvider;
using StiMessageBox = Stimulsoft.Controls.Wpf.StiMessageBox;

namespace Designer.Wpf
{
    public partial class App : Application
    {
        #region Properties
        /// <summary>
        /// Defaults to true and passes to the StiWpfDesigner constructor. Only a
        /// "-startscreen=true" or "-startscreen=false" argument changes it.
        /// </summary>
        private bool isStartScreen = true;

        /// <summary>
        /// Set by the .mdc, .mdz and .mdx loaders so that startup opens the viewer for a rendered
        /// document instead of the designer.
        /// </summary>
        private bool isReportViewer;

        /// <summary>
        /// Set only when a .sts styles file is loaded; it opens the report designer in styles mode.
        /// </summary>
        private bool isStyleDesigner;

        /// <summary>
        /// Set by the "-sd" switch. It has the highest priority when the startup window is chosen,
        /// ahead of every file-based flag.
        /// </summary>
        private bool isSDKey;

        /// <summary>
        /// Set by the "-run" switch; RunReportViewer then renders the report before showing it.
        /// </summary>
        private bool isRUNKey;

        /// <summary>
        /// Shared by the argument handlers and the Run methods. It stays null unless a file or data
        /// argument creates it, and each file loader replaces it with a new instance.
        /// </summary>
        private static StiReport report;
        #endregion

        #region Methods
        protected override void OnStartup(StartupEventArgs e)
        {
            // If the accounts assembly is unavailable, the method shows a message and returns
            // before base.OnStartup, so no designer or viewer window is created.
            if (!TryToLoadAccountsAssembly())
            {
                StiMessageBox.Show(null, "Unable to load assembly \"Stimulsoft.Accounts.Wpf\"",
                    "Stimulsoft Designer", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }            

            base.OnStartup(e);

            StiJumpListHelper.Init(this);
            InitImports();

            StiOptions.Designer.Ribbon.ShowMainMenuHelp = true;

            try
            {
                // Options load before argument parsing, so values set by the command line or by
                // later code overwrite anything from the file.
                LoadDesignerOptions();

                string[] args = e.Args;
                if (args.Length > 0)
                {
                    foreach (string arg in args)
                    {
                        if (!string.IsNullOrWhiteSpace(arg))
                        {
                            // The && chain short-circuits: the first switch handler that returns
                            // true claims the argument. File loaders run only when no switch
                            // matched and the argument is an existing file path.
                            if (!ProcessStartScreen(arg) &&
                                !ProcessSDKey(arg) &&
                                !ProcessRUNKey(arg) &&
                                !ProcessFriendlyDataKey(arg) &&
                                !ProcessRunCustomWizard(arg) &&
                                File.Exists(arg))
                            {
                                // Extension dispatch works the same way. ProcessFileSts is the
                                // last candidate and its result is ignored, so a file with any
                                // other extension is skipped silently.
                                if (!ProcessFileMrt(arg) &&
                                    !ProcessFileMrz(arg) &&
                                    !ProcessFileMrx(arg) &&
                                    !ProcessFileMdc(arg) &&
                                    !ProcessFileMdz(arg) &&
                                    !ProcessFileMdx(arg))
                                {
                                    ProcessFileSts(arg);
                                }
                            }
                        }
                    }
                }

                // The order gives priority. For example, "-sd styles.sts" sets both isSDKey and
                // isStyleDesigner, and the standalone style designer wins, receiving the loaded
                // styles through report.Styles.
                if (isSDKey) RunStyleDesigner();
                else if (isStyleDesigner) RunStyleDesignerInReportDesigner();
                else if (isRUNKey) RunReportViewer();
                else if (isReportViewer) RunReportViewer();
                else RunReportDesigner();
            }
            catch (StiDashboardNotSupportedException)
            {
                // Any exception from loading or from the Run methods ends up in one of these
                // handlers, so no window opens after a failed .mdc or .mdz load.
                StiDashboardNotSupportedWindow.Run(null);
            }
            catch (Exception ex)
            {
                StiWpfExceptionProvider.Show(ex, null, false);
            }
        }
        private bool TryToLoadAccountsAssembly()
        {
            try
            {
                // The path is built from the executing assembly's folder, not the working
                // directory, so the DLL must sit next to the executable.
                var accountsLib = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Stimulsoft.Accounts.Wpf.dll");
                if (!File.Exists(accountsLib))
                    return false;

                var asm = Assembly.LoadFile(accountsLib);
                if (asm == null)
                    return false;

                var typeStiAccountData = asm.GetType("Stimulsoft.Accounts.Wpf.StiAccountData");
                if (typeStiAccountData == null)
                    return false;

                // If the type exists but has no public static Init method, nothing is invoked and
                // the method still returns true.
                var methodInit = typeStiAccountData.GetMethod("Init", BindingFlags.Static | BindingFlags.Public);
                methodInit?.Invoke(null, new object[] { this });

                return true;
            }
            catch
            {
                // Any exception during loading, lookup or Init turns into false, which stops
                // startup.
                return false;
            }
        }

        private void InitImports()
        {
            // Each import callback shows the exception and returns null instead of throwing to its
            // caller. The Visual FoxPro callback is the only one that takes two byte arrays, for
            // data and memo contents.
            StiOptions.Designer.MainMenu.ImportActiveReports = (byte[] bytes) =>
            {
                try
                {
                    return StiActiveReportsHelper.Import(bytes);
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                    return null;
                }
            };

            StiOptions.Designer.MainMenu.ImportComponentOneReports = (byte[] bytes) =>
            {
                try
                {
                    return StiComponentOneReportsHelper.Import(bytes);
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                    return null;
                }
            };

            StiOptions.Designer.MainMenu.ImportFastReports = (byte[] bytes) =>
            {
                try
                {
                    return StiFastReportsHelper.Import(bytes);
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                    return null;
                }
            };

            StiOptions.Designer.MainMenu.ImportReportSharpShooter = (byte[] bytes) =>
            {
                try
                {
                    return StiReportSharpShooterHelper.Import(bytes);
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                    return null;
                }
            };

            StiOptions.Designer.MainMenu.ImportRtf = (byte[] bytes) =>
            {
                try
                {
                    return StiRtfHelper.Import(bytes);
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                    return null;
                }
            };

            StiOptions.Designer.MainMenu.ImportTelerikReports = (byte[] bytes) =>
            {
                try
                {
                    return StiTelerikReportsHelper.Import(bytes);
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                    return null;
                }
            };

            StiOptions.Designer.MainMenu.ImportVisualFoxPro = (byte[] dataBytes, byte[] memoBytes) =>
            {
                try
                {
                    return StiVisualFoxProHelper.Import(dataBytes, memoBytes);
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                    return null;
                }
            };

            StiOptions.Designer.MainMenu.ImportMicrosoftReportingServices = (byte[] bytes) =>
            {
                try
                {
                    return StiReportingServicesHelper.Import(bytes);
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                    return null;
                }
            };

            StiOptions.Designer.MainMenu.ImportXtraReports = (byte[] bytes) =>
            {
                try
                {
                    return StiDevExpressHelper.Import(bytes);
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                    return null;
                }
            };

            StiOptions.Designer.MainMenu.ImportListAndLabel = (byte[] bytes) =>
            {
                try
                {
                    return StiListAndLabelHelper.Import(bytes);
                }
                catch (Exception ex)
                {
                    StiExceptionProvider.Show(ex);
                    return null;
                }
            };
        }

        private void LoadDesignerOptions()
        {
            // The relative path is resolved against the current working directory, not the
            // executable's folder.
            if (File.Exists("Options.xml"))
                StiOptions.Load("Options.xml");
        }
        #endregion

        #region Methods.Processing
        private bool ProcessStartScreen(string arg)
        {
            // The switch is matched by prefix without regard to case. Without an '=' the method
            // returns false and the argument falls through to the file check.
            if (!arg.ToLowerInvariant().StartsWith("-startscreen")) return false;

            int pos = arg.IndexOf('=');
            if (pos == -1) return false;

            // For example, "-StartScreen= FALSE" becomes "false". Any other value still consumes
            // the argument and leaves the default of true.
            string value = arg.Substring(pos + 1).ToLowerInvariant().Trim();
            switch (value)
            {
                case "true":
                    this.isStartScreen = true;
                    return true;

                case "false":
                    this.isStartScreen = false;
                    return true;

                default:
                    return true;
            }
        }

        private static bool ProcessRunCustomWizard(string arg)
        {
            // This is static because it only touches the static report. It affects only a report
            // that an earlier argument loaded from a file.
            if (!arg.ToLowerInvariant().StartsWith("-customwizard")) return false;

            if (report != null && !string.IsNullOrEmpty(report.ReportFile) && File.Exists(report.ReportFile))
            {
                try
                {
                    // The loaded report's file is deleted from disk and ReportFile is cleared, so
                    // the designer later treats the report as never saved. Any failure is ignored
                    // and the switch still counts as handled.
                    report.IsModified = true;
                    File.Delete(report.ReportFile);
                    report.ReportFile = string.Empty;
                }
                catch { }
            }

            return true;
        }

        private bool ProcessFriendlyDataKey(string arg)
        {
            // If the folder does not exist, the method returns false and the argument falls
            // through to the file-existence check.
            if (!arg.StartsWithInvariantIgnoreCase("-data=")) return false;

            int pos = arg.IndexOf('=');
            if (pos == -1) return false;

            string path = arg.Substring(pos + 1);
            try
            {
                if (!Directory.Exists(path)) return false;

                List<DataSet> ds = StiFriendlyData.GetFromFolder(path);
                if (ds != null)
                {
                    // Data goes into the current report or a new one. If "-data=" comes before a
                    // file argument, the loader replaces this report and the registered data is
                    // lost; if it comes after, the data joins the loaded report.
                    if (report == null)
                        report = new StiReport();

                    ds.ForEach(d =>
                    {
                        report.RegData(d, false);
                    });
                }
            }
            catch { }

            return true;
        }

        private bool ProcessSDKey(string arg)
        {
            // This is an exact match without regard to case, so "-SD" works but "-sd=1" does not.
            if (arg.ToLowerInvariant() != "-sd") return false;

            this.isSDKey = true;
            return true;
        }

        private bool ProcessRUNKey(string arg)
        {
            if (arg.ToLowerInvariant() != "-run") return false;

            this.isRUNKey = true;
            return true;
        }

        private bool ProcessFileMrt(string arg)
        {
            if (!arg.EndsWithInvariantIgnoreCase(".mrt")) return false;

            try
            {
                report = new StiReport();
                report.Load(arg);
            }
            catch (StiDashboardNotSupportedException)
            {
                StiDashboardNotSupportedWindow.Run();
                // Returning false lets the argument go through the remaining loaders. None of them
                // matches ".mrt", so it ends unclaimed, and the report field keeps the new, empty
                // StiReport.
                return false;
            }

            return true;
        }

        private bool ProcessFileMrz(string arg)
        {
            if (!arg.EndsWithInvariantIgnoreCase(".mrz")) return false;

            try
            {
                report = new StiReport();
                report.LoadPackedReport(arg);
            }
            catch (StiDashboardNotSupportedException)
            {
                StiDashboardNotSupportedWindow.Run();
                return false;
            }

            return true;
        }

        private bool ProcessFileMrx(string arg)
        {
            if (!arg.EndsWithInvariantIgnoreCase(".mrx")) return false;

            // With the default OnLastWindowClose mode, closing the password dialog, which is the
            // only window at this point, would shut the application down. Explicit mode keeps it
            // alive, and the finally block restores the default.
            this.ShutdownMode = ShutdownMode.OnExplicitShutdown;

            var window = new StiLoadPasswordWindow { Topmost = true, FileName = arg };
            try
            {
                // If the dialog is cancelled, the report is not replaced but the argument still
                // counts as handled.
                if (window.ShowDialog() == true)
                {
                    try
                    {
                        report = new StiReport();
                        report.LoadEncryptedReport(arg, window.Password);
                    }
                    catch (StiDashboardNotSupportedException)
                    {
                        StiDashboardNotSupportedWindow.Run();
                        return false;
                    }
                }
            }
            finally
            {
                this.ShutdownMode = ShutdownMode.OnLastWindowClose;
            }

            return true;
        }

        private bool ProcessFileMdc(string arg)
        {
            if (!arg.EndsWithInvariantIgnoreCase(".mdc")) return false;

            report = new StiReport();
            // Unlike the report loaders, there is no dashboard handler here. A load failure
            // propagates to OnStartup's catch blocks.
            report.LoadDocument(arg);
            this.isReportViewer = true;

            return true;
        }

        private bool ProcessFileMdz(string arg)
        {
            if (!arg.EndsWithInvariantIgnoreCase(".mdz")) return false;

            report = new StiReport();
            report.LoadPackedDocument(arg);
            this.isReportViewer = true;

            return true;
        }

        private bool ProcessFileMdx(string arg)
        {
            if (!arg.EndsWithInvariantIgnoreCase(".mdx")) return false;

            this.ShutdownMode = ShutdownMode.OnExplicitShutdown;

            var window = new StiLoadPasswordWindow { Topmost = true, FileName = arg };
            try
            {
                if (window.ShowDialog() == true)
                {
                    report = new StiReport();
                    report.LoadEncryptedDocument(arg, window.Password);
                }
            }
            finally
            {
                this.ShutdownMode = ShutdownMode.OnLastWindowClose;
            }

            // Viewer mode is set even when the password dialog was cancelled. RunReportViewer then
            // shows whatever report exists, creating an empty one if none does.
            this.isReportViewer = true;

            return true;
        }

        private bool ProcessFileSts(string arg)
        {
            if (!arg.EndsWithInvariantIgnoreCase(".sts")) return false;

            report = new StiReport();
            report.Styles.Load(arg);
            // For example, "C:\x\styles.sts" gives "C:\x\styles.mrt". This non-empty ReportFile is
            // what RunReportDesigner checks.
            report.ReportFile = Path.ChangeExtension(arg, "mrt");

            this.isStyleDesigner = true;

            return true;
        }
        #endregion

        #region Methods.Run
        private void RunReportViewer()
        {
            if (report == null)
                report = new StiReport();

            // The shutdown mode is switched around rendering so that closing any window opened
            // during rendering does not end the application before the viewer appears.
            if (isRUNKey) //compiled with loaded data
            {
                this.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                report.RenderWithWpf();
                this.ShutdownMode = ShutdownMode.OnLastWindowClose;
            }

            StiOptions.Viewer.Windows.ShowInTaskbar = true;
            report.ShowWithWpf(true);
        }

        private void RunReportDesigner()
        {
            StiOptions.Designer.ShowDesignerInTaskbar = true;
            // The report may be null when no file or data argument created one; the
            // null-conditional below allows for that.
            var designer = new StiWpfDesigner(report, this.isStartScreen);
            // A report loaded from a file keeps it (ReportFile), and Save writes it there, as after the open dialog.
            if (!string.IsNullOrEmpty(report?.ReportFile)) designer.ReportNeverSaved = false;
            designer.Show();
        }

        private void RunStyleDesignerInReportDesigner()
        {
            // This sets a global designer option and then follows the normal designer path, so the
            // loaded styles open in styles mode.
            StiOptions.Designer.ShowDesignerInStylesMode = true;
            RunReportDesigner();
        }

        private void RunStyleDesigner()
        {
            if (report == null)
                report = new StiReport();

            // The style designer edits the report's own Styles collection, so it works on the
            // styles loaded from a .sts file or on an empty set.
            var designer = new StiStyleDesigner(null, report, report.Styles);
            designer.ShowInTaskbar = true;
            designer.Show();
        }
        #endregion
    }
}
