/*
 * Starts the report designer application. It first loads an accounts assembly by reflection,
 * registers import handlers and reads options, then walks the command-line arguments. Each Process
 * method either claims an argument by returning true or lets it fall through to the next check.
 * The handlers share the static report field and the instance flags, and file handlers replace
 * report with what they load, so a later file argument overrides an earlier one. After all
 * arguments are read, the flags pick one launcher in a fixed priority order, unless a scheduler
 * argument has already ended startup.
 */
using System.Linq;
using System.IO;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.TaskScheduler;
using ObtaFen;
using ObtaFen.Native;
using Stimulsoft.Report;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Import;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Exceptions;
using System;
using System.Reflection;
using StiRtfHelper = Stimulsoft.Report.Import.StiRtfHelper;
using StiLoadPasswordWindow = ObtaFen.Password.StiCloudLoadPasswordWindow;
using StiWpfExceptionProvider = Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider;
using StiMessageBox = Stimulsoft.Controls.Wpf.StiMessageBox;

namespace DesignerV2.Wpf
{
    public class App : Application
    {
        /// <summary>
        /// Static and true by default; it is passed to the StiDesigner constructor, and only a
        /// -startscreen=true or -startscreen=false argument changes it.
        /// </summary>
        private static bool isStartScreen = true;

        /// <summary>
        /// Stays null until a recognised -runwizard= value sets it; RunWizard hands it to the
        /// launcher window.
        /// </summary>
        private StiDesignerWizardServiceType? wizardType = null;
        private bool isRunWizard = false;
        /// <summary>
        /// Set by the .mdc, .mdz and .mdx handlers; in OnStartup it ranks below the wizard, style
        /// and -run flags.
        /// </summary>
        private bool isReportViewer = false;
        private bool isStyleDesigner = false;
        /// <summary>
        /// Set by an exact -sd argument; it is checked before isStyleDesigner, so -sd wins over an
        /// .sts file argument.
        /// </summary>
        private bool isSDKey = false;
        /// <summary>
        /// Set by an exact -run argument; it makes RunReportViewer render the report before showing
        /// it.
        /// </summary>
        private bool isRUNKey = false;

        /// <summary>
        /// Shared by all argument handlers and launchers; null means nothing was loaded, and each
        /// launcher then creates a report.
        /// </summary>
        private static StiReport report = null;


        protected override void OnStartup(StartupEventArgs e)
        {
            // Runs before base.OnStartup; on failure a warning is shown and the method returns
            // without calling the base method or opening any window.
            if (!TryToLoadAccountsAssembly())
            {
                StiMessageBox.Show(null, "Unable to load assembly \"Stimulsoft.Accounts.Wpf\"", "Stimulsoft Designer", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            base.OnStartup(e);

            StiJumpListHelper.Init(this);

            StiTaskSchedulerSettings.TryToLoadTaskShedulerAssembly();
            // Import delegates must be in place before any designer window opens, because the
            // designer's main menu calls them.
            this.InitImports();

            StiOptions.Designer.Ribbon.ShowMainMenuHelp = true;

            try
            {
                // The path is relative, so Options.xml is looked up in the current working
                // directory, not next to the executable.
                LoadDesignerOptions();

                var args = e.Args;
                if (args.Length > 0)
                {
                    // The scheduler check looks at the whole argument array; when it handles the
                    // call, no other argument is read and no designer or viewer opens.
                    if (ProcessRunSheduler(args)) return;
                    
                    foreach (var arg in args)
                    {
                        if (!string.IsNullOrWhiteSpace(arg))
                        {
                            // Switches are tested before file paths, so an argument that a switch
                            // handler rejects can still be treated as a path below.
                            if (ProcessStartScreen(arg)) continue;
                            if (ProcessRunWizard(arg)) continue;
                            if (ProcessFriendlyDataKey(arg)) continue;
                            if (ProcessSDKey(arg)) continue;
                            if (ProcessRUNKey(arg)) continue;
                            if (ProcessRunCustomWizard(arg)) continue;

                            // Paths that don't exist are skipped silently. For an existing file
                            // the extensions are tried in this order, and .sts is the last
                            // fallback whose result is ignored, so a file with any other extension
                            // is skipped.
                            if (File.Exists(arg))
                            {
                                if (ProcessFileMrt(arg)) continue;
                                if (ProcessFileMrz(arg)) continue;
                                if (ProcessFileMrx(arg)) continue;

                                if (ProcessFileMdc(arg)) continue;
                                if (ProcessFileMdz(arg)) continue;
                                if (ProcessFileMdx(arg)) continue;

                                ProcessFileSts(arg);
                            }
                        }
                    }
                }

                // Priority is wizard, then -sd, then .sts, then -run, then a document file, then
                // the plain designer; for example "-run a.mdc" sets both isRUNKey and
                // isReportViewer and takes the -run branch, which renders first.
                if (isRunWizard)
                    RunWizard();

                else if (isSDKey)
                    RunStyleDesigner();

                else if (isStyleDesigner)
                    RunStyleDesignerInReportDesigner();

                else if (isRUNKey)
                    RunReportViewer();

                else if (isReportViewer)
                    RunReportViewer();

                else
                    RunReportDesigner();
            }
            catch (StiDashboardNotSupportedException)
            {
                // Catches dashboard errors that are not handled inside the loaders, such as those
                // from the .mdc and .mdz handlers or from the launchers.
                StiDashboardNotSupportedWindow.Run();
            }
            catch (Exception ex)
            {
                StiWpfExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Accepts two forms: exactly two arguments "-schedule &lt;x&gt;", which runs x, or a first
        /// argument ending in .schedulerlog with any number of arguments, which opens the log
        /// viewer. The case is ignored in both.
        /// </summary>
        private static bool ProcessRunSheduler(string[] args)
        {
            if (args.Length == 2 && args[0].ToLowerInvariant() == "-schedule")
            {
                StiTaskSchedulerSettings.Run(args[1]);
                return true;
            }

            if (args.Length > 0 && args[0].ToLowerInvariant().EndsWith(".schedulerlog"))
            {
                StiTaskSchedulerSettings.RunLogViewer(args[0]);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Expects "-startscreen=true" or "-startscreen=false"; the value is case-insensitive and
        /// trimmed. Without '=' it returns false, so the argument falls through to the later
        /// checks. Any other value is still claimed and leaves isStartScreen unchanged.
        /// </summary>
        private bool ProcessStartScreen(string arg)
        {
            if (!arg.ToLowerInvariant().StartsWith("-startscreen")) return false;

            int pos = arg.IndexOf('=');
            if (pos == -1) 
                return false;

            switch (arg.Substring(pos + 1).ToLowerInvariant().Trim())
            {
                case "true":
                    isStartScreen = true;
                    return true;

                case "false":
                    isStartScreen = false;
                    return true;
            }

            return true;
        }

        /// <summary>
        /// Claims any argument starting with -customwizard. If an earlier argument loaded a report
        /// from a file that still exists, it marks the report modified, deletes that file and
        /// clears ReportFile, so the designer treats the report as unsaved. Errors during this are
        /// swallowed.
        /// </summary>
        private static bool ProcessRunCustomWizard(string arg)
        {
            if (!arg.ToLowerInvariant().StartsWith("-customwizard")) return false;

            if (report != null && !string.IsNullOrEmpty(report.ReportFile))
            {
                if (File.Exists(report.ReportFile))
                {
                    try
                    {
                        report.IsModified = true;
                        File.Delete(report.ReportFile);
                        report.ReportFile = string.Empty;
                    }
                    catch
                    {
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Unlike -startscreen, the value after '=' is not trimmed; an unknown value or a missing
        /// '=' returns false, and the argument falls through to the later checks.
        /// </summary>
        private bool ProcessRunWizard(string arg)
        {
            if (!arg.ToLowerInvariant().StartsWith("-runwizard")) return false;

            int pos = arg.IndexOf('=');
            if (pos == -1) return false;

            switch (arg.Substring(pos + 1).ToLowerInvariant())
            {
                case "blank":
                    wizardType = StiDesignerWizardServiceType.Blank;
                    isRunWizard = true;
                    return true;

                case "standard":
                    wizardType = StiDesignerWizardServiceType.Standard;
                    isRunWizard = true;
                    return true;

                case "masterdetail":
                    wizardType = StiDesignerWizardServiceType.MasterDetail;
                    isRunWizard = true;
                    return true;

                case "label":
                    wizardType = StiDesignerWizardServiceType.Label;
                    isRunWizard = true;
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Registers every data set found in the folder into the report present at that moment,
        /// creating a report when none exists. A later file argument creates a new report without
        /// these registrations.
        /// </summary>
        private bool ProcessFriendlyDataKey(string arg)
        {
            if (!arg.StartsWithInvariantIgnoreCase("-data=")) return false;

            int pos = arg.IndexOf('=');
            if (pos == -1) return false;

            string path = arg.Substring(pos + 1);

            try
            {
                // A missing folder returns false, so the argument falls through; any exception
                // after this point is swallowed and the argument counts as handled.
                if (!Directory.Exists(path)) return false;

                var dataSets = StiFriendlyData.GetFromFolder(path);
                if (dataSets != null)
                {
                    if (report == null)
                        report = new StiReport();

                    dataSets.ForEach(d => report.RegData(d, false));
                }
            }
            catch
            {
            }

            return true;
        }

        private bool ProcessSDKey(string arg)
        {
            // Exact match apart from case, so "-sd=1" is not claimed here.
            if (arg.ToLowerInvariant() != "-sd") return false;

            isSDKey = true;
            return true;
        }

        private bool ProcessRUNKey(string arg)
        {
            // Exact match apart from case, like -sd.
            if (arg.ToLowerInvariant() != "-run") return false;

            isRUNKey = true;
            return true;
        }

        /// <summary>
        /// Replaces any report loaded earlier. If loading throws the dashboard exception, report
        /// keeps the new instance created before Load, and returning false sends the path on to the
        /// remaining extension checks.
        /// </summary>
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

        /// <summary>
        /// Encrypted report: the password window decides whether anything is loaded. A cancelled
        /// dialog leaves report untouched but still claims the argument.
        /// </summary>
        private bool ProcessFileMrx(string arg)
        {
            if (!arg.EndsWithInvariantIgnoreCase(".mrx")) return false;

            // While the dialog is the only window, closing it would otherwise end the application
            // before the designer opens; the finally block restores the normal mode on every path.
            this.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            var form = new StiLoadPasswordWindow { Topmost = true, FileName = arg };

            try
            {
                if (form.ShowDialog() == true)
                {
                    try
                    {
                        report = new StiReport();
                        report.LoadEncryptedReport(arg, form.Password);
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

        /// <summary>
        /// A rendered document, not a report template, so the viewer is chosen instead of the
        /// designer; load errors propagate to OnStartup's catch blocks.
        /// </summary>
        private bool ProcessFileMdc(string arg)
        {
            if (!arg.EndsWithInvariantIgnoreCase(".mdc")) return false;

            report = new StiReport();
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

        /// <summary>
        /// Uses the same shutdown-mode guard as .mrx. isReportViewer is set even when the dialog is
        /// cancelled, and the viewer then shows the previous report or a new empty one.
        /// </summary>
        private bool ProcessFileMdx(string arg)
        {
            if (!arg.EndsWithInvariantIgnoreCase(".mdx")) return false;

            this.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            var form = new StiLoadPasswordWindow { Topmost = true, FileName = arg };
            
            try
            {
                if (form.ShowDialog() == true)
                {
                    report = new StiReport();
                    report.LoadEncryptedDocument(arg, form.Password);
                }
            }
            finally
            {
                this.ShutdownMode = ShutdownMode.OnLastWindowClose;
            }
            this.isReportViewer = true;

            return true;
        }

        /// <summary>
        /// Loads only the styles into a fresh report and sets ReportFile to the same path with an
        /// .mrt extension, for example styles/a.sts becomes styles/a.mrt.
        /// </summary>
        private bool ProcessFileSts(string arg)
        {
            if (!arg.EndsWithInvariantIgnoreCase(".sts")) return false;

            report = new StiReport();
            report.Styles.Load(arg);
            report.ReportFile = Path.ChangeExtension(arg, "mrt");
            this.isStyleDesigner = true;

            return true;
        }

        /// <summary>
        /// Looks for the DLL in the folder of the executing assembly and calls its public static
        /// InitWpfV2 with this application instance. A missing method still counts as success,
        /// while a missing file or type, or any exception, gives false.
        /// </summary>
        private bool TryToLoadAccountsAssembly()
        {
            try
            {
                string file = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Stimulsoft.Accounts.Wpf.dll");
                if (!File.Exists(file))
                    return false;

                var assembly = Assembly.LoadFile(file);
                if (assembly == null)
                    return false;

                var type = assembly.GetType("Stimulsoft.Accounts.Wpf.StiAccountData");
                if (type == null)
                    return false;

                var method = type.GetMethod("InitWpfV2", BindingFlags.Static | BindingFlags.Public);
                method?.Invoke(null, new object[] { this });

                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Each import delegate wraps a converter from the library. On an exception it shows the
        /// error dialog and returns null instead of letting the exception reach the designer menu.
        /// The Visual FoxPro import takes separate data and memo byte arrays.
        /// </summary>
        private void InitImports()
        {
            StiOptions.Designer.MainMenu.ImportActiveReports = (bytes) =>
            {
                try
                {
                    return StiActiveReportsHelper.Import(bytes);
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex);
                }
                return null;
            };

            StiOptions.Designer.MainMenu.ImportComponentOneReports = (bytes) =>
            {
                try
                {
                    return StiComponentOneReportsHelper.Import(bytes);
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex);
                }
                return null;
            };

            StiOptions.Designer.MainMenu.ImportFastReports = (bytes) =>
            {
                try
                {
                    return StiFastReportsHelper.Import(bytes);
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex);
                }
                return null;
            };

            StiOptions.Designer.MainMenu.ImportReportSharpShooter = (bytes) =>
            {
                try
                {
                    return StiReportSharpShooterHelper.Import(bytes, true);
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex);
                }
                return null;
            };

            StiOptions.Designer.MainMenu.ImportRtf = (bytes) =>
            {
                try
                {
                    return StiRtfHelper.Import(bytes);
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex);
                }
                return null;
            };

            StiOptions.Designer.MainMenu.ImportTelerikReports = (bytes) =>
            {
                try
                {
                    return StiTelerikReportsHelper.Import(bytes);
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex);
                }
                return null;
            };

            StiOptions.Designer.MainMenu.ImportVisualFoxPro = (dataBytes, memoBytes) =>
            {
                try
                {
                    return StiVisualFoxProHelper.Import(dataBytes, memoBytes);
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex);
                }
                return null;
            };

            StiOptions.Designer.MainMenu.ImportMicrosoftReportingServices = (bytes) =>
            {
                try
                {
                    return StiReportingServicesHelper.Import(bytes);
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex);
                }
                return null;
            };

            StiOptions.Designer.MainMenu.ImportXtraReports = (bytes) =>
            {
                try
                {
                    return StiDevExpressHelper.Import(bytes);
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex);
                }
                return null;
            };

            StiOptions.Designer.MainMenu.ImportListAndLabel = (bytes) =>
            {
                try
                {
                    return StiListAndLabelHelper.Import(bytes);
                }
                catch (Exception ex)
                {
                    StiWpfExceptionProvider.Show(ex);
                }
                return null;
            };
        }

        private void LoadDesignerOptions()
        {
            if (File.Exists("Options.xml"))
                StiOptions.Load("Options.xml");
        }

        /// <summary>
        /// With -run, the report is rendered first under explicit shutdown, so windows opened and
        /// closed during rendering don't end the application before the viewer appears; the mode is
        /// restored before showing.
        /// </summary>
        private void RunReportViewer()
        {
            if (report == null)
                report = new StiReport();

            if (isRUNKey)
            {
                this.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                report.RenderWithWpf();
                this.ShutdownMode = ShutdownMode.OnLastWindowClose;
            }

            StiOptions.Viewer.Windows.ShowInTaskbar = true;
            report.ShowWithWpf(true);
        }

        /// <summary>
        /// When nothing was loaded, a new report is made with CreateNewReport. Reports that contain
        /// a StiForm page are refused with a message, and no designer opens.
        /// </summary>
        private void RunReportDesigner()
        {
            if (report == null)
                report = StiReport.CreateNewReport();

            StiOptions.Designer.ShowDesignerInTaskbar = true;

            if (report.Pages.OfType<StiForm>().Any())
            {
                StiMessageBox.Show(null, "Reports with forms are not supported!", "Stimulsoft Designer", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            new StiDesigner(isStartScreen).ShowDesigner(report);
        }

        /// <summary>
        /// Turns on the styles mode option and then takes the normal designer path, so the .sts
        /// report goes through the same forms check.
        /// </summary>
        private void RunStyleDesignerInReportDesigner()
        {
            StiOptions.Designer.ShowDesignerInStylesMode = true;
            RunReportDesigner();
        }

        private void RunStyleDesigner()
        {
        }

        /// <summary>
        /// Unlike RunReportDesigner, it creates an empty report with the constructor. It applies
        /// the same forms check and passes the wizard type chosen by -runwizard, which may be null.
        /// </summary>
        private void RunWizard()
        {
            if (report == null)
                report = new StiReport();

            StiOptions.Designer.ShowDesignerInTaskbar = true;

            if (report.Pages.OfType<StiForm>().Any())
            {
                StiMessageBox.Show(null, "Reports with forms are not supported!", "Stimulsoft Designer", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            var form = new StiDesignerLauncherWindow
            {
                ServiceWizardType = this.wizardType
            };
            form.ShowDesigner(report);
        }
    }
}
